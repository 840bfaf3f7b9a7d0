using System;
using System.Collections;

namespace ElicitationEngine
{
    public class PLFunction
    {

        private Hashtable pieceList = new Hashtable(10);

        //Used to add points.  This just remembers one point so that when the next point comes a range is assigned to the function
        private Tuple tempHolder = new Tuple(-123,-123);


        public PLFunction()
        {
        }

        /// <summary>
        /// A method to print out the piece list for debugging purposes
        /// </summary>
        public void debug()
        {
            ArrayList keyList = new ArrayList(pieceList.Keys);
            keyList.Sort(new TupleSort());
			Console.WriteLine("# of segments: "+keyList.Count);
            for (int i = 0; i < keyList.Count; i++)
            {
                Tuple yVals = (Tuple)pieceList[(Tuple)keyList[i]];
				Console.WriteLine("Segment("+i+") from "+((Tuple)keyList[i]).first+" to "+((Tuple)keyList[i]).second+" eq: y = "+yVals.first+"*x + "+yVals.second);
            }
            
        }

        /// <summary>
        /// A method that adds a point.  
        /// A simple method that is useful when values come in piece by piece
        /// Basically remembers one point until the next point comes, if it's the first point, does nothing
        /// </summary>
        /// <param name="x">The x value</param>
        /// <param name="y">The y value</param>
        public void addPoint(double x, double y)
        {
            if (tempHolder.first == -123 && tempHolder.second == -123)
            {
                tempHolder.first = x;
                tempHolder.second = y;
                return;
            }

            addRange(tempHolder.first, x, tempHolder.second, y);
            tempHolder.first = x;
            tempHolder.second = y;
        }

        /// <summary>
        /// Construct a range from min to max, given two endpoints that will be on a line
        /// It will infer what equation should be used for this range
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="val1">The first endpoint .. Would be (min,val1) in endpoint terms</param>
        /// <param name="val2">The second endpoint .. Would be (max,val2) in endpoint terms</param>
        public void addRange(double min, double max, double val1, double val2)
        {
            try
            {
                Tuple limits = new Tuple(min, max);
                double slope = ((val2 - val1) / (max - min));
                double constant = val2 - slope * max;

                if (double.IsNaN(slope) || double.IsNaN(constant) || double.IsPositiveInfinity(slope) || double.IsNegativeInfinity(slope) || double.IsPositiveInfinity(constant) || double.IsNegativeInfinity(constant))
                {
                    return;
                }

                Tuple lineParams = new Tuple(slope, constant);

                pieceList.Add(limits, lineParams);

            }
            catch
            {
                return;
            }
            return;

        }


        /// <summary>
        /// Returns the value of the function at the x passed in
        /// </summary>
        /// <param name="onVal">The X value to be checked for</param>
        /// <returns>The Y value on the piecewise function</returns>
        public double getVal(double onVal)
        {
            ArrayList keys = new ArrayList(pieceList.Keys); // In basic case, the tuple is just the X range
            keys.Sort(new TupleSort());
            Tuple destInfo = new Tuple();

            //Handle cases where the X value is out of the range the function is accurate for
            if (((Tuple)keys[0]).first > onVal)
            {
                destInfo = (Tuple)pieceList[keys[0]];
                return destInfo.first * ((Tuple)keys[0]).first + destInfo.second;
            }
            if (((Tuple)keys[keys.Count - 1]).second < onVal)
            {
                destInfo = (Tuple)pieceList[keys[keys.Count - 1]];
                return destInfo.first * ((Tuple)keys[keys.Count - 1]).second + destInfo.second;
            }

            //Return the appropriately based on the x value passed in
            for (int i = 0; i < keys.Count; i++)
            {
                Tuple sizeLimits = (Tuple)keys[i];
                if (sizeLimits.first <= onVal && sizeLimits.second >= onVal)
                {
                    destInfo = (Tuple)pieceList[sizeLimits];
                    break;
                }
            }
            return destInfo.first * onVal + destInfo.second;
        }

