/*
 * Models a piecewise-linear function as x ranges mapped to line slopes and intercepts, with
 * forward and inverse lookups. addPoint joins each point to the previous one, and addRange stores
 * the segment between them. fromPUD builds a running-total function from (low, high, value)
 * triples, and splitInTwo cuts a triple array into two such functions. Lookups re-sort the range
 * keys on every call.
 */
using System;
using System.Collections;
namespace SearchElicitor
{

	public class PLFunction
	{
		/// <summary>
		/// Keys are Tuple(min, max) x ranges and values are Tuple(slope, intercept), giving y =
		/// slope*x + intercept.
		/// </summary>
		private Hashtable pieceList = new Hashtable(10); //store key as >= value
		/// <summary>
		/// The -123 pair means no point is held yet. The last point persists across calls, so a
		/// later fromPUD continues from where the previous one ended.
		/// </summary>
		private Tuple tempHolder = new Tuple(-123,-123); //used by fromPUD. I know it needs to be thread safe but I'm going to ignore that for now.
		
		public PLFunction()
		{
		}
		
		public void debug(){
			ArrayList l = new ArrayList(pieceList.Keys);
			l.Sort(new TupleSort());
			Console.WriteLine("# of segments: "+l.Count);
			for (int i=0;i<l.Count;i++){
				Tuple t = (Tuple)pieceList[(Tuple)l[i]];
				Console.WriteLine("Segment("+i+") from "+((Tuple)l[i]).first+" to "+((Tuple)l[i]).second+" eq: y = "+t.first+"*x + "+t.second);
			}
		}
		
		/// <summary>
		/// The first call only records the point, and each later call stores the segment from the
		/// recorded point to this one. Points (0,0) and (10,5) give y = 0.5x on [0,10].
		/// </summary>
		public void addPoint(double x, double y){
			if (tempHolder.first==-123 && tempHolder.second ==-123){
				tempHolder.first = x;
				tempHolder.second = y;
			}
			else{
				addRange(tempHolder.first,x,tempHolder.second,y);
				tempHolder.first = x;
				tempHolder.second = y;
			}
		}
		
		public void addRange(double min, double max, double val1, double val2){
			Tuple range1 = new Tuple(min,max);
			// Zero-width ranges are dropped before the division, and segments whose slope or
			// intercept is not finite are dropped below.
			if (max == min)
				return;
			double mslope = (val2-val1)/(max-min);
			double yIntercept = val2-mslope*max;
			if ( Double.IsNaN(mslope) || Double.IsNaN(yIntercept) 
			     || Double.IsPositiveInfinity(mslope) || Double.IsNegativeInfinity(mslope)
			     || Double.IsPositiveInfinity(yIntercept) || Double.IsNegativeInfinity(yIntercept)) {
				return;
			}
			
			Tuple lineEq = new Tuple(mslope,yIntercept);
			pieceList.Add(range1,lineEq);
		}
		
		/// <summary>
		/// Outside all ranges the value is clamped to the nearest end: with y = 0.5x on [0,10],
		/// getVal(-3) is 0 and getVal(20) is 5. An x that falls in a gap keeps the default
		/// Tuple(0,0) and returns 0, and an empty table makes mItems[0] throw.
		/// </summary>
		public double getVal(double onVal){
			ArrayList mItems = new ArrayList(pieceList.Keys);
			mItems.Sort(new TupleSort());
			Tuple mLine = new Tuple();
			if (((Tuple)mItems[0]).first > onVal){
				mLine = (Tuple)pieceList[mItems[0]];
				return mLine.first*((Tuple)mItems[0]).first+mLine.second;
			}
			if (((Tuple)mItems[mItems.Count-1]).second < onVal){
				mLine = (Tuple)pieceList[mItems[mItems.Count-1]];
				return mLine.first*((Tuple)mItems[mItems.Count-1]).second+mLine.second;
			}
			for (int i = 0;i<mItems.Count;i++){
				Tuple rTup = (Tuple)mItems[i];
				if (rTup.first <= onVal && rTup.second >= onVal){
					mLine = (Tuple) pieceList[rTup];
					break;
				}
			}
			return mLine.first*onVal+mLine.second;
		}
		
		/// <summary>
		/// Sorts the caller's list in place, then clamps like getVal: 0 below the first range, the
		/// last index above the last range, else the first range containing onVal, or -99 for a
		/// gap.
		/// </summary>
		public int getIndex (double onVal, ArrayList allRanges){
			allRanges.Sort(new TupleSort());
			if (((Tuple)allRanges[0]).first > onVal)
			{
				return 0;
			}
			if (((Tuple)allRanges[allRanges.Count -1]).second < onVal){
				return allRanges.Count-1;
			}
			for (int i=0;i<allRanges.Count;i++){
				Tuple rTup = (Tuple)allRanges[i];
				if (rTup.first <= onVal && rTup.second >= onVal){
					return i;
				}
			}
			return -99;
		}
		
		
		public Tuple getExtremes(){
			ArrayList mItems = new ArrayList(pieceList.Keys);
			mItems.Sort(new TupleSort());
			Tuple low = (Tuple)mItems[0];
			Tuple high = (Tuple)mItems[mItems.Count-1];
			// fromPUD starts the first range at low-1, so adding 1 gives back the original lower
			// bound.
			return new Tuple(low.first+1, high.second);
		}
		
