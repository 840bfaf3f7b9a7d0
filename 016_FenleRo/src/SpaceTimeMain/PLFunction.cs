using System;
using System.Collections;

namespace SpaceTimeMain
{
	/// <summary>
	/// Piecewise linear function built from ranges and line equations.
	/// </summary>

	public class PLFunction
	{
		//a Hashtable with key=Tuple( start x, end x ) and value=Tuple( slope,interceptConst ) 
		// where value tells you what the equation of a std. line should look like (except for ends)
		private Hashtable pieceList;
		private Tuple tempHolder;
		public PLFunction()
		{
			pieceList = new Hashtable(10);
			//tempHolder holds a marker value until the first .AddPoint() is issued, then it holds the
			//  last added point until next .AddPoint() is issued.
			tempHolder = new Tuple(-123.0,-123.0);
		}

		public void debug()
		{
			System.Collections.ArrayList keys = new ArrayList(pieceList.Keys);
			keys.Sort(new TupleSort());
			Console.WriteLine("# of segments: " + keys.Count);
			for(int i=0;i<keys.Count;i++)
			{
				Tuple yVals =  (Tuple)pieceList[(Tuple)keys[i]];
				Console.WriteLine("Segment(" + i + ") from " + ((Tuple)keys[i]).first + " to " + ((Tuple)keys[i]).second + " eq: y = " + yVals.first + "*x + " + yVals.second);
			}
		}

		//Caveat: Can only define one closed interval, endPoints excluded
		//If any more points have to be added in the middle, problems will occur.
		
		#region public void AddPoint( double x, double y )
		public void addPoint( double x, double y )
		{
			// if tempHolder has no values saved, then this tempHolder is really a firstPoint
			if (tempHolder.first == -123.0
			    && tempHolder.second == -123.0)
			{
				tempHolder.first = x;
				tempHolder.second = y;
				return;
			}
			
			// tempHolder.first is newStart,tempHolder.second is newStartVal since tempHolder is really the firstPoint
			// x is != *.newEnd,y is newEndVal
			addRange( tempHolder.first, x, tempHolder.second, y);
			
			// tempHolder.first= newStart,tempHolder.second is newStartVal (hasto be, the new end is the new start)
			tempHolder.first = x;
			tempHolder.second = y;
		}
		#endregion
		// given a range, and values of Y at start of and end of range,
		//  store this range and the nesc. equation in out PWL function
		#region public void AddRange( double min, double max, double val1, double val2 )
		public void addRange( double min, double max, double val1, double val2 )
		{
			Tuple key = new Tuple(min,max);

			// finding equation of line on a given range
			double slope = (val2-val1)/(max-min);
			double interceptConst = val2 -slope*max;
			
			if(double.IsNaN(slope)) return;
			if(double.IsNaN(interceptConst)) return;

			if(double.IsPositiveInfinity(slope)) return;
			if(double.IsNegativeInfinity(slope)) return;
		
			if(double.IsPositiveInfinity(interceptConst)) return;
			if(double.IsNegativeInfinity(interceptConst)) return;

			Tuple yVals = new Tuple(slope,interceptConst);
	
			pieceList.Add(key,yVals);
		}
		#endregion

		#region public double getVal( double onVal )
		public double getVal( double onVal )
		{
			ArrayList keys = new ArrayList(pieceList.Keys);
			keys.Sort(new TupleSort());
			
			Tuple yVals = new Tuple();

			// if input is smaller than function's defined start, 
			//  then return the beginning function value
			if (((Tuple)keys[0]).first > onVal)
			{
				yVals = (Tuple)pieceList[keys[0]];
				return yVals.first * ((Tuple)keys[0]).first + yVals.second;
			}

			// if input is larger than function's defined end, 
			//  then return the end function value
			if(((Tuple)keys[keys.Count-1]).second <onVal)
			{
				yVals = (Tuple)pieceList[keys[keys.Count-1]];
				return yVals.first * ((Tuple)keys[keys.Count-1]).second + yVals.second;
			}

			for(int i = 0; i < keys.Count; i++)
			{
				Tuple curKey = (Tuple)keys[i];
				
				// if onVal is withing [start,end] of that function segment then return f[x] from there
				if((curKey.first <= onVal) && (curKey.second >= onVal))
				{
					yVals = (Tuple)pieceList[curKey];
					break;
				}
			}
			return yVals.first * onVal + yVals.second;
		}
		#endregion

