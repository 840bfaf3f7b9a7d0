namespace Numeric_PUDW {
    using System.Reflection;
    using System.Xml;
    
    public unsafe class IntegerPUDW {
        
        private Numeric_PUD.IntegerPUD* m_ref;
        
        private IntegerPUDW(Numeric_PUD.IntegerPUD* rp) {
            this.m_ref = rp;
        }
        public XmlDocument toXml() {
            return Numeric_PUD.Module.IntegerPUD_toXml(this.m_ref);
        }
        public void Normalize() {
            Numeric_PUD.Module.IntegerPUD_Normalize(this.m_ref);
        }
    }
}