        /// <summary>
        /// Gets the index in the overall plFunction of where this number falls
        /// </summary>
        /// <param name="onVal"></param>
        /// <param name="allRanges"></param>
        /// <returns></returns>
        public int getIndex(double onVal, ArrayList allRanges)
        {

            //Handle cases where the X value is out of the range the function is accurate for
            allRanges.Sort(new TupleSort());
            if (((Tuple)allRanges[0]).first > onVal)
            {
                return 0;
            }
            if (((Tuple)allRanges[allRanges.Count - 1]).second < onVal)
            {
                return allRanges.Count - 1;
            }

            //Return the appropriately based on the x value passed in
            for (int i = 0; i < allRanges.Count; i++)
            {
                Tuple sizeLimits = (Tuple)allRanges[i];
                if (sizeLimits.first <= onVal && sizeLimits.second >= onVal)
                {
                    return i;
                }
            }
            return -99;
        }

        public double getStandardDeviation(double leftBorder, double rightBorder, double meanOfMeans)
        {

            ArrayList leftRanges = new ArrayList(pieceList.Keys);
            leftRanges.Sort(new TupleSort());
            double rightEnd = ((Tuple)leftRanges[leftRanges.Count - 1]).second;
            if (leftBorder > rightEnd)
            {
                return 0;
            }
            double bigRange = rightBorder - leftBorder;

            int leftIndex = getIndex(leftBorder, leftRanges);
            int rightIndex = getIndex(rightBorder, leftRanges);

            Tuple leftTuple = (Tuple)leftRanges[leftIndex];
            Tuple rightTuple = (Tuple)leftRanges[rightIndex];

            double myAvg = meanOfMeans;
            double myProb;
            double answer;

            if (leftIndex != rightIndex)
            {
                myProb = (leftTuple.second - leftBorder) / bigRange;
                answer = sDevHelper(leftBorder, leftTuple.second, myAvg, myProb);
                myProb = (rightBorder - rightTuple.first) / bigRange;
                answer += sDevHelper(rightTuple.first, rightBorder, myAvg, myProb);
            }
            else
            {
                myProb = (rightBorder - leftBorder) / bigRange;
                answer = sDevHelper(leftBorder, rightBorder, myAvg, myProb);
            }

            //Get any inner chunks
            for (int i = leftIndex + 1; i <= rightIndex - 1; i++)
            {
                Tuple tmp = (Tuple)leftRanges[i];
                myProb = (tmp.second - tmp.first) / bigRange;
                answer += sDevHelper(tmp.first, tmp.second, myAvg, myProb);
            }

            answer = Math.Sqrt(Math.Abs(answer - Math.Pow(getVal(myAvg), 2)));
            return answer;
        }

        public double sDevHelper(double x1, double x2, double xbar, double prob)
        {
            double fx = getVal(x1);
            double fy = getVal(x2);
            double fxbar = getVal(xbar);

            double answer = prob * (Math.Pow(fx, 2) + fx * fy + Math.Pow(fy, 2));
            double bigOne = 3;
            
            
            return answer / bigOne;
        }

        public double getAverage(Tuple curTuple, double leftX, double rightX)
        {
            Tuple lineParams = (Tuple)pieceList[curTuple];
            double slope = lineParams.first;
            double intercept = lineParams.second;
            double midPoint = (leftX + rightX) / 2;

            return slope * midPoint + intercept;
        }


        //Not an exact max min, it's just the smallest left X and the largest right X
        //Could still be times where in region with just an exterme min or max
        public Tuple getExtremes()
        {
            ArrayList tmp = new ArrayList(pieceList.Keys);
            tmp.Sort(new TupleSort());
            Tuple lefty = (Tuple)tmp[0];
            Tuple righty = (Tuple)tmp[tmp.Count-1];
            return new Tuple(lefty.first, righty.second);
        }

        //Not an exact max min, it's just the smallest Y and the largest Y
        //Could still be times where in region with just an exterme min or max that is not in the region
        public Tuple getExtremeYs()
        {
            ArrayList tmp = new ArrayList(pieceList.Keys);
            tmp.Sort(new TupleSort());
            double min = 1.0;
            double max = -5.0;
            for (int i = 0; i < tmp.Count; i++)
            {
                Tuple lineParams = (Tuple)pieceList[(Tuple)tmp[i]];         // Y = mX + b

                double leftX = ((Tuple)tmp[i]).first;
                double rightX = ((Tuple)tmp[i]).second;
                double y1 = lineParams.first * leftX + lineParams.second;       // y = m(10) + b
                double y2 = lineParams.first * rightX + lineParams.second;       // y = m(50) + b
                if (y1 > max)
                    max = y1;
                if (y1 < min)
                    min = y1;
                if (y2 > max)
                    max = y2;
                if (y2 < min)
                    min = y2;

            }

            Tuple answer = new Tuple(min, max);
            return answer;
        }


