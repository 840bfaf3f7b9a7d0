/*
 * Describes an IDL module in the interface repository with four narrow strings: its simple name,
 * its repository id, the id of its enclosing container and its version. It has no TypeCode field,
 * unlike ConstantDescription or TypeDescription.
 */
namespace omg.org.CORBA {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [IdlStruct]
    [RepositoryID("IDL:omg.org/CORBA/ModuleDescription:1.0")]
    public struct ModuleDescription: IIdlEntity {
        
        /// <summary>Field name for omg.org.CORBA.ModuleDescription</summary>
        [StringValue]
        [WideChar(false)]
        public string name;
        
        /// <summary>Field id for omg.org.CORBA.ModuleDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string id;
        
        /// <summary>Field defined_in for omg.org.CORBA.ModuleDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string defined_in;
        
        /// <summary>Field version for omg.org.CORBA.ModuleDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string version;
    
        /// <summary>
        /// Copies the four strings into their fields with no checks; null is accepted for any of
        /// them.
        /// </summary>
        public ModuleDescription(System.String name,System.String id,System.String defined_in,System.String version) {
            this.name = name;
            this.id = id;
            this.defined_in = defined_in;
            this.version = version;
        }
    }
    
}
