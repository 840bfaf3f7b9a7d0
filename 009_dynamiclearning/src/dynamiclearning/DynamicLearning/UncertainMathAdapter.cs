/*
 * Smooths a distribution through RealPUDW. Each integer range is widened by half a unit on each
 * side into a real interval and its weight is normalized by the divisor. puds_num_in_bound is then
 * run with the smoothing constant, and the result is converted back by undoing the widening. The
 * Unknown and Absent singletons pass through unchanged. smoothPUD repeats the same conversion
 * steps.
 */
using System.Collections;
using SpaceTime.DataModel;

namespace DynamicLearning
{
    public class UncertainMathAdapter : Smoother
    {
        public static UncertaintyDistributionData smoothPUD(PUD inPUD, int smoothingConstant)
        {
            ArrayList pieces = new ArrayList();
            for (int i = 0; i < inPUD.PieceCount; i++)
            {
                // [3,5] becomes [2.5,5.5], so adjacent integer ranges meet without gaps.
                IntervalW.RealIntervalW interval = new IntervalW.RealIntervalW(
                    inPUD.getLow(i) - 0.5,
                    inPUD.getHigh(i) + 0.5,
                    false);
                Numeric_PUDW.RealPUDW._PUD nPiece = new Numeric_PUDW.RealPUDW._PUD();
                nPiece.ri = interval;
                // The divisor includes absent weight, so weights 3 and 1 with absent 1 become 0.6
                // and 0.2, and the pieces sum below 1.
                nPiece.prob = inPUD.getProb(i) / inPUD.divisor;
                pieces.Add(nPiece);
            }
            Numeric_PUDW.RealPUDW wPUD = new Numeric_PUDW.RealPUDW(pieces, false);
            Numeric_PUDW.RealPUDW outPUD = Numeric_PUDW.RealPUDW.puds_num_in_bound(
                wPUD, smoothingConstant);
            ArrayPUD p = new ArrayPUD(outPUD.Size());
            for (int i = 0; i < outPUD.Size(); i++)
            {
                p.addPiece(
                    (int)(outPUD.GetLowerBound(i) + 0.5),
                    (int)(outPUD.GetUpperBound(i) - 0.5),
                    outPUD.GetProb(i));
            }
            return null;
        }

        public override PUD smooth(PUD inPUD, int smoothingConstant)
        {
            // These are reference checks against the singletons, which have no pieces to convert.
            if (inPUD == UnknownPUD.Instance)
            {
                return inPUD;
            }
            if (inPUD == AbsentPUD.Instance)
            {
                return inPUD;
            }
            ArrayList pieces = new ArrayList();
            for (int i = 0; i < inPUD.PieceCount; i++)
            {
                IntervalW.RealIntervalW interval = new IntervalW.RealIntervalW(
                    inPUD.getLow(i) - 0.5,
                    inPUD.getHigh(i) + 0.5,
                    false);
                Numeric_PUDW.RealPUDW._PUD nPiece = new Numeric_PUDW.RealPUDW._PUD();
                nPiece.ri = interval;
                nPiece.prob = inPUD.getProb(i) / inPUD.divisor;
                pieces.Add(nPiece);
            }
            Numeric_PUDW.RealPUDW wPUD = new Numeric_PUDW.RealPUDW(pieces, false);
            Numeric_PUDW.RealPUDW outPUD = Numeric_PUDW.RealPUDW.puds_num_in_bound(
                wPUD, smoothingConstant);
            ArrayPUD p = new ArrayPUD(outPUD.Size());
            for (int i = 0; i < outPUD.Size(); i++)
            {
                // The int cast truncates toward zero, so 2.5+0.5 gives 3 and 5.5-0.5 gives 5,
                // while an off-grid bound such as 2.7 gives 3.
                p.addPiece(
                    (int)(outPUD.GetLowerBound(i) + 0.5),
                    (int)(outPUD.GetUpperBound(i) - 0.5),
                    outPUD.GetProb(i));
            }
            // The result has absent weight 0, and its divisor is the sum of the returned
            // probabilities.
            return p;
        }
    }
}
