/*
 * Abstract base for piecewise integer distributions. Each piece has a [low, high] range and an
 * unnormalized weight, and the divisor totals all piece weights plus the absent weight, so a
 * probability is weight divided by divisor. toXml writes either a private form, which keeps every
 * piece and the raw divisor and absent values, or a public form, which normalizes weights, drops
 * zero pieces and collapses a certain single value to text.
 */
using System.Xml;

namespace DynamicLearning
{
	public abstract class PUD
	{
        public double divisor = 0;
        public double absentProb = 0;

        public double Divisor
        {
            get
            {
                return this.divisor;
            }
        }
        public double AbsentProb
        {
            get
            {
                return this.absentProb;
            }
        }
        /// <summary>
        /// Both totals rise together, so the absent share stays absentProb/divisor. For example,
        /// divisor 4 with absent 0 plus 1 gives 1/5.
        /// </summary>
        public void incrementAbsentProb(double incr)
        {
            this.divisor = this.divisor + incr;
            this.absentProb = this.absentProb + incr;
        }

        /// <summary>
        /// These are sentinels until a piece is added, so an empty distribution reports MaxValue
        /// and MinValue.
        /// </summary>
        protected int lb = int.MaxValue;
        protected int ub = int.MinValue;
        public int LowerBound {
            get {
                return this.lb;
            }
        }
        public int UpperBound
        {
            get
            {
                return this.ub;
            }
        }

		public abstract int PieceCount
		{
			get;
		}

		public System.Xml.XmlNode toXml()
		{
			return this.toXml(true);
		}
		public System.Xml.XmlNode toXml(bool privateUse)
		{
			// Each call builds its own document, so callers must import the result into theirs.
			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			System.Xml.XmlElement xmlElement = xmlDocument.CreateElement("pud");
			for (int i = 0; i < this.PieceCount; i++)
			{
				System.Xml.XmlElement xmlElement2 = xmlElement.OwnerDocument.CreateElement("piece");
				xmlElement2.SetAttribute("low", this.getLow(i).ToString());
				xmlElement2.SetAttribute("high", this.getHigh(i).ToString());
                double d = this.getProb(i);
                // A zero divisor yields 0 for every piece instead of NaN.
                if (this.divisor == 0)
                {
                    d = 0;
                }
                else
                {
                    d = d / this.Divisor;
                }
				xmlElement2.SetAttribute("prob", d.ToString());
                // This exits early even in private mode. For example, piece [7,7] with weight 3
                // over divisor 3 returns the text "7" and discards the element.
                if (d >= 1 && this.getLow(i) == this.getHigh(i))
                {
                    return xmlDocument.CreateTextNode(this.getLow(i).ToString());
                }
				if (privateUse || d > 0)
				{
					xmlElement.AppendChild(xmlElement2);
				}
			}
			if (privateUse)
			{
				xmlElement.SetAttribute("div", this.Divisor.ToString());
				xmlElement.SetAttribute("absent", this.absentProb.ToString());
			}
			return xmlElement;
		}
		public abstract int getLow(int index);
		public abstract int getHigh(int index);
		public abstract double getProb(int index);
		public abstract PUD conform(double lowerThreshold, double upperThreshold);
		public abstract void addPiece(int low, int high, double prob);
	}
}
