/*
 * Represents a range of doubles as lower and upper bounds plus a flag for an unknown value, set
 * only by the constructors.
 */
using System.Xml;

namespace ElicitationEngine
{
    public class RealInterval
    {
        private double lowerBound;
        private double upperBound;
        /// <summary>
        /// The false initializer never survives, since every constructor assigns isUnknown again.
        /// </summary>
        private bool isUnknown = false;
        public RealInterval()
        {
                // The default stands for an unknown value, with both bounds left at 0.0.
                this.lowerBound = 0.0;
                this.upperBound = 0.0;
                this.isUnknown = true;
        }
        public RealInterval(double lb, double ub, bool isU)
        {
            // Values are stored as passed and the bounds are not ordered, so lb 3.5 and ub 1.0
            // stay reversed.
            this.lowerBound = lb;
            this.upperBound = ub;
            this.isUnknown = isU;
        }
        public RealInterval(double num)
        {

            // One known number gives equal bounds, so 2.5 yields [2.5, 2.5] marked as known.
            this.lowerBound = num;
            this.upperBound = num;
            this.isUnknown = false;
        }

        #region XML Conversions
        public void fromXML(XmlDocument xd)
        {
        }
        public XmlDocument toXml()
        {
            return null;
        }
        #endregion // End of XML Conversions

        #region Arithmetic

        public static RealInterval operator -(RealInterval ii)
        {
            return null;
        }
        public static RealInterval operator +(RealInterval ii1, RealInterval ii2)
        {
            return null;
        }
        public static RealInterval operator *(RealInterval ii1, RealInterval ii2)
        {
            return null;
        }
        public static RealInterval operator -(RealInterval ii1, RealInterval ii2)
        {
            return null;
        }
        public static RealInterval operator +(RealInterval ii1, int i2)
        {
            return null;
        }
        public static RealInterval operator *(RealInterval ii1, int i2)
        {
            return null;
        }
        #endregion // End of arithmetic
    }
}
