/*
 * Supplies a point type and a piecewise linear function stored flat as x0, y0, x1, y1 and so on.
 * The function can be interpolated, shifted along x, and combined with an uncertainty distribution
 * to give the mean and standard deviation of its value when x follows that distribution. Mean and
 * StDev share SubstitutePUD, which walks function segments and distribution items side by side.
 */
using System;

namespace SpaceTime.DataModel {

  public class TupleImpl : Tuple
  {
    public TupleImpl()
    {
      xVal = 0.0;
      yVal = 0.0;
    }
    public TupleImpl(double x, double y)
    {
      xVal = x;
      yVal = y;
    }
  }

  public class CertainPlfImpl : CertainPlf {

    public CertainPlfImpl()
    {
      m__data = null;
    }
    
    /// <summary>
    /// Expects a flat list of boxed doubles in x, y order.
    /// </summary>
    public CertainPlfImpl(System.Collections.ArrayList data)
    {
      m__data = new double[data.Count];
      for (int i = 0; i < data.Count; i++){
        m__data[i] = (double)data[i];
      }
    }

    public CertainPlfImpl(CertainPlf plf)
    {
        m__data = null;
        if (plf.Size() != 0)
        {
            m__data = new double[2 * plf.Size()];
            for (int i = 0; i < plf.Size(); i++)
            {
                m__data[2 * i + 0] = plf.GetX(i);
                m__data[2 * i + 1] = plf.GetY(i);
            }
        }
    }

    /// <summary>
    /// Each call copies into a new array two longer; points are appended, not sorted, so they must
    /// come in ascending x for GetYatX.
    /// </summary>
    public override void AddPoint(double x, double y)
    {
      int newLength = (m__data != null) ? m__data.Length + 2 : 2;
      double[] newData = new double[newLength];
      if (m__data != null) {
        m__data.CopyTo(newData, 0);
      }
      newData[newLength - 2] = x;
      newData[newLength - 1] = y;
      m__data = newData;
    }
    
    // moves the function along the time axis: every x gets the given number of seconds added
    public void ShiftX(int seconds)
    {
      for (int i = 0; i < Size(); i++)
        m__data[2 * i] += seconds;
    }

    public override int Size()
    {
      if (m__data == null) {
        return 0;
      }
      return m__data.Length / 2;
    }
    
    public override double GetX(int index)
    {
      return (double)m__data[index * 2];
    }
    
    public override double GetY(int index)
    {
      return (double)m__data[index * 2 + 1];
    }
    
    public override double GetMaxY()
    {
      double value = 0.0;
      for (int i =0; i < Size(); i++){
	value = Math.Max(GetY(i), value);
      }
      return value;
    }
    
    public override Tuple GetMax()
    {
      int indexOfMax = 0;
      for (int i = 1; i < Size(); i++) {
        if (GetY(indexOfMax) < GetY(i)) {
	  indexOfMax = i;
        }
      }
      return new TupleImpl(GetX(indexOfMax), GetY(indexOfMax));
    }
    
    /// <summary>
    /// An x outside the first and last points clamps to the end values. Example: points (0,0) and
    /// (10,100) with x = 4 give 40.
    /// </summary>
    public override double GetYatX(double x)
    {
      int maxXIndex = Size() - 1;
      
      if (x <= GetX(0)) // doesn't make sense anyway; but no exceptions...
      {
	return GetY(0);
      }
      if (x >= GetX(maxXIndex))
      {
	return GetY(maxXIndex);
      }
      
      return GetYatX(x , 0, maxXIndex);
    }
    
    private double GetYatX(double x, int n1, int n2)
    {
      double x1, x2, y1, y2;
      if (n2 == n1 + 1)
        {
	  x1 = GetX(n1);
	  x2 = GetX(n2);
	  y1 = GetY(n1);
	  y2 = GetY(n2);
	  return y1 + (x-x1)*(y2-y1)/(x2-x1);
        }
      
      // Halves the bracket until the two indices are adjacent, then interpolates on that segment.
      int n = (n2 + n1)/2;
      double xval = GetX(n);
      if (x < xval) {
        return GetYatX(x, n1, n);
      }
      else return GetYatX(x, n, n2);
    }
    
    public double StDev(UncertaintyDistributionData distribution)

    {
      return SubstitutePUD(distribution, true);
    }
    
