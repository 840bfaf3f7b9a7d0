/*
 * Holds one real interval as a lower and an upper bound plus an unknown flag. All three are set
 * once by the constructor, stored exactly as given, and only read back afterwards.
 */
using System.Reflection;
using System.Xml;

namespace IntervalW
{
    public class RealIntervalW
    {
        private double m_lowerBound;
        private double m_upperBound;
        private bool m_isUnknown;

        public RealIntervalW(double lb, double ub, bool isUnknown)
        {
            m_lowerBound = lb;
            m_upperBound = ub;
            m_isUnknown = isUnknown;
        }

        public double getlowerBound()
        {
            return m_lowerBound;
        }

        public double getupperBound()
        {
            return m_upperBound;
        }

        public bool isIntervalUnknown()
        {
            return m_isUnknown;
        }
    }
}
