/*
 * Piecewise-linear function kept as a SortedList from x to y, so points stay in ascending x order
 * and adding an existing x replaces its y. Between points it interpolates linearly, and outside
 * the stored range it holds the end values.
 */
using System.Collections;

namespace OrderElicitation
{
	/// <summary>
	/// Summary description for TransientCertainPlf.
	/// </summary>
	public class TransientCertainPlf : CertainPlfInfo
	{
		public TransientCertainPlf()
		{
		}

		private SortedList vals = new SortedList();

		public double getX(int ix) {
			return (double) vals.GetKey(ix);
		}

		public double getY(int ix) {
			return (double) vals.GetValueList()[ix];
		}

		/// <summary>
		/// Example: with points (0,0) and (2,1), x = 1 gives ix = 1, slope 0.5 and intercept 0, so
		/// it returns 0.5. At least one point must be present before calling.
		/// </summary>
		public double getYatX(double x) {
			if ( vals.ContainsKey(x) )
				return (double)vals[x];
			if ( vals.Count == 1 )
                return this.getY(0);
            if ( x <= this.getX(0) )
				return this.getY(0);
			if ( x >= this.getX(vals.Count-1) )
				return this.getY(vals.Count-1);
			int ix = 1;
			for ( ; this.getX(ix) < x ; ix++ ) { }
			int bx = ix-1;

			double bxX = this.getX(bx);
			double axX = this.getX(ix);
			double bxY = this.getY(bx);
			double axY = this.getY(ix);
            
			double slope = (axY-bxY)/(axX-bxX);
			double intercept = bxY - slope*bxX;
            
            return slope*x + intercept;
		}

		public int Size { get { return this.vals.Count; } }

		public void addPoint(double x, double y) {
			vals[x] = y;
		}
	}
}
