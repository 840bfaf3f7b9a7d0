/*
 * Describes one operation parameter. It holds the name as a narrow string, its TypeCode, an
 * IDLType reference to its repository definition, and a ParameterMode that gives its direction
 * (in, out or inout in CORBA).
 */
namespace omg.org.CORBA {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [RepositoryID("IDL:omg.org/CORBA/ParameterDescription:1.0")]
    [IdlStruct]
    public struct ParameterDescription: IIdlEntity {
        
        /// <summary>Field name for omg.org.CORBA.ParameterDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string name;
        
        /// <summary>Field type for omg.org.CORBA.ParameterDescription</summary>
        public omg.org.CORBA.TypeCode type;
        
        /// <summary>Field type_def for omg.org.CORBA.ParameterDescription</summary>
        public omg.org.CORBA.IDLType type_def;
        
        /// <summary>Field mode for omg.org.CORBA.ParameterDescription</summary>
        public omg.org.CORBA.ParameterMode mode;
    
        /// <summary>
        /// Stores the four arguments unchanged. type and type_def are kept as references, and
        /// nothing checks that they describe the same type.
        /// </summary>
        public ParameterDescription(System.String name,omg.org.CORBA.TypeCode type,omg.org.CORBA.IDLType type_def,omg.org.CORBA.ParameterMode mode) {
            this.name = name;
            this.type = type;
            this.type_def = type_def;
            this.mode = mode;
        }
    }
    
}