		/// <summary>
		/// Each sorted (low, high, value) triple adds the points (low-1, sum) and (high,
		/// sum+value), so y changes by value across each triple and stays flat between triples. For
		/// [1,5,2, 6,10,3] the points (0,0),(5,2),(5,2),(10,5) give y = 0.4x on [0,5] and y = 0.6x
		/// - 1 on [5,10]; the zero-width middle pair is dropped.
		/// </summary>
		public void fromPUD(double[] pointsAndVals){
			ArrayList l = new ArrayList(pointsAndVals.Length/2);
			//add all to a new ArrayList
			for (int i=0;i<pointsAndVals.Length;i+=3){
				Tuple a = new Tuple(pointsAndVals[i], pointsAndVals[i +1]);
				ObjectTuple b = new ObjectTuple(a,pointsAndVals.GetValue(i+2));
				l.Add(b);
			}
			l.Sort(new TupleInObjectTupleSort());
			double temp=0; //keep track of sum here.
			foreach (object o in l){
				ObjectTuple gg = (ObjectTuple)o;
				Tuple data = (Tuple)gg.first;
				double x = (double)data.first;
				double y = (double)data.second;
				double util = (double)gg.second;
				this.addPoint(x-1, temp);
				temp+=util;
				this.addPoint(y,temp);
			}
		}
		
		/// <summary>
		/// A range qualifies when y at its start is below yVal and y at its end reaches it. x is
		/// solved from that range's line and, if not whole, rounded to the neighbour with the
		/// closer y, ties going up. In the fromPUD example, yVal 3 gives x ≈ 6.67, with y(6) = 2.6
		/// and y(7) = 3.2, so 7 is returned.
		/// </summary>
		public double getXatY(double yVal){
			ArrayList mItems = new ArrayList(pieceList.Keys);
			bool tooSmall = true; //want to default to true so that we use the good value if none found.
			bool tooLarge = true;
			mItems.Sort(new TupleInTupleSort());
			this.debug();
			for (int i=0;i<mItems.Count;i++){
				Tuple rTup = (Tuple)mItems[i];
				double xValMin = (double)(rTup.first);
				double xValMax = (double)(rTup.second);
				double yValMin = this.getVal(xValMin);
				double yValMax = this.getVal(xValMax);
				
				Console.WriteLine("Range: ["+yValMin+"] ["+yValMax+"]");
				
				if (yValMin< yVal){
					tooSmall = false;
					if (yValMax >= yVal){
						Tuple lineEq;
						Console.WriteLine("Found region: "+i+" min:"+yValMin+" max:"+yValMax);
						lineEq = (Tuple)pieceList[mItems[i]];
						double xVal = (yVal-lineEq.second)/lineEq.first;
						if (Math.Floor(xVal) == xVal) //make sure it wasn't just pretty close
							return xVal;
						else{
							double nXval = Math.Floor(xVal); //lower
							double mXval = Math.Ceiling(xVal); //upper
							//determine which yVal is closer.
							if (Math.Abs(this.getVal(nXval) - yVal) < Math.Abs(this.getVal(mXval)-yVal))
								return nXval; //lower x-val is closer
							else
								return mXval; //upper x-val is closer
						}
					}
				}
				if (yValMax >= yVal){
					tooLarge = false;
				}
			}
			// Reached only when no range qualified: if none starts below yVal, the start of the
			// first sorted range is returned; if none reaches yVal, the end of the last; otherwise
			// -1.
			if (tooSmall == true){ 
				Console.WriteLine("Too small..");
				Tuple low = (Tuple)mItems[0];
				return low.first;
			}
			else if (tooLarge == true){
				Console.WriteLine("Too large..");
				Tuple high = (Tuple)mItems[mItems.Count-1];
				return high.second;
			}
			
			return -1;
		}
	