        /// <summary>
        /// Makes a pass through the current piece list and unifies ranges that have the same coefficients
        /// Should cut down on redundancy and just help make the function smoother
        /// </summary>
        public void unifySegments()
        {
            Hashtable newPieceList = new Hashtable(pieceList.Count);
            ArrayList newPieceOrder = new ArrayList(pieceList.Count);
            ArrayList keyList = new ArrayList(pieceList.Keys);

            keyList.Sort(new TupleSort());
			        
            Tuple tmp = (Tuple)keyList[0];
            double leftX = tmp.first;
            double rightX = tmp.second;
            Tuple lineParams = (Tuple)pieceList[tmp];

            for (int i = 1; i < keyList.Count; i++)
            {
                Tuple tmp2 = (Tuple)keyList[i];                                    // Holds the next range of X
                double newLeftX = tmp2.first;
                double newRightX = tmp2.second;
                Tuple newLineParams = (Tuple)pieceList[tmp2];

                if (!newLineParams.Equals(lineParams))       // Need to make a new entry in the table
                {
                    Tuple newKey = new Tuple(leftX, rightX);
                    newPieceOrder.Add(newKey);
                    newPieceList.Add(newKey, lineParams);
                    
                    leftX = newLeftX;
                    rightX = newRightX;
                    lineParams = newLineParams;
                }
                else
                {
                    rightX = newRightX;
                }
            }
            Tuple lastKey = new Tuple(leftX, rightX);
            newPieceOrder.Add(lastKey);
            newPieceList.Add(lastKey, lineParams);
            
            pieceList = newPieceList;
            
        }

        public PLFunction buildAverageFunction(ArrayList plProbList)
        {
            PLFunction toReturn = new PLFunction();

            double leftBound = 1000.0;
            double rightBound = -1000.0;


            foreach (object toWorkOn in plProbList)
            {
                ObjectTuple tmpOT = (ObjectTuple)toWorkOn;
                PLFunction plf = (PLFunction)tmpOT.second;

                if (plf.pieceList.Count == 0)
                {
                    Console.WriteLine("Prob:"+(double)tmpOT.first);
                    continue;
                }

                Tuple ext = plf.getExtremes();
                if (ext.first < leftBound)
                {
                    leftBound = ext.first;
                }
                if (ext.second > rightBound)
                {
                    rightBound = ext.second;
                }

            }

            for (double curX = leftBound; curX <= rightBound; curX+=1.0)
            {
                double summer = 0;

                foreach (object toWorkOn in plProbList)
                {
                    ObjectTuple tmpOT = (ObjectTuple)toWorkOn;
                    PLFunction plf = (PLFunction)tmpOT.second;

                    double prob = (double)tmpOT.first;
                    if (plf.pieceList.Count == 0)
                        continue;
                    summer += (prob*plf.getVal(curX));
                }

                toReturn.addPoint(curX, summer);
            }
            toReturn.unifySegments();
            return toReturn;
        }

        //Converts to PLF from a double array of [..., left, right, val, ....]
        public void fromPUD(double[] pointsAndVals)
        {
            ArrayList toSort = new ArrayList(pointsAndVals.Length/2);
            for (int i = 0; i < pointsAndVals.Length; i += 3)
            {
                Tuple minMax = new Tuple(pointsAndVals[i], pointsAndVals[i + 1]);
                ObjectTuple ObjMinMax = new ObjectTuple(minMax, pointsAndVals.GetValue(i+2));
                toSort.Add(ObjMinMax);
            }

            toSort.ToString();
            
            toSort.Sort(new TupleInObjectTupleSort());

            double lastY = 0.0;
            foreach (object curTuple in toSort)
            {
                ObjectTuple fullObjTuple = (ObjectTuple)curTuple;
                Tuple minMax = (Tuple)fullObjTuple.first;
                double left = minMax.first;
                double right = minMax.second;
                double conf = (double)fullObjTuple.second;
                this.addPoint(left, lastY);
                lastY += conf;
                this.addPoint(right, lastY);

            }
        }

