/*
 * Keeps a piecewise integer distribution in three parallel arrays whose capacity is fixed at
 * construction. addPiece fills the slots in order, and while doing so it widens the bounds, tracks
 * which pieces carry positive weight and sums the weights into the divisor. Pieces come either
 * from XML, through parseFromXml, or from a single value. conform then uses the share of absent
 * weight to choose between the Unknown singleton, the Absent singleton and a copy with the absent
 * weight removed.
 */
using System;
using System.Xml;
namespace DynamicLearning
{
	public partial class ArrayPUD : PUD
	{
		/// <summary>
		/// Index i of highs, lows and probs together describes one piece, the range [lows[i],
		/// highs[i]] with raw weight probs[i].
		/// </summary>
		public int[] highs = null;
		public int[] lows = null;
		public double[] probs = null;

        // how many pieces have been set
        protected int setPiece = 0;
        /// <summary>
        /// These are the first and last piece indices that have positive weight. They stay at their
        /// sentinels until addPiece sees a weight above 0.
        /// </summary>
        public int supportLoBin = int.MaxValue;
        public int supportHiBin = int.MinValue;

        /// <summary>
        /// If no piece has positive weight, this falls back to 0.
        /// </summary>
        public int SupportLoBin
        {
            get
            {
                if (this.supportLoBin == int.MaxValue)
                {
                    return 0;
                }
                return this.supportLoBin;
            }
        }
        /// <summary>
        /// If no piece has positive weight, this falls back to the last slot index.
        /// </summary>
        public int SupportHiBin
        {
            get
            {
                if (this.supportHiBin == int.MinValue)
                {
                    return this.probs.Length - 1;
                }
                return this.supportHiBin;
            }
        }
        /// <summary>
        /// This is the array capacity, not the number of pieces added. Slots that were never filled
        /// read as low 0, high 0, weight 0.
        /// </summary>
        public override int PieceCount
		{
			get
			{
				return this.probs.Length;
			}
		}
		public override int getLow(int i)
		{
			return this.lows[i];
		}
		public override int getHigh(int i)
		{
			return this.highs[i];
		}
		public override double getProb(int i)
		{
			return this.probs[i];
		}
		public ArrayPUD(int cap)
		{
			this.highs = new int[cap];
			this.lows = new int[cap];
			this.probs = new double[cap];
		}
		public static ArrayPUD createDeltaFunction(int val)
		{
			ArrayPUD aPUD = new ArrayPUD(1);
			aPUD.addPiece(val, val, 1);
			return aPUD;
		}
		public static ArrayPUD parseFromXml(System.Xml.XmlElement el)
		{
			ArrayPUD aPUD = null;
			// The [1] predicate keeps only pieces under a pud element that is the first pud child
			// of its own parent.
			System.Xml.XmlNodeList xmlNodeList = el.SelectNodes(".//pud[1]/piece");
			if (xmlNodeList.Count == 0)
			{
				// When there are no pieces, the whole text must be one integer, otherwise
				// Int32.Parse throws, and the result puts all weight on that value.
				int val = System.Int32.Parse(el.InnerText);
				aPUD = ArrayPUD.createDeltaFunction(val);
			}
			else
			{
				aPUD = new ArrayPUD(xmlNodeList.Count);
				foreach (System.Xml.XmlNode xmlNode in xmlNodeList)
				{
					System.Xml.XmlElement xmlElement = (System.Xml.XmlElement)xmlNode;
					aPUD.addPiece(System.Int32.Parse(xmlElement.GetAttribute("low")), System.Int32.Parse(xmlElement.GetAttribute("high")), System.Double.Parse(xmlElement.GetAttribute("prob")));
				}
			}
			return aPUD;
		}
		public override void addPiece(int low, int high, double prob)
		{
			// Writes into the next free slot. Adding more pieces than the constructor's capacity
			// throws IndexOutOfRangeException.
			this.lows[this.setPiece] = low;
			this.highs[this.setPiece] = high;
			this.probs[this.setPiece] = prob;
			this.lb = Math.Min(low, this.lb);
			this.ub = Math.Max(high, this.ub);
            if (prob > 0)
            {
                this.supportLoBin = Math.Min(this.supportLoBin, this.setPiece);
                this.supportHiBin = Math.Max(this.supportHiBin, this.setPiece);
            }
			// Weights stay raw and the divisor carries their sum, so weights 2 and 6 give a
			// divisor of 8, which later reads as 0.25 and 0.75.
			this.divisor += prob;
			this.setPiece++;
		}
		public BinnedPUD binFixedCountBins(int lb, int ub, int binCount)
		{
            BinnedPUD binned = BinnedPUD.createFixedCountBins(lb, ub, binCount);
            approximateInto(binned);
            return binned;
		}
        public override PUD conform(double lowerThreshold, double upperThreshold)
        {
            if (this.divisor == 0)
            {
                return UnknownPUD.Instance;
            }
            // The upper threshold is tested first, so if the thresholds overlap, Absent wins.
            if (this.absentProb / this.divisor >= upperThreshold)
            {
                return AbsentPUD.Instance;
            }
            if (this.absentProb / this.divisor <= lowerThreshold)
            {
                // MemberwiseClone is shallow, so the clone shares the piece arrays with this
                // instance. For example, absent 1 over divisor 10 gives a share of 0.1, and with
                // lower 0.2 the clone ends with divisor 9 and absent 0.
                ArrayPUD pud = (ArrayPUD)this.MemberwiseClone();
                pud.divisor -= pud.absentProb;
                pud.absentProb = 0;
                return pud;
            }
            return UnknownPUD.Instance;
        }
    }
}