		#region public int getIndex( double onVal, ArrayList allRanges )
		public int getIndex( double onVal, ArrayList allRanges )
		{
			allRanges.Sort(new TupleSort());
			
			// if input is smaller than function's defined start, 
			//  then return the first index
			if (((Tuple)allRanges[0]).first > onVal)
			{
				return 0;
			}

			// if input is larger than function's defined end, 
			//  then return the last index
			if(((Tuple)allRanges[allRanges.Count-1]).second <onVal)
			{
				return allRanges.Count-1;
			}

			for(int i = 0; i < allRanges.Count; i++)
			{
				Tuple range = (Tuple)allRanges[i];
				
				// if onVal is withing [range.first,range.second] of that function segment then 
				// return the index of that range
				if((range.first <= onVal) && (range.second >= onVal))
				{
					return i;
				}
			}

			return -99;
		}
		#endregion

		#region public double getStandardDeviation( double leftBorder, double rightBorder, double meanOfMeans )
		public double getStandardDeviation( double leftBorder, double rightBorder, double meanOfMeans )
		{
		
			// collect all ranges and sort them so they form an ascending 
			//  chain of non-overlapping ranges
			ArrayList allRanges = new ArrayList(pieceList.Keys);
			allRanges.Sort( new TupleSort() );

			// get the last value of the very last range
			double maxVal = ((Tuple)allRanges[allRanges.Count-1]).second;

			if(leftBorder > maxVal)
			{
				return 0.0;
			}

			double baseLength = rightBorder - leftBorder;
			int leftBorderRange = this.getIndex(leftBorder, allRanges);
			int rightBorderRange = this.getIndex(rightBorder, allRanges);

			Tuple leftYVals = (Tuple)allRanges[leftBorderRange];
			Tuple rightYVals = (Tuple)allRanges[rightBorderRange];

			double average = meanOfMeans;

			double result;
			double prob;
			if(leftBorderRange != rightBorderRange)
			{
				prob = (leftYVals.second - leftBorder) / baseLength;
				result = this.sDevHelper(leftBorder, leftYVals.second, average, prob);

				prob = (rightBorder - rightYVals.first) / baseLength;
				result += this.sDevHelper(rightYVals.first, rightBorder, average, prob); 
			}
			else
			{
				prob = (rightBorder - leftBorder) / baseLength;
				result = this.sDevHelper(leftBorder, rightBorder, average, prob);
			}

			for(int i = leftBorderRange + 1; i <= rightBorderRange - 1; i++)
			{
				Tuple yVals = (Tuple)allRanges[i];
				prob = (yVals.second - yVals.first) / baseLength;
				result += 
					this.sDevHelper(yVals.first, yVals.second, average, prob);
			}

			result = 
				Math.Sqrt(Math.Abs((result - Math.Pow(this.getVal(average),2))));

			return result;
		}
		#endregion

		#region public double sDevHelper( double leftX, double rightX, double xbar, probability )
		public double sDevHelper( double x1, double x2, double xbar, double prob )
		{
			double xi1 = this.getVal(x1);
			double xi2 = this.getVal(x2);
			double xibar = this.getVal(xbar);

			double firstPart = prob*(Math.Pow(xi1,2)+ xi1*xi2 + Math.Pow(xi2,2));
			double secondPart = 3;

			return (firstPart/secondPart);
		}
		#endregion

		public double getAverage( Tuple curTuple, double leftX, double rightX )
		{
			Tuple yVals = (Tuple)pieceList[curTuple];
			double slope = yVals.first;
			double yIntercept = yVals.second;

			double xMid = (leftX + rightX)/2;

			return slope * xMid + yIntercept;
		}

		// note: a tricky task, since the keySet of a PLFunction doesn't contain the last end of the last interval
		public Tuple getExtremes()
		{
			ArrayList allRanges = new ArrayList(pieceList.Keys);
			allRanges.Sort( new TupleSort() );

			Tuple leftMostTuple = (Tuple) allRanges[0];
			Tuple rightMostTuple = (Tuple) allRanges[allRanges.Count - 1];

			Tuple rtValue = new Tuple(leftMostTuple.first,rightMostTuple.second);
			return rtValue;
		}

		
		#region 	public void unifySegments()
	