    public double Mean(UncertaintyDistributionData distribution)
    {
      return SubstitutePUD(distribution, false);
    }
    
    private double SubstitutePUD(UncertaintyDistributionData dist, bool returnStDev)
    {
      double minX = Math.Min(GetX(0), (double)dist.GetMin());
      double maxX = Math.Max(GetX(Size() - 1), (double) dist.GetMax());
      
      // Before its first point the function is treated as constant at the first y, and after its
      // last point as constant at the last y up to maxX.
      double x0 = minX;
      double y0 = GetY(0);
      
      int plfIdx = 0;
      double x1 = GetX(plfIdx);
      double y1 = GetY(plfIdx);
      plfIdx++;
      
      double totalSquareIntegral = 0.0;
      double totalLinearIntegral = 0.0;
      
      for (int i = 0; i < dist.Size(); i++)
	{
	  Item ith = dist.GetItem(i);
	  // Each item is mass p spread evenly over [Low, High]; items are walked in order with the
	  // segment cursor carried over, so they need ascending ranges.
	  double x0p = (double) Single.Parse(ith.Low);
	  double x2 = (double) Single.Parse(ith.High);
	  double p = ith.Uncertainty;
	  
	  bool loop = true;
	  while (loop)
	    {
	      double y0p = 0.0;
	      double y2 = 0.0;
	      double h = 0.0;
	      // A point item contributes the interpolated value with full mass when it falls in the
	      // current segment.
	      if (x0p == x2)
		{
		  if (x0 <= x0p && x0p <= x1)
		    {
		      y0p = (y1*(x0p - x0) + y0*(x1-x0p))/(x1 - x0);
		      y2 = y0p;
		      h = p;
		    }
		}
	      else if (x1 > x0p)
		{
		  // The overlap runs from the later of x0 and x0p to the earlier of x1 and x2; y0p and y2
		  // are the function's values at its ends and h is the share of p inside it.
		  if (x1 <= x2)
		    {
		      if (x0 <= x0p)
			{
			  y0p = (y1*(x0p - x0) + y0*(x1 - x0p))/(x1 - x0);
			  y2 = y1;
			  h = p*(x1 - x0p)/(x2 - x0p);
			}
		      else
			{
			  y0p = y0;
			  y2 = y1;
			  h = p*(x1-x0)/(x2-x0p);
			} 
		    }
		  else
		    {
		      if (x0 <= x0p)
			{
			  y0p = (y1*(x0p - x0) + y0*(x1 - x0p))/(x1 - x0);
			  y2 = (y1*(x2 - x0) + y0*(x1 - x2))/(x1 - x0);
			  h = p;
			}
		      else
			{
			  y0p = y0;
			  y2 = (y1*(x2 - x0) + y0*(x1 - x2))/(x1 - x0);
			  h = p*(x2-x0)/(x2-x0p);
			}
		    }
		} // x1 > x0p

	      if (returnStDev)
		{
		  totalSquareIntegral += SquareIntegral(y0p, y2, h);
		}
	      totalLinearIntegral += LinearIntegral(y0p, y2, h);
	      
	      // Once the segment reaches the item's end, the next item starts on the same segment.
	      if (x1 >= x2) // could add eps for precision
		{
		  loop = false;
		}
	      else // x1 < x2
		{
		  x0 = x1;
		  y0 = y1;
		  if (plfIdx < Size())
		    {
		      x1 = GetX(plfIdx);
		      y1 = GetY(plfIdx);
		      plfIdx++;
		    }
		  else // last
		    {
		      x1 = maxX;
		    }
		}
	    }
	}
      if (returnStDev)
	{
	  // Variance is E[f²] minus E[f] squared. Example: points (0,0) and (10,10) with one item from
	  // 0 to 10 of mass 1 give mean 5, E[f²] 33.3 and a deviation of about 2.89.
	  return Math.Sqrt(totalSquareIntegral - totalLinearIntegral*totalLinearIntegral);
	}
      return totalLinearIntegral;
    }
    
    private double SquareIntegral(double a, double b, double p)
    {
      // Mass times the mean of the square of a line running from a to b.
      return p*(a*a + a*b+ b*b)/3.0;
    }
    
    private double LinearIntegral(double a, double b, double p)
    {
      return p*(a+b)/2.0;
    }
  }
}
