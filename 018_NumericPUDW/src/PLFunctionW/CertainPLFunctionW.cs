/*
 * Stores a piecewise-linear function as points in a SortedList keyed by x. It writes them as XML
 * in ascending x, with a v1 element for each x followed by a v2 element for its y.
 */
namespace PLFunctionW {
    using System.Collections;
    using System.Globalization;
    using System.Reflection;
    using System.Xml;
    
    // A piecewise-linear function given by its points (x, y), sorted by x.
    public class CertainPLFunctionW {
        
        private SortedList m_points = new SortedList();
        
        public CertainPLFunctionW() {
        }
        public XmlDocument toXml() {
            XmlDocument doc = new XmlDocument();
            XmlElement plf = doc.CreateElement("plf");
            doc.AppendChild(plf);
            foreach (DictionaryEntry point in m_points) {
                plf.AppendChild(doc.CreateElement("v1")).InnerText = ((double)point.Key).ToString(CultureInfo.InvariantCulture);
                plf.AppendChild(doc.CreateElement("v2")).InnerText = ((double)point.Value).ToString(CultureInfo.InvariantCulture);
            }
            return doc;
        }
        public void addPoint(double x, double y) {
            // A repeated x replaces the earlier y instead of adding a second point, so each x
            // appears once in the XML.
            m_points[x] = y;
        }
    }
}
