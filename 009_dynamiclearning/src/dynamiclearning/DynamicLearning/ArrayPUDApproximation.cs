using System;

namespace DynamicLearning
{
	public partial class ArrayPUD
	{
		// Adds this distribution, normalised, into the bins of p: each piece's mass spread evenly over its integers,
		// the absent mass to p's absent mass. Gives the mass that fell outside p's bins.
		protected virtual double approximateInto(ArrayPUD p)
		{
			if (this.divisor == 0)
			{
				return 0d;
			}
			double lost = 0d;
			for (int i = 0; i < this.PieceCount; i++)
			{
				double mass = this.getProb(i) / this.divisor;
				int width = this.getHigh(i) - this.getLow(i) + 1;
				double placed = 0d;
				for (int j = 0; j < p.PieceCount; j++)
				{
					int overlap = Math.Min(this.getHigh(i), p.getHigh(j)) - Math.Max(this.getLow(i), p.getLow(j)) + 1;
					if (overlap > 0)
					{
						p.probs[j] += mass * overlap / width;
						placed += mass * overlap / width;
					}
				}
				p.divisor += placed;
				lost += mass - placed;
			}
			p.incrementAbsentProb(this.absentProb / this.divisor);
			return lost;
		}
	}
}
