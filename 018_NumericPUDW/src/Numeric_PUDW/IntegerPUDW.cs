/*
 * Keeps a RealPUDW whose pieces have whole-number bounds, and uses its XML format for both input
 * and output. The constructor parses the XML through RealPUDW and copies each piece with rounded
 * bounds and an unchanged probability. Normalize then joins pieces that rounding made identical
 * and rescales their probabilities.
 */
namespace Numeric_PUDW {
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Xml;
    
    // A distribution over integers, read from the PUD XML; bounds are rounded to integers.
    public class IntegerPUDW {
        
        private RealPUDW m_pud;
        
        public IntegerPUDW(string xml) {
            RealPUDW read = new RealPUDW(xml);
            m_pud = new RealPUDW();
            // Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4; the pieces go
            // straight into m_pieces without a Sort.
            for (int i = 0; i < read.Size(); i++)
                m_pud.m_pieces.Add(RealPUDW.NewPiece(Math.Round(read.GetLowerBound(i)), Math.Round(read.GetUpperBound(i)), read.GetProb(i)));
        }
        public XmlDocument toXml() {
            return m_pud.toXml();
        }
        // merges pieces with the same interval, sorts them, and scales their probabilities to sum 1
        public void Normalize() {
            ArrayList merged = new ArrayList();
            double total = 0;
            for (int i = 0; i < m_pud.Size(); i++) {
                total += m_pud.GetProb(i);
                int j = 0;
                // Bounds must match exactly; e.g. [1,2] 0.1, [1,2] 0.1 and [3,4] 0.2 give a total
                // of 0.4 and end as [1,2] 0.5 and [3,4] 0.5.
                while (j < merged.Count && (((RealPUDW._PUD)merged[j]).ri.getlowerBound() != m_pud.GetLowerBound(i)
                    || ((RealPUDW._PUD)merged[j]).ri.getupperBound() != m_pud.GetUpperBound(i)))
                    j++;
                // A first occurrence is copied by NewPiece, so the += below never changes the
                // pieces held by m_pud.
                if (j == merged.Count)
                    merged.Add(RealPUDW.NewPiece(m_pud.GetLowerBound(i), m_pud.GetUpperBound(i), m_pud.GetProb(i)));
                else
                    ((RealPUDW._PUD)merged[j]).prob += m_pud.GetProb(i);
            }
            foreach (RealPUDW._PUD piece in merged)
                piece.prob /= total;
            m_pud = new RealPUDW(merged, false);
        }
    }
}
