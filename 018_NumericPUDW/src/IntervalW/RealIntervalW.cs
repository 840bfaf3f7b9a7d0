using System.Reflection;
using System.Xml;

namespace IntervalW
{
    public class RealIntervalW
    {
        unsafe private Interval.RealInterval* m_ref;
        unsafe public RealIntervalW(Interval.RealInterval* @ref)
        {
            m_ref = @ref;
        }
        unsafe public Interval.RealInterval* getRef()
        {
            return m_ref;
        }

        unsafe public double getlowerBound()
        {
            return Interval.Module.RealInterval_getlowerBound(m_ref);
        }

        unsafe public double getupperBound()
        {
            return Interval.Module.RealInterval_getupperBound(m_ref);
        }

        unsafe public void fromXml(XmlDocument xd)
        {
            Interval.Module.RealInterval_fromXml(m_ref, xd);
        }

        unsafe public XmlDocument toXml()
        {
            return Interval.Module.RealInterval_toXml(m_ref);
        }

        unsafe public bool isIntervalUnknown()
        {
            return Interval.Module.RealInterval_isIntervalUnknown(m_ref);
        }
    }
}
