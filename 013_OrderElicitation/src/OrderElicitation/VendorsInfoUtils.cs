/*
 * Helpers that read a VendorsInfo. They group resource functions by service, merge several score
 * functions for one service into a single curve, look up a service's cost and measure how much
 * added cost raises the weighted cost function. VendorElicitor.getQuestions calls getAllServices,
 * then unifyServices, then getCostPenalty, while addServiceQuestions uses getServiceCost.
 * unifySegments, replaceScoreFn and fillWithZeros exist to support unifyServices.
 */
using System;
using System.Collections;

namespace OrderElicitation
{
    /// <summary>
    /// Summary description for VendorsInfoUtils.
    /// </summary>
    public class VendorsInfoUtils
    {

        /// <summary>
        /// Writes each point of the function to standard error as index, x and y.
        /// </summary>
        public static void dumpPlf(CertainPlfInfo plf) {
            for (int i=0; i<plf.Size; i++) {
                Console.Error.WriteLine(i + ":: (" + plf.getX(i) + ","+plf.getY(i)+")");
            }
        }

        /// <summary>
        /// A service with one function is copied unchanged. For several, each score curve is first
        /// made non-decreasing by sampling integer x from 0 to its last x and keeping only points
        /// where the running maximum rises. The curves are then merged greedily: each step advances
        /// the function with the largest next unit rise and adds that rise to the merged curve at x
        /// = 1, 2, 3 and so on, capping y at 1.0.
        /// </summary>
        public static Hashtable unifyServices(Hashtable allFunctions) {
            Hashtable unified = new Hashtable(allFunctions.Count);
            ICollection keys = allFunctions.Keys;
            foreach ( string key in keys ) {
                ArrayList al = (ArrayList)allFunctions[key];
                if ( al.Count == 1 ) {
                    unified.Add(key, al[0]);
                }
                else {
                    ArrayList unifiedRFList = new ArrayList();
                    ArrayList segmentsCount = new ArrayList();
                    for ( int i=0; i<al.Count; i++ ) {
                        ResourceFunctionInfo rfn = (ResourceFunctionInfo)al[i];
                        CertainPlfInfo score = rfn.ScorePlf;
                        TransientCertainPlf trancPlf = new TransientCertainPlf();
                        double max = double.MinValue;
                        int lastIx = (int)score.getX(score.Size-1);
                        // Number of unit steps this function contributes to the merge; its cursor
                        // stops there.
                        segmentsCount.Insert(i, lastIx);
                        for ( int j=0, s=lastIx+1; j<s; j++ ) {
                            double sc = score.getYatX(j);
                            if ( max < sc ) {
                                max = sc;
                                trancPlf.addPoint(j, sc);
                            }
                        }
                        unifiedRFList.Add(replaceScoreFn(rfn, trancPlf));
                    }

                    // build a single function with all the services.
                    bool done = false;
                    // One cursor per function, all starting at x = 0.
                    ArrayList ixs = new ArrayList(unifiedRFList.Count);
                    fillWithZeros(ixs);

                    TransientCertainPlf trancfn = new TransientCertainPlf();
                    double al1 = 0;

                    while ( !done ) {

                        int nextIxToCheck = -1;
                        double value = -1;
                        double max = double.MinValue;
                        int whichFunction = -1;

                        done = true;

                        // Example: A has sampled scores 0, 0.5 and 0.6 at x 0..2, and B has 0 and
                        // 0.3 at x 0..1. The steps pick A (y 0.5 at x 1), then B (0.8 at x 2),
                        // then A (0.9 at x 3), after which every cursor is at its end. Ties go to
                        // the earlier function.
                        for ( int j=0; j<unifiedRFList.Count; j++ ) {

                            CertainPlfInfo funPlf = ((ResourceFunctionInfo)unifiedRFList[j]).ScorePlf;
                            int ix = (int)ixs[j];
                            if ( ix < (int)segmentsCount[j] ) {
                                done = false;
                                double deltay = 
                                    funPlf.getYatX(ix+1) - funPlf.getYatX(ix);
                                if ( deltay > max ) {
                                    max = deltay;
                                    whichFunction = j;
                                    nextIxToCheck = ix+1;
                                    // The first merged point starts from the chosen function's own
                                    // y at its cursor; later points build on the merged curve's
                                    // last y.
                                    if ( trancfn.Size == 0 ) {
                                        value = funPlf.getYatX(ix) + deltay;
                                    }
                                    else {
                                        value = trancfn.getY(trancfn.Size-1) + deltay;
                                    }
                                }
                            }
                        }

                        if ( whichFunction == -1 )
                            done = true;
                        else {
                            ixs[whichFunction] = nextIxToCheck;
                            al1 += 1;

                            value = Math.Min(1.0,value);
                            trancfn.addPoint(al1, value);
                        }
                    }

                    // The merged curve keeps the first function's event id, service and cost
                    // function.
                    unified.Add(key, replaceScoreFn((ResourceFunctionInfo)al[0],
                        unifySegments(trancfn)));
                }
            }

            return unified;
        }

