/*
 * Checks the wrappers for uncertain values. RealPUDW and IntegerPUDW are distributions made of
 * pieces that each have a probability and a low and high bound. The plf classes are piecewise
 * linear functions whose y values are such distributions. The tests build them from pud or plf
 * XML, from plain numbers or by adding points, and compare the XML, means, bounds and
 * probabilities that come back.
 */
using System;
using Numeric_PUDW;
using PLFunctionW;
using Xunit;

namespace SpaceTime.Tests
{
	public class MathTests
	{
		const string TwoPieces = "<pud><piece prob=\"0.25\" low=\"10\" high=\"20\" /><piece prob=\"0.75\" low=\"20\" high=\"40\" /></pud>";

		[Fact]
		public void PudXmlRoundTripsAndACertainValuePrintsProbOne()
		{
			RealPUDW pud = new RealPUDW(TwoPieces);
			Assert.Equal(TwoPieces, pud.toXml().InnerXml);
			// The mean weighs each piece's midpoint: 0.25 × 15 + 0.75 × 30 = 26.25.
			Assert.Equal(26.25, pud.Mean(), 9);
			Assert.Equal("<pud><piece prob=\"1\" low=\"25\" high=\"25\" /></pud>", new RealPUDW("25").toXml().InnerXml);
			Assert.ThrowsAny<Exception>(() => new RealPUDW("absent"));
			Assert.ThrowsAny<Exception>(() => new RealPUDW("<plf><v1>1</v1><v2>2</v2></plf>"));
		}

		[Fact]
		public void SumAndProductOfIndependentDistributions()
		{
			RealPUDW coin = new RealPUDW("<pud><piece prob=\"0.5\" low=\"1\" high=\"1\"/><piece prob=\"0.5\" low=\"2\" high=\"2\"/></pud>");
			// Starting from an empty RealPUDW, two coins of 1 or 2 sum to 2, 3 or 4 with 0.25, 0.5
			// and 0.25, so the middle piece starts at 3.
			RealPUDW sum = new RealPUDW() + coin + coin;
			Assert.Equal(3, sum.Size());
			Assert.Equal(0.25, sum.GetProb(0), 9);
			Assert.Equal(0.5, sum.GetProb(1), 9);
			Assert.Equal(3.0, sum.GetLowerBound(1), 9);
			RealPUDW product = coin * new RealPUDW(TwoPieces);
			Assert.Equal(1.0, Total(product), 9);
			// The product of independent values has the product of the means, 1.5 × 26.25. Its
			// bounds run from 1 × 10 to 2 × 40.
			Assert.Equal(1.5 * 26.25, product.Mean(), 6);
			Assert.Equal(10.0, product.GetLowerBound(0), 9);
			Assert.Equal(80.0, product.GetUpperBound(product.Size() - 1), 9);
		}

		[Fact]
		public void DiscretizeGivesKPiecesOfEqualProbability()
		{
			// Four pieces of 0.25: the first covers 10..20, the 0.25 piece of the input, so the
			// second starts at 20 and the last ends at 40.
			RealPUDW pieces = new RealPUDW(TwoPieces).Discretize(4);
			Assert.Equal(4, pieces.Size());
			Assert.Equal(0.25, pieces.GetProb(3), 9);
			Assert.Equal(20.0, pieces.GetLowerBound(1), 9);
			Assert.Equal(40.0, pieces.GetUpperBound(3), 9);
			// A point value still yields three pieces, each at 7.
			RealPUDW point = new RealPUDW(7).Discretize(3);
			Assert.Equal(3, point.Size());
			Assert.Equal(7.0, point.GetLowerBound(2), 9);
		}

		[Fact]
		public void ReductionMergesTheCheapestAdjacentPair()
		{
			RealPUDW pud = new RealPUDW("<pud><piece prob=\"0.3\" low=\"0\" high=\"1\"/><piece prob=\"0.3\" low=\"1\" high=\"2\"/><piece prob=\"0.4\" low=\"10\" high=\"11\"/></pud>");
			// Merging 0..1 and 1..2 into 0..2 with 0.6 is cheaper than joining the distant 10..11
			// piece. A bound of 5, above the piece count, leaves all 3 pieces.
			RealPUDW reduced = RealPUDW.puds_num_in_bound(pud, 2);
			Assert.Equal(2, reduced.Size());
			Assert.Equal(2.0, reduced.GetUpperBound(0), 9);
			Assert.Equal(0.6, reduced.GetProb(0), 9);
			Assert.Equal(3, RealPUDW.puds_num_in_bound(pud, 5).Size());
		}

		[Fact]
		public void IntegerPudNormalizeMergesSortsAndScales()
		{
			IntegerPUDW pud = new IntegerPUDW("<pud><piece prob=\"1\" low=\"5\" high=\"5\"/><piece prob=\"1\" low=\"2.9\" high=\"2.9\"/><piece prob=\"2\" low=\"5\" high=\"5\"/></pud>");
			// Worked: 2.9 rounds to 3, the two pieces at 5 merge to weight 3, and sorting and
			// dividing by the total of 4 gives 0.25 and 0.75.
			pud.Normalize();
			Assert.Equal("<pud><piece prob=\"0.25\" low=\"3\" high=\"3\" /><piece prob=\"0.75\" low=\"5\" high=\"5\" /></pud>", pud.toXml().InnerXml);
		}

		[Fact]
		public void MeanPlfWeighsTheFunctionsMeans()
		{
			yUncertainPLFunctionW low = new yUncertainPLFunctionW();
			low.addPoint(0, new RealPUDW(0));
			low.addPoint(10, new RealPUDW("<pud><piece prob=\"1\" low=\"0\" high=\"2\"/></pud>"));
			yUncertainPLFunctionW high = new yUncertainPLFunctionW();
			high.addPoint(5, new RealPUDW(4));
			UncertainPLFunctionW f = new UncertainPLFunctionW();
			f.AddPLF(low, 0.5);
			f.AddPLF(high, 0.5);
			// Worked: at 0 the means are 0 and 4, giving 2; at 5 they are 0.5 and 4, giving 2.25;
			// at 10 they are 1 and 4, giving 2.5. So the one-point function holds 4 everywhere.
			Assert.Equal("<plf><v1>0</v1><v2>2</v2><v1>5</v1><v2>2.25</v2><v1>10</v1><v2>2.5</v2></plf>", f.MeanPLF().toXml().InnerXml);
		}

		/// <summary>
		/// Adds GetProb over every piece, for checking that a result still sums to 1.
		/// </summary>
		static double Total(RealPUDW pud)
		{
			double total = 0;
			for (int i = 0; i < pud.Size(); i++) total += pud.GetProb(i);
			return total;
		}
	}
}