		/// <summary>
		/// All segments of a PLF are examined and equal slopes are united into one longer segment.
		/// This increases the effeciency of an algorithm using the PLF.
		/// </summary>
		public void unifySegments()
		{
			Hashtable cleanedPLFunction = new Hashtable(pieceList.Count);
			ArrayList cleanedAllRanges = new ArrayList(pieceList.Count);

			ArrayList allRanges = new ArrayList(pieceList.Keys);
			allRanges.Sort( new TupleSort() );

			Tuple firstTuple = (Tuple) allRanges[0];
			double start = firstTuple.first;
			double end = firstTuple.second;

			Tuple yVals = (Tuple) this.pieceList[firstTuple];

			for (int i = 1; i < allRanges.Count; i++)
			{
				Tuple curTuple = (Tuple)allRanges[i];
				double nextStart = curTuple.first;
				double nextEnd = curTuple.second;

				Tuple nextYVals = (Tuple)this.pieceList[curTuple];
				if(!nextYVals.Equals(yVals))
				{
					// current segments are not equal, save previous tuple:
					Tuple myTuple = new Tuple(start,end);
					cleanedAllRanges.Add(myTuple);
					cleanedPLFunction.Add(myTuple,yVals);

					start = nextStart;
					end = nextEnd;
					yVals = nextYVals;
				}
				else
				{
					// keep collecting the tuple, as long as yVals are equal
					end = nextEnd;
				}
			} // iterating through every segment in the piece list

			// the last segment is reached: save what u have
			Tuple lastTuple = new Tuple(start,end);
			cleanedAllRanges.Add(lastTuple);
			cleanedPLFunction.Add(lastTuple,yVals);

			this.pieceList = cleanedPLFunction;
		}
	
	#endregion

		public PLFunction buildAverageFunction( ArrayList plProbList )
		{
			// the new PLFunctoa
			PLFunction avgFunc = new PLFunction();

			double rangeMinVal = 1000;
			double rangeMaxVal = -1000;

			// find the global range
			foreach (Object myObject in plProbList)
			{
				ObjectTuple curOT  = (ObjectTuple)myObject;
				PLFunction curFunc = (PLFunction)curOT.second;
				if(curFunc.pieceList.Count == 0)
				{
					Console.WriteLine("Prob:" + (double)curOT.first);
					continue;
				}
				Tuple curExtremes  = curFunc.getExtremes();

				if(curExtremes.first < rangeMinVal)
					rangeMinVal = curExtremes.first;
				if(curExtremes.second > rangeMaxVal)
					rangeMaxVal = curExtremes.second;
			}

			for(double x=rangeMinVal;x<=rangeMaxVal;x++)
			{
				double totalY = 0;
				// go through each PLF a second time and figure out the total Y for prob function
				foreach (Object myObject in plProbList)
				{
					ObjectTuple curOT  = (ObjectTuple)myObject;
					PLFunction curFunc = (PLFunction)curOT.second;
					double prob        = (double)curOT.first;
					if(curFunc.pieceList.Count == 0)
						continue;

					totalY += prob * curFunc.getVal(x);
				}
				avgFunc.addPoint(x,totalY);
			}
			avgFunc.unifySegments();
			return avgFunc;
		}

		public void fromPUD(double[] pointsAndVals)
		{
			ArrayList sortedPointsAndVals = new ArrayList(pointsAndVals.Length / 2);
			for(int i=0; i < pointsAndVals.Length; i+=3)
			{
				Tuple rangeTuple = new Tuple(pointsAndVals[i],pointsAndVals[i+1]);
				ObjectTuple newOTuple = new ObjectTuple(rangeTuple, pointsAndVals.GetValue(i + 2));
				sortedPointsAndVals.Add(newOTuple);
			}

			// SORT PIECES BASED ON FIRST POINT
			sortedPointsAndVals.ToString();

			sortedPointsAndVals.Sort(new TupleInObjectTupleSort());
			double lastHeight = 0;
			//sortedPointsAndVals has to be sorted
			foreach (Object myObj in sortedPointsAndVals)
			{
				ObjectTuple myOT = (ObjectTuple)myObj;
				Tuple currentRange = (Tuple)myOT.first; //start:end
				double firstPoint = (double) currentRange.first;
				double lastPoint = (double) currentRange.second;

				double prob = (double)myOT.second;

				// Add the first point
				this.addPoint(firstPoint,lastHeight);

				// Add base (last point) of current rectangle
				lastHeight = lastHeight + prob;
				this.addPoint(lastPoint,lastHeight);
			
			}
		}