		/// <summary>
		/// Builds one function over [LowVal, splitVal] and one over [splitNext, HighVal]. A cut
		/// triple keeps value*(newWidth+1)/(oldWidth+1), using inclusive widths. For [1,10,10] with
		/// LowVal 1, splitVal 4, splitNext 5 and HighVal 10, the parts get [1,4,4] and [5,10,6].
		/// Returns null for an empty array or one not made of whole triples.
		/// </summary>
		public static ArrayList splitInTwo(double[] pudArray, double splitVal, double LowVal, double HighVal, double splitNext){
			Console.WriteLine("\nSplit along "+splitVal+" "+splitNext+":");
			ArrayList ret = new ArrayList();
			PLFunction one = new PLFunction();
			PLFunction two = new PLFunction();
			ArrayList oneArr = new ArrayList(); //we store our values in ArrayLists first. an ArrayList is easier to manipulate items.
			ArrayList twoArr = new ArrayList();
			int firstPart = 1;
			int i=0; //used to keep track of position in pudArray
			if (pudArray.Length%3 != 0){ //error
				Console.WriteLine("Wrong number of elements in pudArray!");
				return null;
			}
			if (pudArray.Length == 0){
				Console.WriteLine("Empty pudArray!");
				return null;
			}
			while (pudArray.Length > (i+2) && LowVal > pudArray[i+1]){
				//SKIP over these points. they are < LowVal
				i+=3;
			}
			// When the split falls inside this triple, only its share up to splitVal goes to the
			// first part, and i stays put so the same triple also feeds the second part.
			if (splitVal < pudArray[i+1]){
				//new array will be a shortened version of us.
				oneArr.Add(LowVal);
				oneArr.Add(splitVal);
				oneArr.Add(pudArray[i+2]/((pudArray[i+1]-pudArray[i]+1)/(splitVal-LowVal+1)));
				firstPart = 2;
			}
			else {
				oneArr.Add(LowVal);
				oneArr.Add(pudArray[i+1]);
				oneArr.Add(pudArray[i+2]/((pudArray[i+1]-pudArray[i]+1)/(pudArray[i+1]-LowVal+1)));
				i+=3;
			}
			while (pudArray.Length > (i+2) && splitVal > pudArray[i+1] && firstPart ==1){
				oneArr.Add(pudArray[i]);
				oneArr.Add(pudArray[i+1]);
				oneArr.Add(pudArray[i+2]);
				i+=3;
			}
			// A triple that straddles splitVal is cut there. i advances only if the triple ends
			// exactly at splitVal, since otherwise its remainder belongs to the second part.
			if (firstPart == 1 && i < pudArray.Length && splitVal > pudArray[i]){
				oneArr.Add(pudArray[i]);
				oneArr.Add(splitVal);
				oneArr.Add(pudArray[i+2]/((pudArray[i+1]-pudArray[i]+1)/(splitVal-pudArray[i]+1)));
				if (pudArray[i+1]==splitVal)
					i+=3;
			}
			firstPart = 2;
			if (i < pudArray.Length && HighVal < pudArray[i+1]){
				twoArr.Add(splitNext);
				twoArr.Add(HighVal);
				twoArr.Add(pudArray[i+2]/((pudArray[i+1]-pudArray[i]+1)/(HighVal-splitNext)));
			}
			else if (i < pudArray.Length) {
				twoArr.Add(splitNext);
				twoArr.Add(pudArray[i+1]);
				twoArr.Add(pudArray[i+2]/((pudArray[i+1]-pudArray[i]+1)/(pudArray[i+1]-splitNext+1)));
				i+=3;
				while (pudArray.Length > (i+2) && HighVal > pudArray[i+1]){
					twoArr.Add(pudArray[i]);
					twoArr.Add(pudArray[i+1]);
					twoArr.Add(pudArray[i+2]);
					i+=3;
				}
				if (i<pudArray.Length){
					twoArr.Add(pudArray[i]);
					twoArr.Add(HighVal);
					twoArr.Add(pudArray[i+2]/((pudArray[i+1]-pudArray[i]+1)/(HighVal-pudArray[i]+1)));
				}
			}
			
			Console.WriteLine("\t\tOriginal array was:");
			i=0;
			for (;i<pudArray.Length;i++)
				Console.Write(" "+pudArray[i]);
			Console.WriteLine("\n\t\tFirst array is:");
			i=0;
			for (;i<oneArr.Count;i++)
				Console.Write(" "+oneArr[i]);
			Console.WriteLine("\n\t\tSecond array is:");
			i=0;
			for (;i<twoArr.Count;i++)
				Console.Write(" "+twoArr[i]);
			Console.WriteLine();
			
			one.fromPUD(arrayListToDoubleArray(oneArr));
			two.fromPUD(arrayListToDoubleArray(twoArr));
			
			ret.Add(one);
			ret.Add(two);
			return ret;
		}
		
		/// <summary>
		/// Each element is unboxed as a double, so the list must hold only boxed doubles.
		/// </summary>
		private static double[] arrayListToDoubleArray(ArrayList list){
			double[] ret = new double[list.Count];
			for (int i=0;i<list.Count;i++){
				ret[i] = (double)list[i];
			}
			return ret;
		}
	}
}
