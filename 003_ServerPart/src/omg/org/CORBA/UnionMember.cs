/*
 * Describes one branch of an IDL union: its member name, the case label sent as a CORBA any, its
 * TypeCode, and an IDLType reference to its definition. The label is typed object so it can hold
 * whatever discriminator type the union uses.
 */
namespace omg.org.CORBA {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [RepositoryID("IDL:omg.org/CORBA/UnionMember:1.0")]
    [IdlStruct]
    public struct UnionMember: IIdlEntity {
        
        /// <summary>Field name for omg.org.CORBA.UnionMember</summary>
        [StringValue]
        [WideChar(false)]
        public string name;
        
        /// <summary>Field label for omg.org.CORBA.UnionMember</summary>
        [ObjectIdlType(IdlTypeObject.Any)]
        public object label;
        
        /// <summary>Field type for omg.org.CORBA.UnionMember</summary>
        public omg.org.CORBA.TypeCode type;
        
        /// <summary>Field type_def for omg.org.CORBA.UnionMember</summary>
        public omg.org.CORBA.IDLType type_def;
    
        /// <summary>
        /// Stores label as given; nothing checks that it matches the union's discriminator type.
        /// </summary>
        public UnionMember(System.String name,object label,omg.org.CORBA.TypeCode type,omg.org.CORBA.IDLType type_def) {
            this.name = name;
            this.label = label;
            this.type = type;
            this.type_def = type_def;
        }
    }
    
}
