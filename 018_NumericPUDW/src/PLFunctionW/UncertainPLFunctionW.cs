namespace PLFunctionW {
    using System.Reflection;
    using System.Xml;
    
    public unsafe class yUncertainPLFunctionW {
        
        internal PLFunction.yUncertainPLFunction* m_ref;
        
        internal yUncertainPLFunctionW(PLFunction.yUncertainPLFunction* @ref) {
            this.m_ref = @ref;
        }
        public XmlDocument toXml() {
            return PLFunction.Module.yUncertainPLF_toXml(this.m_ref);
        }
    }

    public unsafe class UncertainPLFunctionW {
        
        private PLFunction.UncertainPLFunction* m_ref;

        private UncertainPLFunctionW(PLFunction.UncertainPLFunction* @ref) {
            this.m_ref = @ref;
        }
        public void AddPLF(yUncertainPLFunctionW plf, double prob) {
            PLFunction.Module.UncertainPLF_add(this.m_ref, plf.m_ref, prob);
        }
        public int Size() {
            return PLFunction.Module.UncertainPLF_size(this.m_ref);
        }
        public double GetProbAt(int index) {
            return PLFunction.Module.UncertainPLF_getProbAt(this.m_ref, index);
        }
    }

}
