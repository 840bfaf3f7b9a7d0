/*
 * Gathers everything the interface repository reports about one IDL interface into a single
 * struct. It holds the identity strings, an abstract flag, full operation and attribute
 * descriptions, the repository ids of base interfaces, and the interface's TypeCode. The nested
 * arrays reuse the OperationDescription and AttributeDescription structs, so one marshalled
 * instance also carries the parameters and exceptions of every operation. Each array field is
 * marked as an IDL sequence, and base_interfaces is a sequence of narrow strings.
 */
namespace omg.org.CORBA.InterfaceDef_package {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    /// <summary>
    /// Because this is a value type, copying the struct copies only its array references, so copies
    /// share the same operations, attributes and base_interfaces arrays.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [RepositoryID("IDL:omg.org/CORBA/InterfaceDef/FullInterfaceDescription:1.0")]
    [IdlStruct]
    public struct FullInterfaceDescription: IIdlEntity {
        
        /// <summary>Field name for omg.org.CORBA.InterfaceDef_package.FullInterfaceDescription</summary>
        [StringValue]
        [WideChar(false)]
        public string name;
        
        /// <summary>Field id for omg.org.CORBA.InterfaceDef_package.FullInterfaceDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string id;
        
        /// <summary>Field defined_in for omg.org.CORBA.InterfaceDef_package.FullInterfaceDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string defined_in;
        
        /// <summary>Field version for omg.org.CORBA.InterfaceDef_package.FullInterfaceDescription</summary>
        [StringValue]
        [WideChar(false)]
        public string version;
        
        /// <summary>Field is_abstract for omg.org.CORBA.InterfaceDef_package.FullInterfaceDescription</summary>
        public bool is_abstract;
        
        /// <summary>Field operations for omg.org.CORBA.InterfaceDef_package.FullInterfaceDescription</summary>
        [IdlSequence(0)]
        public omg.org.CORBA.OperationDescription[] operations;
        
        /// <summary>Field attributes for omg.org.CORBA.InterfaceDef_package.FullInterfaceDescription</summary>
        [IdlSequence(0)]
        public omg.org.CORBA.AttributeDescription[] attributes;
        
        /// <summary>Field base_interfaces for omg.org.CORBA.InterfaceDef_package.FullInterfaceDescription</summary>
        [StringValue]
        [IdlSequence(0)]
        [WideChar(false)]
        public string[] base_interfaces;
        
        /// <summary>Field type for omg.org.CORBA.InterfaceDef_package.FullInterfaceDescription</summary>
        public omg.org.CORBA.TypeCode type;
    
        /// <summary>
        /// Takes the nine fields in declaration order and stores them without copying or checking.
        /// Arrays passed here stay shared with the caller, and null arrays are kept as null rather
        /// than replaced by empty ones.
        /// </summary>
        public FullInterfaceDescription(System.String name,System.String id,System.String defined_in,System.String version,bool is_abstract,omg.org.CORBA.OperationDescription[] operations,omg.org.CORBA.AttributeDescription[] attributes,System.String[] base_interfaces,omg.org.CORBA.TypeCode type) {
            this.name = name;
            this.id = id;
            this.defined_in = defined_in;
            this.version = version;
            this.is_abstract = is_abstract;
            this.operations = operations;
            this.attributes = attributes;
            this.base_interfaces = base_interfaces;
            this.type = type;
        }
    }
    
}
