/*
 * Builds a piecewise linear function from paired XML breakpoint nodes, evaluates it at a point,
 * and maps a piecewise uniform density through it. The constructor fills the parallel lists x and
 * y and tracks the smallest y. Apply(double) interpolates and clamps to the end values outside the
 * breakpoints. Apply(PUD) splits each density piece at the breakpoints and uses LeftValue and
 * RightValue to get each sub-piece's bounds on either side of a jump. Every returned value passes
 * through Requester.TruncateScore.
 */
using System;
using System.Collections;
using System.Xml;

namespace SpaceTimeMain
{
	/// <summary>
	/// Piecewise linear function.
	/// </summary>
	public class PLF
	{
		/// <summary>
		/// Breakpoints, in XML order; every lookup assumes they ascend. y holds the value for the
		/// breakpoint at the same index.
		/// </summary>
		private ArrayList x;
		private ArrayList y;
		/// <summary>
		/// Starts at 99999.0 and is lowered to the smallest y read, so it stays 99999.0 when no
		/// points were parsed.
		/// </summary>
		private double minValue;
		/// <summary>
		/// True for the default constructor and for rejected XML; it is cleared only when parsing
		/// gets past those checks.
		/// </summary>
		private bool ignore;

		public PLF()
		{
			x = new ArrayList();
			y = new ArrayList();
			minValue = 99999.0;
			ignore = true;
		}

		public PLF(XmlNode node) : this()
		{
			ignore = false;

			// In these cases the lists are left empty, so calling Apply would throw on x[0].
			if (node.InnerText.Equals("unknown")
			    || node.InnerText.Equals("absent")
			    || node.SelectNodes(".//pud").Count > 0)
				{
					ignore = true;
					return;
				}

			XmlNodeList v1 = node.SelectNodes("plf/v1");
			XmlNodeList v2 = node.SelectNodes("plf/v2");

			// Unequal counts cannot be paired index by index, so the whole function is rejected.
			if (v1.Count != v2.Count)
				{
					ignore = true;
					return;
				}

			for (int i  = 0; i < v1.Count; i++)
				{
					// The invariant culture makes '.' the decimal point on any machine; malformed
					// text throws FormatException out of the constructor.
					double val1 = double.Parse(v1[i].InnerText, System.Globalization.CultureInfo.InvariantCulture);
					double val2 = double.Parse(v2[i].InnerText, System.Globalization.CultureInfo.InvariantCulture);

					x.Add(val1);
					y.Add(val2);
					minValue = Math.Min(minValue, val2);
				}
		}

		/// <summary>
		/// Example with x = {0, 10} and y = {2, 4}: val 5 gives 5/10*2+2 = 3, val -1 gives 2, and
		/// val 10 or more gives 4.
		/// </summary>
		public double Apply(double val)
		{
			if (val < (double)x[0])
				return Requester.TruncateScore((double)y[0]);

			int lastPiece = x.Count - 1;
			if (val >= (double)x[lastPiece])
				return Requester.TruncateScore((double)y[lastPiece]);

			for (int i = 0; i < Size - 1; i++)
				{
					double leftX  = (double)x[i];
					double leftY  = (double)y[i];
					double rightX = (double)x[i+1];
					double rightY = (double)y[i+1];

					// A repeated x marks a jump; exactly at it, the larger of the two values wins.
					if (val == leftX
					    && leftX == rightX)
						return Requester.TruncateScore(Math.Max(leftY, rightY));

					if (val >= leftX
					    && val <  rightX)
						return Requester.TruncateScore((val - leftX) / (rightX - leftX) * (rightY - leftY) + leftY);
				}

			// shouldn't be reached
			Environment.Exit(-1);
			return 0.0;
		}
		public double Apply(int val)
		{
			return Apply(System.Convert.ToDouble(val));
		}

