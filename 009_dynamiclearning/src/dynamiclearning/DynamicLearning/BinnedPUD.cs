/*
 * Splits an inclusive integer range lb..ub into contiguous bins whose widths differ by at most
 * one, and adds probability weight to individual bins. Every factory ends in the private
 * createFixedCountBins, which fills the inherited lows, highs and probs arrays. The fixed-width
 * variant first turns a target width into a bin count. Weight added through incrementBinProb is
 * also added to divisor, so divisor is the running total of all increments.
 */
using System;
namespace DynamicLearning
{
	public class BinnedPUD : ArrayPUD
	{
		public static int defaultBinCount=100;

		public BinnedPUD(int cap) : base(cap){}

		public static BinnedPUD createBins(int lb, int ub)
		{
            return BinnedPUD.createFixedCountBins(lb, ub, BinnedPUD.defaultBinCount);
		}
        public static BinnedPUD createBins(int lb, int ub, int binCount, int binWidth)
        {
            // A positive binCount takes precedence over binWidth; when both are zero or negative,
            // defaultBinCount bins are used.
            if (binCount <= 0 && binWidth <= 0)
            {
                return BinnedPUD.createBins(lb, ub);
            }
            if (binCount > 0 )
            {
                return BinnedPUD.createFixedCountBins(lb, ub, binCount);
            }
            return BinnedPUD.createFixedWidthBins(lb, ub, binWidth);
        }

        // divides the interval into this many bins
        public static BinnedPUD createFixedCountBins(int lb, int ub, int binCount)
        {
            // Bounds are inclusive, so 1..10 has width 10; binCount must be nonzero or the integer
            // division throws DivideByZeroException.
            int width = ub - lb + 1;
            int minBinWidth = width / binCount;
            return BinnedPUD.createFixedCountBins(lb, ub, binCount, minBinWidth);
        }

        private static BinnedPUD createFixedCountBins(
            int lb, int ub, int binCount, int minBinWidth)
        {
            BinnedPUD p = new BinnedPUD(binCount);
            p.lb = lb;
            p.ub = ub;
            int width = ub - lb + 1;
            int err = 0;

            // offCount bins must be one wider than minBinWidth to cover the remainder, and err
            // spreads these wider bins through the range instead of grouping them at one end.
            int offCount = width % binCount;
            // redistribute
            int badCount = (binCount + 1) / 2;

            // Trace for 1..7 in 4 bins: minBinWidth 1, offCount 3, badCount 2. After each bin err
            // is -1, -2, 1 and 0, giving bins [1,2], [3,4], [5,5] and [6,7]. C# % keeps the sign,
            // so err can stay negative between steps.
            for (int i = 0; i < binCount; i++)
            {
                int max = lb + minBinWidth;
                err += offCount;
                if (err >= badCount)
                {
                    err -= binCount;
                    // max stays the same
                }
                else
                {
                    max--;
                }
                err = err % binCount;
                p.lows[i] = lb;
                p.highs[i] = max;
                p.probs[i] = 0;
                lb = max + 1;
            }
            return p;
        }

        // divides the interval into bins of about this width
        public static BinnedPUD createFixedWidthBins(int lb, int ub, int binWidth)
        {
            int width = ub - lb + 1;
            int mid = (binWidth + 1) / 2;
            int binCount = width / binWidth;
            int remain = width % binWidth;
            // The leftover becomes an extra bin only if it is at least half a bin wide, with mid
            // rounding up, and a range narrower than binWidth still gets one bin. Example: 1..10
            // with width 3 gives 3 bins and remainder 1, which is below mid 2, so the bins are
            // [1,3], [4,7] and [8,10].
            if (remain >= mid || binCount == 0)
            {
                binCount++;
            }
            int minBinWidth = width / binCount;

            Console.Error.WriteLine("MID: " + mid);
            Console.Error.WriteLine("WIDTH: " + width);
            Console.Error.WriteLine("REMAIN: " + remain);
            Console.Error.WriteLine("MINWIDTH: " + minBinWidth);
            Console.Error.WriteLine("BINCOUNT: " + binCount);
            return BinnedPUD.createFixedCountBins(lb, ub, binCount, minBinWidth);
        }

        /// <summary>
        /// binNumber must be a valid index into probs.
        /// </summary>
        public void incrementBinProb(int binNumber, double prob)
        {
            this.probs[binNumber] = this.probs[binNumber] + prob;
            this.divisor = this.divisor + prob;
        }

        public static void Main2(string[] args)
        {
            Console.Error.WriteLine("HEY!");
            for (int j = int.Parse(args[0]); j > 0; j--)
            {

                BinnedPUD p = BinnedPUD.createFixedCountBins(1, 10, 10);
                if (p != null)
                {
                    p.incrementBinProb(1, 1);
                    p.incrementBinProb(2, 1);
                    p.incrementBinProb(2, 1);
                    p.incrementBinProb(7, 1);
                    BinnedPUD foo = p.binFixedCountBins(1, 10, 5);
                    foo.incrementBinProb(0, 1);
                }
                BinnedPUD p2 = BinnedPUD.createFixedCountBins(1, 7, 4);
                if (p2 != null)
                {
                    p2.incrementBinProb(0, 1);
                    p2.incrementBinProb(1, 1);
                    p2.incrementBinProb(1, 1);
                    p2.incrementBinProb(2, 1);
                    p2.incrementBinProb(3, 1);
                    BinnedPUD foo = p2.binFixedCountBins(1, 10, 5);
                    foo.incrementBinProb(0, 1);
                }
            }
        }
    }
}