        /// <summary>
        /// Keeps the first and last points and each point where the y step to the next point
        /// changes. The step is a plain y difference, which equals the slope when points are one x
        /// apart, as in unifyServices. Example: (1,0.5), (2,0.8), (3,0.9) keeps all three points,
        /// because the steps 0.3 and 0.1 differ at x 2. The input needs at least two points.
        /// </summary>
        private static CertainPlfInfo unifySegments(CertainPlfInfo inputFn) {
            // take a PLF and unify consecutive segments with same values.
            TransientCertainPlf newPlf = new TransientCertainPlf();
            newPlf.addPoint(inputFn.getX(0), inputFn.getY(0));
            double slope = inputFn.getY(1) - inputFn.getY(0);
            double prevX = inputFn.getX(0);
            
            for ( int i=0; i<inputFn.Size-1; i++ ) {
                double thisSlope = inputFn.getY(i+1) - inputFn.getY(i);
                
                if ( thisSlope != slope )  {
                    newPlf.addPoint(inputFn.getX(i), inputFn.getY(i));
                    slope = thisSlope;
                }
            }
            newPlf.addPoint(inputFn.getX(inputFn.Size-1), inputFn.getY(inputFn.Size-1));
            return newPlf;
        }

        private static ResourceFunctionInfo replaceScoreFn(
                ResourceFunctionInfo oldRFn, CertainPlfInfo newScore) {

            ResourceFunctionInfo rfn = new TransientResourceFunction(
                    oldRFn.EventId, 
                    oldRFn.Service, 
                    newScore,
                    oldRFn.CostPlf);
            return rfn;
        }

        /// <summary>
        /// Sets every slot up to the capacity to 0, inserting where the list is short, so a list
        /// created with capacity n ends with n zeros.
        /// </summary>
        private static void fillWithZeros(ArrayList al) {
            for ( int i=0; i<al.Capacity; i++ ) {
                if ( al.Count <= i || al[i] == null ) {
                    al.Insert(i, 0);
                }
                else {
                    al[i] = 0;
                }
            }
        }

        /// <summary>
        /// Weighted rise of the cost function when increment is added to the total initial cost,
        /// which is parsed from text. Example: with weight 2, f(x) = 0.01x, initial cost 1000 and
        /// increment 50, the result is 2·10.5 − 2·10 = 1.
        /// </summary>
        public static double getCostPenalty(VendorsInfo vi, double increment) {
            CertainPlfInfo f = vi.CostFunction;
            double weight = vi.CostFunctionWeight;
            double initialCost = double.Parse(vi.TotalInitialCost);

            double cost1 = weight * f.getYatX(increment + initialCost);
            double cost2 = weight * f.getYatX(initialCost);

            return cost1 - cost2;
        }

        /// <summary>
        /// Returns the cost function's value at x = 1 for the last resource function whose service
        /// matches exactly, or -1 if none matches.
        /// </summary>
        public static double getServiceCost(VendorsInfo vi, string serviceName) {
            double result = -1;

            ResourceFunctionInfo[] rfns = vi.ResourceFunctions;
            
            for ( int i=0; i<rfns.Length; i++ ) {
                ResourceFunctionInfo rfn = rfns[i];

                string service = rfn.Service;
                if ( service.Equals(serviceName) ) {
                    result = rfn.CostPlf.getYatX(1);
                }
            }
            return result;
        }

        /// <summary>
        /// Groups resource functions by service name, keeping array order within each list, which
        /// is the input unifyServices expects.
        /// </summary>
        public static Hashtable getAllServices(VendorsInfo vi) {
            Hashtable serviceHash = new Hashtable();

            ResourceFunctionInfo[] rfns = vi.ResourceFunctions;

            for ( int i=0; i<rfns.Length; i++ ) {
                ResourceFunctionInfo rfn = rfns[i];

                string service = rfn.Service;

                ArrayList l = (ArrayList)serviceHash[service];
                if ( l == null ) {
                    l = new ArrayList();
                    serviceHash[service] = l;
                }

                l.Add(rfn);
            }    
            return serviceHash;
        }
    }

}