		/// <summary>
		/// Example: a piece with prob 0.5 over [0,10] and a breakpoint at 5 gives pList {0,5,10},
		/// so two sub-pieces of prob 0.25 each.
		/// </summary>
		public PUD Apply(PUD pud)
		{
			if (pud.Unknown)
				return new PUD(MinValue);

			if (!pud.RandomVariable)
				return new PUD(Apply(pud.MeanValue));

			ArrayList newPieces = new ArrayList();

			foreach (PUD.Piece p in pud.Pieces)
				{
					double prob  = p.Prob;
					double lower = p.Lower;
					double upper = p.Upper;

					ArrayList pList = new ArrayList();
					pList.Add(lower);
					// Keeps breakpoints in (lower, upper] and skips one equal to the last added,
					// so a jump splits only once.
					foreach (double d in x)
						if (d != (double)pList[pList.Count - 1]
						    && d >  lower
						    && d <= upper)
							pList.Add(d);
					if (upper != (double)pList[pList.Count - 1])
						pList.Add(upper);

					// if pList has only one entry, then no discontinuities inside, so compute appropriate value
					if (pList.Count == 1)
						{
							// A point piece (lower equals upper) gets one value and keeps its
							// whole probability.
							double val = Apply((double)pList[0]);
							newPieces.Add(new PUD.Piece(prob, val, val));
						}
					else
						{
							double totalRange = (double)pList[pList.Count - 1] - (double)pList[0];
							for (int i = 0; i < pList.Count - 1; i++)
								{
									double intProb = (((double)pList[i+1] - (double)pList[i]) / totalRange) * prob;

									double intLower = RightValue((double)pList[i]);
									double intUpper = LeftValue ((double)pList[i+1]);

									// Any bound below -5 discards all pieces and returns the fixed
									// value -6.0.
									if (intLower < -5 || intUpper < -5)
										return new PUD(-6.0);
									// On a falling segment the left end maps higher than the
									// right, so the bounds are swapped.
									if (intLower < intUpper)
										newPieces.Add(new PUD.Piece(intProb, intLower, intUpper));
									else
										newPieces.Add(new PUD.Piece(intProb, intUpper, intLower));
								}
						}
				}

			return new PUD(newPieces);
		}


		// Calculate the value on the left of the discontinuity:
		private double LeftValue(double val)
		{
			if (val < (double)x[0])
				return Requester.TruncateScore((double)y[0]);

			int lastPiece = x.Count - 1;
			if (val >= (double)x[lastPiece])
				return Requester.TruncateScore((double)y[lastPiece]);

			for (int i = 0; i < Size - 1; i++)
				{
					double leftX  = (double)x[i];
					double leftY  = (double)y[i];
					double rightX = (double)x[i+1];
					double rightY = (double)y[i+1];

					if (val >= leftX
					    && val <= rightX)
						return Requester.TruncateScore((val - leftX) / (rightX - leftX) * (rightY - leftY) + leftY);
				}

			// shouldn't be reached
			Environment.Exit(-1);
			return 0.0;
		}
		// calculate the value to the right of the discontinuity
		private double RightValue(double val)
		{
			if (val < (double)x[0])
				return Requester.TruncateScore((double)y[0]);

			int lastPiece = x.Count - 1;
			if (val >= (double)x[lastPiece])
				return Requester.TruncateScore((double)y[lastPiece]);

			for (int i = 0; i < Size - 1; i++)
				{
					double leftX  = (double)x[i];
					double leftY  = (double)y[i];
					double rightX = (double)x[i+1];
					double rightY = (double)y[i+1];

					if (val >= leftX
					    && val <  rightX)
						return Requester.TruncateScore((val - leftX) / (rightX - leftX) * (rightY - leftY) + leftY);
				}

			// shouldn't be reached
			Environment.Exit(-1);
			return 0.0;
		}


		private int Size { get { return x.Count; } }
		public double MinValue { get { return minValue; } }
		public bool Ignore { get { return ignore; } }
	}
}
