/*
 * Repository description of a named IDL type: its name, id, enclosing container id and version as
 * narrow strings, plus the type's TypeCode. Its fields match ExceptionDescription's one for one,
 * and the two differ only in struct type and repository id.
 */
namespace omg.org.CORBA {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [RepositoryID("IDL:omg.org/CORBA/TypeDescription:1.0")]
    [IdlStruct]
    public struct TypeDescription: IIdlEntity {
        
        /// <summary>Field name for omg.org.CORBA.TypeDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string name;
        
        /// <summary>Field id for omg.org.CORBA.TypeDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string id;
        
        /// <summary>Field defined_in for omg.org.CORBA.TypeDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string defined_in;
        
        /// <summary>Field version for omg.org.CORBA.TypeDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string version;
        
        /// <summary>Field type for omg.org.CORBA.TypeDescription</summary>
        public omg.org.CORBA.TypeCode type;
    
        /// <summary>
        /// Assigns the five arguments in order; nothing is validated or copied.
        /// </summary>
        public TypeDescription(System.String name,System.String id,System.String defined_in,System.String version,omg.org.CORBA.TypeCode type) {
            this.name = name;
            this.id = id;
            this.defined_in = defined_in;
            this.version = version;
            this.type = type;
        }
    }
    
}
