/*
 * Builds a sparse copy of a binned distribution holding only its nonzero bins, with arrays sized
 * by a first counting pass.
 */
namespace DynamicLearning
{
	public partial class SparseArrayPUD
	{
		// the bins of binned that hold any probability, with their bin numbers
		public SparseArrayPUD(BinnedPUD binned) : base(countFilledBins(binned))
		{
			this.binNums = new int[this.probs.Length];
			for (int j = 0; j < binned.PieceCount; j++)
			{
				if (binned.getProb(j) != 0)
				{
					// pieceCount is the write position, so kept bins stay in order; nonzero bins 0
					// and 3 give binNums {0, 3}.
					this.binNums[this.pieceCount] = j;
					this.lows[this.pieceCount] = binned.getLow(j);
					this.highs[this.pieceCount] = binned.getHigh(j);
					this.probs[this.pieceCount] = binned.getProb(j);
					this.pieceCount++;
				}
			}
			this.lb = binned.LowerBound;
			this.ub = binned.UpperBound;
			this.absentProb = binned.AbsentProb;
			this.divisor = binned.Divisor;
		}

		/// <summary>
		/// Uses the copy loop's nonzero test, so the arrays fill exactly.
		/// </summary>
		private static int countFilledBins(BinnedPUD binned)
		{
			int count = 0;
			for (int j = 0; j < binned.PieceCount; j++)
			{
				if (binned.getProb(j) != 0)
				{
					count++;
				}
			}
			return count;
		}
	}
}
