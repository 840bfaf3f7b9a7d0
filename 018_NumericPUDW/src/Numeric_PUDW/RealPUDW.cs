/*
 * Models a distribution as a list of intervals, each with a probability spread uniformly over it,
 * kept sorted by lower bound and then upper bound. Instances are read from a plain number or PUD
 * XML, written back to XML, summarised by Mean and resampled by Discretize. The + and * operators
 * pair every piece of one operand with every piece of the other. They then make the results
 * disjoint with Disjoint and merge the cheapest adjacent pairs, judged by MergeCost, until at most
 * MaxPieces remain.
 */
namespace Numeric_PUDW {
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Reflection;
    using System.Xml;
    
    // A piecewise-uniform distribution: pieces (interval, probability), kept sorted by interval.
    public class RealPUDW {
        
        public const int MaxPieces = 20;

        /// <summary>
        /// Holds _PUD objects; it is internal so that IntegerPUDW can fill it directly, which skips
        /// Sort.
        /// </summary>
        internal ArrayList m_pieces = new ArrayList();
        
        public RealPUDW() {
        }
        public RealPUDW(double val) {
            Add(val, val, 1);
        }
        // the PUD XML <pud><piece prob low high/>...</pud> or a plain number; anything else throws
        public RealPUDW(string xml) {
            double val;
            // The number test runs first, so "2.5" yields the single point piece [2.5,2.5] with
            // probability 1 and never reaches the XML parser.
            if (double.TryParse(xml, NumberStyles.Float, CultureInfo.InvariantCulture, out val)) {
                Add(val, val, 1);
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            if (doc.DocumentElement.Name != "pud")
                throw new FormatException("Not a PUD: " + xml);
            foreach (XmlNode piece in doc.DocumentElement.ChildNodes) {
                if (piece.Name == "piece")
                    Add(Parse(piece, "low"), Parse(piece, "high"), Parse(piece, "prob"));
            }
            Sort();
        }
        /// <summary>
        /// The given piece objects are added themselves, not copied, and are sorted in this
        /// instance's own list, so the caller's ArrayList keeps its order.
        /// </summary>
        public RealPUDW(ArrayList pieces, bool isUnknown) {
            foreach (_PUD piece in pieces)
                m_pieces.Add(piece);
            Sort();
        }
        public XmlDocument toXml() {
            XmlDocument doc = new XmlDocument();
            XmlElement pud = doc.CreateElement("pud");
            doc.AppendChild(pud);
            for (int i = 0; i < Size(); i++) {
                XmlElement piece = doc.CreateElement("piece");
                // Probabilities are rounded to six decimals while bounds are written in full; the
                // invariant culture keeps the dot that the string constructor parses back.
                piece.SetAttribute("prob", Math.Round(GetProb(i), 6).ToString(CultureInfo.InvariantCulture));
                piece.SetAttribute("low", GetLowerBound(i).ToString(CultureInfo.InvariantCulture));
                piece.SetAttribute("high", GetUpperBound(i).ToString(CultureInfo.InvariantCulture));
                pud.AppendChild(piece);
            }
            return doc;
        }
        public int Size() {
            return m_pieces.Count;
        }
        public double GetLowerBound(int index) {
            return ((_PUD)m_pieces[index]).ri.getlowerBound();
        }
        public double GetUpperBound(int index) {
            return ((_PUD)m_pieces[index]).ri.getupperBound();
        }
        public double GetProb(int index) {
            return ((_PUD)m_pieces[index]).prob;
        }

        /// <summary>
        /// Weights each piece's midpoint by its probability and divides by the total, so the
        /// probabilities need not sum to 1. For example, [0,2] 0.5 and [2,6] 0.5 give (0.5*1 +
        /// 0.5*4)/1 = 2.5; an empty PUD gives 0/0, which is NaN.
        /// </summary>
        public double Mean() {
            double sum = 0, total = 0;
            for (int i = 0; i < Size(); i++) {
                sum += GetProb(i) * (GetLowerBound(i) + GetUpperBound(i)) / 2;
                total += GetProb(i);
            }
            return sum / total;
        }

        // k pieces of probability 1/k each: piece i runs from the i/k to the (i+1)/k quantile
        public RealPUDW Discretize(int k) {
            RealPUDW result = new RealPUDW();
            // With k of 0 or less the loop never runs and the result is empty; e.g. k = 2 on [0,2]
            // 0.5, [2,4] 0.5 returns those same two pieces.
            for (int i = 0; i < k; i++)
                result.Add(Quantile((double)i / k), Quantile((double)(i + 1) / k), 1.0 / k);
            return result;
        }

        /// <summary>
        /// Walks the pieces in list order, adding up normalised probability until u falls inside
        /// one, then interpolates linearly within it. For pieces [0,2] 0.5, [2,4] 0.5 and u = 0.75,
        /// the first piece is passed, giving fraction (0.75 - 0.5)/0.5 = 0.5 and result 2 + 0.5*2 =
        /// 3.
        /// </summary>
        private double Quantile(double u) {
            double total = 0;
            for (int i = 0; i < Size(); i++)
                total += GetProb(i);
            double cumulated = 0;
            for (int i = 0; i < Size(); i++) {
                double p = GetProb(i) / total;
                // The 1e-12 slack absorbs rounding in cumulated, and the last piece always catches
                // u, so u = 1 maps to the upper bound of the last piece.
                if (u <= cumulated + p + 1e-12 || i == Size() - 1) {
                    double fraction = p == 0 ? 0 : Math.Min(1, Math.Max(0, (u - cumulated) / p));
                    return GetLowerBound(i) + fraction * (GetUpperBound(i) - GetLowerBound(i));
                }
                cumulated += p;
            }
            return 0;
        }

        // the distribution of the sum of two independent variables; the empty PUD acts as zero
        public static RealPUDW operator +(RealPUDW a, RealPUDW b) {
            // The other operand itself is returned, not a copy, and is not reduced to MaxPieces.
            if (a.Size() == 0) return b;
            if (b.Size() == 0) return a;
            return Combine(a, b, false);
        }

        // the distribution of the product of two independent variables
        public static RealPUDW operator *(RealPUDW a, RealPUDW b) {
            return Combine(a, b, true);
        }

        /// <summary>
        /// Builds one raw piece for each pair (i, j) with probability a_i * b_j, so 20 by 20 pieces
        /// give 400 before Disjoint and the cap. Sums add the bounds, e.g. [0,1] + [2,3] = [2,4].
        /// Products take the least and greatest of the four corner products, e.g. [-1,2] * [3,4]
        /// gives -3, -4, 6 and 8, and so [-4,8].
        /// </summary>
        private static RealPUDW Combine(RealPUDW a, RealPUDW b, bool product) {
            ArrayList raw = new ArrayList();
            for (int i = 0; i < a.Size(); i++) {
                for (int j = 0; j < b.Size(); j++) {
                    double lb, ub;
                    if (product) {
                        double[] ends = { a.GetLowerBound(i) * b.GetLowerBound(j), a.GetLowerBound(i) * b.GetUpperBound(j),
                                          a.GetUpperBound(i) * b.GetLowerBound(j), a.GetUpperBound(i) * b.GetUpperBound(j) };
                        lb = Math.Min(Math.Min(ends[0], ends[1]), Math.Min(ends[2], ends[3]));
                        ub = Math.Max(Math.Max(ends[0], ends[1]), Math.Max(ends[2], ends[3]));
                    } else {
                        lb = a.GetLowerBound(i) + b.GetLowerBound(j);
                        ub = a.GetUpperBound(i) + b.GetUpperBound(j);
                    }
                    raw.Add(NewPiece(lb, ub, a.GetProb(i) * b.GetProb(j)));
                }
            }
            return puds_num_in_bound(Disjoint(raw), MaxPieces);
        }

        // splits overlapping pieces into disjoint ones, uniform inside each; equal point values are joined
        private static RealPUDW Disjoint(ArrayList raw) {
            RealPUDW result = new RealPUDW();
            Hashtable points = new Hashtable();
            ArrayList bounds = new ArrayList();
            foreach (_PUD piece in raw) {
                double lb = piece.ri.getlowerBound(), ub = piece.ri.getupperBound();
                if (lb == ub) {
                    points[lb] = (points[lb] == null ? 0 : (double)points[lb]) + piece.prob;
                } else {
                    if (!bounds.Contains(lb)) bounds.Add(lb);
                    if (!bounds.Contains(ub)) bounds.Add(ub);
                }
            }
            foreach (double point in points.Keys)
                result.Add(point, point, (double)points[point]);
            bounds.Sort();
            for (int i = 0; i + 1 < bounds.Count; i++) {
                double lb = (double)bounds[i], ub = (double)bounds[i + 1], prob = 0;
                foreach (_PUD piece in raw) {
                    double plb = piece.ri.getlowerBound(), pub = piece.ri.getupperBound();
                    // Because every endpoint is a cut, each gap lies wholly inside or wholly
                    // outside a piece, so this containment test finds every contribution.
                    if (plb < pub && plb <= lb && ub <= pub)
                        prob += piece.prob * (ub - lb) / (pub - plb);
                }
                if (prob > 0)
                    result.Add(lb, ub, prob);
            }
            result.Sort();
            return result;
        }

        // reduces to at most n pieces, merging each time the adjacent pair whose merge costs least
        public static RealPUDW puds_num_in_bound(RealPUDW pud, int n) {
            // Works on a new list holding the same piece objects; merges replace entries with new
            // pieces, so the input PUD is left unchanged.
            RealPUDW result = new RealPUDW(pud.m_pieces, false);
            // An n of 0 or less is treated as 1.
            while (result.Size() > Math.Max(n, 1)) {
                int best = 0;
                double bestCost = double.MaxValue;
                for (int i = 0; i + 1 < result.Size(); i++) {
                    double cost = MergeCost(result.GetLowerBound(i), result.GetUpperBound(i), result.GetProb(i),
                        result.GetLowerBound(i + 1), result.GetUpperBound(i + 1), result.GetProb(i + 1));
                    if (cost < bestCost) {
                        bestCost = cost;
                        best = i;
                    }
                }
                result.m_pieces[best] = NewPiece(Math.Min(result.GetLowerBound(best), result.GetLowerBound(best + 1)),
                    Math.Max(result.GetUpperBound(best), result.GetUpperBound(best + 1)),
                    result.GetProb(best) + result.GetProb(best + 1));
                result.m_pieces.RemoveAt(best + 1);
            }
            return result;
        }

        // the L1 error of replacing the pieces [x1,y1] and [x2,y2] by one uniform piece (Module.cs MergeCost)
        private static double MergeCost(double x1, double y1, double p1, double x2, double y2, double p2) {
            if (y2 == x1)
                return 0;
            if (y1 == x2)
                return Math.Abs(p1 - (p1 + p2) * (y1 - x1) / (y2 - x1)) + Math.Abs(p2 - (p1 + p2) * (y2 - x2) / (y2 - x1));
            if (y1 < x2)
                return Math.Abs(p1 - (p1 + p2) * (y1 - x1) / (y2 - x1)) + Math.Abs(p2 - (p1 + p2) * (y2 - x2) / (y2 - x1)) + (p1 + p2) * (x2 - y1) / (y2 - x1);
            // Any other layout, such as overlapping pieces, yields -1, which is below every cost
            // the other branches give, so such a pair is merged first.
            return -1d;
        }

        private void Add(double lb, double ub, double prob) {
            m_pieces.Add(NewPiece(lb, ub, prob));
        }

        internal static _PUD NewPiece(double lb, double ub, double prob) {
            _PUD piece = new _PUD();
            piece.ri = new IntervalW.RealIntervalW(lb, ub, false);
            piece.prob = prob;
            return piece;
        }

        private static double Parse(XmlNode piece, string attribute) {
            return double.Parse(piece.Attributes[attribute].Value, CultureInfo.InvariantCulture);
        }

        private void Sort() {
            m_pieces.Sort(new PieceOrder());
        }

        private class PieceOrder : IComparer {
            public int Compare(object x, object y) {
                _PUD a = (_PUD)x, b = (_PUD)y;
                int byLow = a.ri.getlowerBound().CompareTo(b.ri.getlowerBound());
                return byLow != 0 ? byLow : a.ri.getupperBound().CompareTo(b.ri.getupperBound());
            }
        }

        public class _PUD {
            public IntervalW.RealIntervalW ri;
            public double prob;
        }
    }
}
