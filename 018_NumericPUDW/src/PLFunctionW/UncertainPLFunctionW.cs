/*
 * Models curves whose y values are distributions, and a weighted mix of such curves.
 * yUncertainPLFunctionW maps sorted x values to RealPUDW objects and can write them as XML or give
 * the curve of means at any x. UncertainPLFunctionW keeps functions and probabilities in two
 * parallel lists, and MeanPLF averages the member curves' means into a CertainPLFunctionW.
 */
namespace PLFunctionW {
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Reflection;
    using System.Xml;
    
    // A piecewise-linear function whose y values are distributions (x -> RealPUDW).
    public class yUncertainPLFunctionW {
        
        internal SortedList m_points = new SortedList();
        
        public yUncertainPLFunctionW() {
        }
        public XmlDocument toXml() {
            XmlDocument doc = new XmlDocument();
            XmlElement plf = doc.CreateElement("plf");
            doc.AppendChild(plf);
            foreach (DictionaryEntry point in m_points) {
                plf.AppendChild(doc.CreateElement("v1")).InnerText = ((double)point.Key).ToString(CultureInfo.InvariantCulture);
                // The whole pud element from RealPUDW.toXml is nested inside each v2.
                plf.AppendChild(doc.CreateElement("v2")).InnerXml = ((Numeric_PUDW.RealPUDW)point.Value).toXml().InnerXml;
            }
            return doc;
        }
        public void addPoint(double x, Numeric_PUDW.RealPUDW y) {
            m_points[x] = y;
        }

        // the mean of the y distributions, interpolated linearly, constant beyond the end points
        internal double MeanAt(double x) {
            // Needs at least one point, because GetKey(0) on an empty list throws; MeanPLF avoids
            // this by skipping empty functions.
            int last = m_points.Count - 1;
            if (x <= (double)m_points.GetKey(0))
                return ((Numeric_PUDW.RealPUDW)m_points.GetByIndex(0)).Mean();
            if (x >= (double)m_points.GetKey(last))
                return ((Numeric_PUDW.RealPUDW)m_points.GetByIndex(last)).Mean();
            int i = 0;
            // Stops at the first key not below x, which exists because x is below the last key.
            // E.g. points 0 and 10 with means 2 and 6 give 2 + 4*(2.5/10) = 3 at x = 2.5.
            while ((double)m_points.GetKey(i + 1) < x)
                i++;
            double x1 = (double)m_points.GetKey(i), x2 = (double)m_points.GetKey(i + 1);
            double y1 = ((Numeric_PUDW.RealPUDW)m_points.GetByIndex(i)).Mean(), y2 = ((Numeric_PUDW.RealPUDW)m_points.GetByIndex(i + 1)).Mean();
            return y1 + (y2 - y1) * (x - x1) / (x2 - x1);
        }
    }

    // A distribution over functions: (probability, yUncertainPLFunctionW) pairs.
    public class UncertainPLFunctionW {
        
        private ArrayList m_functions = new ArrayList();
        private ArrayList m_probs = new ArrayList();

        public UncertainPLFunctionW() {
        }
        /// <summary>
        /// Functions and probabilities share an index, so GetProbAt(i) belongs to GetFunctionAt(i).
        /// </summary>
        public void AddPLF(yUncertainPLFunctionW plf, double prob) {
            m_functions.Add(plf);
            m_probs.Add(prob);
        }
        public int Size() {
            return m_functions.Count;
        }
        public double GetProbAt(int index) {
            return (double)m_probs[index];
        }
        public yUncertainPLFunctionW GetFunctionAt(int index) {
            return (yUncertainPLFunctionW)m_functions[index];
        }

        // the probability-weighted mean function, on the union of the functions' x values
        public CertainPLFunctionW MeanPLF() {
            SortedList xs = new SortedList();
            foreach (yUncertainPLFunctionW f in m_functions)
                foreach (double x in f.m_points.Keys)
                    xs[x] = x;
            CertainPLFunctionW mean = new CertainPLFunctionW();
            foreach (double x in xs.Keys) {
                double sum = 0, total = 0;
                // Functions without points are left out of both sums, so the rest are reweighted.
                // Dividing by total means the probabilities need not sum to 1; e.g. weights 0.5
                // and 1.5 with means 4 and 8 give (2 + 12)/2 = 7.
                for (int i = 0; i < Size(); i++) {
                    if (GetFunctionAt(i).m_points.Count == 0)
                        continue;
                    sum += GetProbAt(i) * GetFunctionAt(i).MeanAt(x);
                    total += GetProbAt(i);
                }
                mean.addPoint(x, sum / total);
            }
            return mean;
        }
    }

}