		public double getXatY(double yVal)
		{
			ArrayList allRanges = new ArrayList(pieceList.Keys);

			bool below = true;
			bool over = true;

			allRanges.Sort( new TupleInTupleSort() );

			this.debug();
			for(int i = 0; i < allRanges.Count; i++)
			{
				Tuple curTuple  = (Tuple)allRanges[i];
				double firstPointOfRange = curTuple.first;
				double secondPointOfRange = curTuple.second;
				double from = this.getVal(firstPointOfRange);
				double to = this.getVal(secondPointOfRange);

				Console.WriteLine("Range: [" + from +"] [" + to + "]");
				if(from < yVal)
				{
					below = false;
					if(to >=yVal)
					{
						Console.WriteLine("Found region: " + i + " min:" + from + " max:" + to );
						Tuple yValInfo = (Tuple)this.pieceList[allRanges[i]];
						return (yVal - yValInfo.second)/yValInfo.first;
					}
				}
				if(to >=yVal)
					over = false;
			}
			if(below)
			{
				Console.WriteLine("Too small..");
				return 0.0;
			}
			if(over)
			{
				Console.WriteLine("Too large..");
				return 1.0;
			}
			return -1.0;
		}


		public static ArrayList splitInTwo( double[] pudArray, double splitVal )
		{
			Console.WriteLine("\nSplit along " + splitVal + ":");
			ArrayList rtValue = new ArrayList();
			PLFunction leftFunc = new  PLFunction();
			PLFunction rightFunc = new  PLFunction();

			ArrayList leftFuncArray = new ArrayList();
			ArrayList rightFuncArray = new ArrayList();

			int pieceNum = 1;

			if(pudArray.Length % 3 != 0)
			{
				Console.WriteLine("Wrong number of elements in pudArray!");
				return null;
			}

			for(int i=0;(i+2)<pudArray.Length;i+=3)
			{
				//				/\ y
				//				|
				// [prob, x, y, prob, x, y, prob, x, y]
				// when splitVal is exactly at a discontinuity, then
				if(pudArray[i] == splitVal)
				{
					pieceNum = 2;
				}
				
				// if split value is inside this segment, then create two new pieces
				if(pudArray[i] < splitVal && 
				   splitVal < pudArray[i+1])
				{
					// FIRST PUD

					leftFuncArray.Add(pudArray[i]);
					leftFuncArray.Add(splitVal);
					leftFuncArray.Add(pudArray[i+2]);

					// SECOND PUD

					rightFuncArray.Add(splitVal);
					rightFuncArray.Add(pudArray[i+1]);
					rightFuncArray.Add(pudArray[i+2]);
					
					// mark the rest of the PUD to only go into right PLFunction
					pieceNum=2;
				}
				else //  From this point on (in the original PUD's array), the new PUD's stay the same 
				{ //    Either they all go into the first PUD or into the second.

					// if this segment comes before split value, save it at the end of left array
					if(pieceNum == 1)
					{
						leftFuncArray.Add(pudArray[i]);
						leftFuncArray.Add(pudArray[i+1]);
						leftFuncArray.Add(pudArray[i+2]);
					}

					// if this segment comes after split value, save it at the end of right array
					if(pieceNum == 2)
					{
						rightFuncArray.Add(pudArray[i]);
						rightFuncArray.Add(pudArray[i+1]);
						rightFuncArray.Add(pudArray[i+2]);
					}
				}
			}
			Console.WriteLine("\t\tOriginal array was:");
			for(int j=0; j<pudArray.Length; j++)
			{
				Console.Write(" " + pudArray[j]);
			}
			Console.WriteLine("\n\t\tFirst array is:");
			for(int j=0; j<leftFuncArray.Count; j++)
			{
				Console.Write(" " + leftFuncArray[j]);
			}
			Console.WriteLine("\n\t\tSecond array is:");
			for(int j=0; j<rightFuncArray.Count; j++)
			{
				Console.Write(" " + rightFuncArray[j]);
			}
			Console.WriteLine();
			leftFunc.fromPUD( arrayListToDoubleArray(leftFuncArray) );
			rightFunc.fromPUD( arrayListToDoubleArray(rightFuncArray) );

			rtValue.Add(leftFunc);
			rtValue.Add(rightFunc);

			return rtValue;
		}

		private static double[] arrayListToDoubleArray(ArrayList list)
		{
		
			double[] rtValue = new double[list.Count];
			for(int i=0; i<list.Count; i++)
			{
				rtValue[i] = (double)list[i];
			}
			return rtValue;
		}
	}
}
