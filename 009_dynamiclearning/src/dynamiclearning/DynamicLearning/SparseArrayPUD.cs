/*
 * Array-backed distribution whose piece count comes from a field rather than the array length,
 * with a bin number per piece.
 */
namespace DynamicLearning
{
	public partial class SparseArrayPUD : ArrayPUD
	{
		public int[] binNums;
		public int pieceCount;
		public int getBinNum(int i)
		{
			return this.binNums[i];
		}
		public override double getProb(int i)
		{
			return this.probs[i];
		}
		public override int PieceCount
		{
			get
			{
				return this.pieceCount;
			}
		}
	}
}