        //Gets the X needed for a given ConfLevel
        public double getXatY(double yVal)
        {
            // It's probably out of range, so just return the max or zero
            // Can't actually have a greater than 1 or less than 0 person
            ArrayList sortedKeys = new ArrayList(pieceList.Keys);
            bool tooSmall = true;
            bool tooLarge = true;
            sortedKeys.Sort(new TupleInTupleSort());
            debug();
            for (int i = 0; i < sortedKeys.Count; i++)
            {
                Tuple curDomain = (Tuple)sortedKeys[i];
                double minKey = curDomain.first;
                double maxKey = curDomain.second;
                double minVal = getVal(minKey);
                double maxVal = getVal(maxKey);

                Console.WriteLine("Range: [" + minVal + "] [" + maxVal + "]");
                if (minVal < yVal) // Too large, but could still be big enough..
                {
                    tooSmall = false;
                    if (maxVal >= yVal) // Big enough..
                    {
                        Console.WriteLine("Found region: " + i + " min:" + minVal + " max:" + maxVal);
                        Tuple myRange = (Tuple)pieceList[sortedKeys[i]];
                        return (yVal - myRange.second) / myRange.first; // y=tmp m*x + b
                    }
                }
                if (maxVal >= yVal)     // Too small still
                {
                    tooLarge = false;
                }
            }
            if (tooSmall)
            {
                Console.WriteLine("Too small..");
                return 0.0;
            }
            if (tooLarge)
            {
                Console.WriteLine("Too large..");
                return 1.0;
            }
            return -1;
        }

        public static ArrayList splitInTwo(double[] pudArray, double splitVal)
        {
            Console.WriteLine("\nSplit along " + splitVal + ":");
            ArrayList theZone = new ArrayList();
            PLFunction plf1 = new PLFunction();
            PLFunction plf2 = new PLFunction();
            ArrayList arr1 = new ArrayList();
            ArrayList arr2 = new ArrayList();

            int currLook = 1;

            if (pudArray.Length % 3 != 0)
            {
                Console.WriteLine("Wrong number of elements in pudArray!");
                return null;
            }
            for (int i = 0; i + 2 < pudArray.Length; i += 3)
            {

                if (pudArray[i] == splitVal)
                {
                    currLook = 2;
                }
                if (pudArray[i] < splitVal && splitVal < pudArray[i + 1])
                {
                    arr1.Add(pudArray[i]);
                    arr1.Add(splitVal);
                    arr1.Add(pudArray[i+2] * (splitVal - pudArray[i]) / (pudArray[i + 1] - pudArray[i]));
                    arr2.Add(splitVal);
                    arr2.Add(pudArray[i+1]);
                    arr2.Add(pudArray[i + 2] * (pudArray[i + 1] - splitVal) / (pudArray[i + 1] - pudArray[i]));
                    currLook = 2;
                }
                else
                {
                    if (currLook == 1)
                    {
                        arr1.Add(pudArray[i]);
                        arr1.Add(pudArray[i + 1]);
                        arr1.Add(pudArray[i + 2]);
                    }
                    if (currLook == 2)
                    {
                        arr2.Add(pudArray[i]);
                        arr2.Add(pudArray[i + 1]);
                        arr2.Add(pudArray[i + 2]);
                    }
                }
            }
            Console.WriteLine("\t\tOriginal array was:");
            for (int i = 0; i < pudArray.Length; i++)
            {
                Console.Write(" "+pudArray[i]);
            }
            Console.WriteLine("\n\t\tFirst array is:");
            for (int i = 0; i < arr1.Count; i++)
            {
                Console.Write(" " + arr1[i]);
            }
            Console.WriteLine("\n\t\tSecond array is:");
            for (int i = 0; i < arr2.Count; i++)
            {
                Console.Write(" " + arr2[i]);
            }
            Console.WriteLine();
            plf1.fromPUD(arrayListToDoubleArray(arr1));
            plf2.fromPUD(arrayListToDoubleArray(arr2));
            theZone.Add(plf1);
            theZone.Add(plf2);
            return theZone;
        }

        private static double[] arrayListToDoubleArray(ArrayList list)
        {
            double[] toRet = new double[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                toRet[i] = (double)list[i];
            }
            return toRet;
        }

    }
}
