/*
 * Represents a distribution as pieces, each holding a probability and a uniform range, or as a
 * status of unknown or absent. The constructors fill the pieces from XML, from a given list or
 * from a single value, then call InitValues. InitValues derives the mean and decides whether the
 * value is random. A plain number becomes one piece with probability 1 and equal bounds.
 */
using System;
using System.Collections;
using System.Xml;

namespace SpaceTimeMain
{
	/// <summary>
	/// Piecewise uniform density.
	/// </summary>
	public class PUD
	{
		private enum Status: int
		{
			normal,
			unknown,
			absent
		}

		private Status status;
		private bool randomVariable;
		private double meanValue;
		private double minimum;
		private ArrayList pieces;

		public PUD()
		{
			status = Status.normal;
			randomVariable = false;
			meanValue = 0.0;
			minimum = 99999.0;
			pieces = new ArrayList();
		}

		public PUD(XmlNode node) : this()
		{
			// When there are no piece children, the text must be "unknown", "absent" or a number;
			// anything else counts as absent.
			XmlNodeList nodes = node.SelectNodes("pud/piece");
			if (nodes.Count == 0)
				{
					string nodeString = node.InnerText;
					if (nodeString.Equals("unknown"))
						status = Status.unknown;
					else if (nodeString.Equals("absent"))
						status = Status.absent;
					else
						try
							{
								// Uses the current culture, so the decimal separator depends on
								// the machine.
								double t = double.Parse(nodeString);
								pieces.Add(new Piece(1.0, t, t));
							}
						catch
							{
								status = Status.absent;
							}
				}

			foreach (XmlNode n in nodes)
				{
					// A missing attribute makes the indexer return null, and reading InnerText
					// then throws.
					double prob = double.Parse(((XmlNode)n.Attributes["prob"]).InnerText);
					double low = double.Parse(((XmlNode)n.Attributes["low"]).InnerText);
					double high = double.Parse(((XmlNode)n.Attributes["high"]).InnerText);

					pieces.Add(new Piece(prob, low, high));
				}

			InitValues();
		}

		public PUD(System.Collections.ArrayList _pieces) : this()
		{
			status = Status.normal;
			// The caller's list itself is stored, so later changes to it show through Pieces.
			pieces = _pieces;
			InitValues();
		}

		// Value cast into a PUD:
		public PUD(double val) : this()
		{
			status = Status.normal;
			pieces.Add(new Piece(1.0, val, val));
			InitValues();
		}


		/// <summary>
		/// The mean accumulates from the zero set by the default constructor, so this must run once
		/// per object. Example: pieces (0.5,0,2) and (0.5,4,6) give a mean of 0.5*1 + 0.5*5 = 3. A
		/// bound that differs from the first lower bound marks the value as random.
		/// </summary>
		private void InitValues()
		{
			if (Size > 0)
				{
					double firstLower = ((Piece)pieces[0]).Lower;
					for (int i = 0; i < Size; i ++)
						{
							double lower = ((Piece)pieces[i]).Lower;
							double upper = ((Piece)pieces[i]).Upper;
							meanValue += ((Piece)pieces[i]).Prob * (lower + upper) / 2;
							minimum = Math.Min(minimum, lower);
							// for det. vals lower = upper!
							if (lower != firstLower
							    || upper != firstLower)
								randomVariable = true;
						}
				}
			if (Unknown)
				meanValue = 1.0;
		}


		public int Size { get { return pieces.Count; } }
		public bool Absent { get { return status == Status.absent; } }
		public bool Unknown { get { return status == Status.unknown; } }
		public ArrayList Pieces { get { return pieces; } }
		public double MeanValue { get { return meanValue; } }
		public bool RandomVariable { get { return randomVariable; } }

		/// <summary>
		/// represents one piece of a PUD.
		/// </summary>
		public class Piece{
			private double prob;
			private double lower;
			private double upper;

			public Piece()
			{
				prob	= 0;
				lower	= 0;
				upper	= 0;
			}

			public Piece(double _prob,
				     double _lower,
				     double _upper)
			{
				prob	= _prob;
				lower	= _lower;
				upper	= _upper;
			}

			public double Prob
			{
				get { return prob; }
				set { prob = value; }
			}

			public double Lower
			{
				get { return lower; }
				set { lower = value; }
			}

			public double Upper
			{
				get { return upper; }
				set { upper = value; }
			}
		}
	}
}
