/*
 * Represents an integer range as a lower bound, an upper bound and a flag for an unknown value,
 * with the three fields set only by the constructors.
 */
using System.Xml;

namespace ElicitationEngine
{
    public class IntegerInterval
    {
        private int lowerBound;
        private int upperBound;
        /// <summary>
        /// True when the parameterless constructor is used or a caller passes true; in the
        /// parameterless case both bounds are zero.
        /// </summary>
        private bool isUnknown;
        public IntegerInterval()
        {
                this.lowerBound = 0;
                this.upperBound = 0;
                this.isUnknown = true;
        }
        public IntegerInterval(int lb, int ub, bool isU)
        {
            // Values are stored as passed without comparing lb to ub, so (5, 2, false) keeps
            // lowerBound 5 and upperBound 2.
            this.lowerBound = lb;
            this.upperBound = ub;
            this.isUnknown = isU;
        }
        public IntegerInterval(int num)
        {

            // A single known number becomes a zero-width interval: 7 gives bounds 7 and 7 with
            // isUnknown false.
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

        public static IntegerInterval operator -(IntegerInterval ii)
        {
            return null;
        }
        public static IntegerInterval operator +(IntegerInterval ii1, IntegerInterval ii2)
        {
            return null;
        }
        public static IntegerInterval operator *(IntegerInterval ii1, IntegerInterval ii2)
        {
            return null;
        }
        public static IntegerInterval operator -(IntegerInterval ii1, IntegerInterval ii2)
        {
            return null;
        }
        public static IntegerInterval operator +(IntegerInterval ii1, int i2)
        {
            return null;
        }
        public static IntegerInterval operator *(IntegerInterval ii1, int i2)
        {
            return null;
        }
        #endregion // End of arithmetic
    }
}
