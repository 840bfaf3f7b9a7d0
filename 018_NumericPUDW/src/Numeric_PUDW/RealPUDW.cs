namespace Numeric_PUDW {
    using System.Reflection;
    using System.Xml;
    
    public unsafe class RealPUDW {
        
        internal Numeric_PUD.RealPUD* m_ref;
        
        private RealPUDW(Numeric_PUD.RealPUD* rp) {
            this.m_ref = rp;
        }
        public XmlDocument toXml() {
            return Numeric_PUD.Module.RealPUD_toXml(this.m_ref);
        }
        public int Size() {
            return (int)Numeric_PUD.Module.RealPUD_Size(
                        ((std.RealPudVector*)(this.m_ref))
                    );
        }
        public double GetLowerBound(int index) {
            return Interval.Module.RealInterval_getlowerBound((Interval.RealInterval*)Numeric_PUD.Module.RealPUD_GetRealInterval(
                        ((std.RealPudVector*)(this.m_ref)), 
                        (uint)index
                    ));
        }
        public double GetUpperBound(int index) {
            return Interval.Module.RealInterval_getupperBound((Interval.RealInterval*)Numeric_PUD.Module.RealPUD_GetRealInterval(
                        ((std.RealPudVector*)(this.m_ref)), 
                        (uint)index
                    ));
        }
        public double GetProb(int index) {
            return (*((double*)((byte*)(Numeric_PUD.Module.RealPUD_GetRealInterval(
                        ((std.RealPudVector*)(this.m_ref)), 
                        (uint)index
                    )) 
                            + 24)));
        }

        public bool isValidPUD() {
            return Numeric_PUD.Module.RealPUD_isValidPUD(this.m_ref);
        }

        public class PudData {
            public IntervalW.RealIntervalW Interval;
            public double prob;
        }

        public unsafe class semi_PUDW {
            
            public std.RealPudVector* m_ref;

            public semi_PUDW(std.RealPudVector* @ref) {
                this.m_ref = @ref;
            }
        }    
    }
}
