namespace PLFunctionW {
    using System.Reflection;
    using System.Xml;
    
    public unsafe class CertainPLFunctionW {
        
        private PLFunction.CertainPLFunction* m_ref;
        
        internal CertainPLFunctionW(PLFunction.CertainPLFunction* @ref) {
            this.m_ref = @ref;
        }
        public XmlDocument toXml() {
            return PLFunction.Module.CertainPLF_toXml(this.m_ref);
        }
        public void addPoint(double x, double y) {
            PLFunction.Module.CertainPLF_addPoint(this.m_ref, x, y);
        }
    }
}
