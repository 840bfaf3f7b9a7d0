/*
 * Bundles the complete repository description of an IDL value type. It holds identity strings, the
 * abstract and custom flags, a flags byte, full operation and attribute descriptions, state
 * members, initializers, the repository ids of supported interfaces and abstract bases, the
 * concrete base value id with its safe-base flag, and the value's TypeCode. It nests
 * OperationDescription, AttributeDescription, ValueMember and Initializer arrays, so one instance
 * carries a deep tree of descriptions. Its field order differs from FullInterfaceDescription:
 * is_abstract, is_custom and flags come before defined_in and version, and the constructor follows
 * this same order.
 */
namespace omg.org.CORBA.ValueDef_package {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    /// <summary>
    /// Copying this struct copies only the references to its six arrays, so all copies share them.
    /// A default instance has false flags, a zero flags byte, and null strings and arrays.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [RepositoryID("IDL:omg.org/CORBA/ValueDef/FullValueDescription:1.0")]
    [IdlStruct]
    public struct FullValueDescription: IIdlEntity {
        
        /// <summary>Field name for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        [StringValue]
        [WideChar(false)]
        public string name;
        
        /// <summary>Field id for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        [StringValue]
        [WideChar(false)]
        public string id;
        
        /// <summary>Field is_abstract for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        public bool is_abstract;
        
        /// <summary>Field is_custom for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        public bool is_custom;
        
        /// <summary>Field flags for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        public byte flags;
        
        /// <summary>Field defined_in for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string defined_in;
        
        /// <summary>Field version for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string version;
        
        /// <summary>Field operations for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        [IdlSequence(0)]
        public omg.org.CORBA.OperationDescription[] operations;
        
        /// <summary>Field attributes for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        [IdlSequence(0)]
        public omg.org.CORBA.AttributeDescription[] attributes;
        
        /// <summary>Field members for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        [IdlSequence(0)]
        public omg.org.CORBA.ValueMember[] members;
        
        /// <summary>Field initializers for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        [IdlSequence(0)]
        public omg.org.CORBA.Initializer[] initializers;
        
        /// <summary>Field supported_interfaces for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        [StringValue]
        [IdlSequence(0)]
        [WideChar(false)]
        public string[] supported_interfaces;
        
        /// <summary>Field abstract_base_values for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        [WideChar(false)]
        [IdlSequence(0)]
        [StringValue]
        public string[] abstract_base_values;
        
        /// <summary>Field has_safe_base for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        public bool has_safe_base;
        
        /// <summary>Field base_value for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        [StringValue]
        [WideChar(false)]
        public string base_value;
        
        /// <summary>Field type for omg.org.CORBA.ValueDef_package.FullValueDescription</summary>
        public omg.org.CORBA.TypeCode type;
    
        /// <summary>
        /// Takes all sixteen fields in declaration order and assigns them unchanged. Several
        /// neighbouring arguments share a type, such as is_abstract and is_custom or defined_in and
        /// version. Swapping them still compiles, so callers must match the order exactly.
        /// </summary>
        public FullValueDescription(System.String name,System.String id,bool is_abstract,bool is_custom,byte flags,System.String defined_in,System.String version,omg.org.CORBA.OperationDescription[] operations,omg.org.CORBA.AttributeDescription[] attributes,omg.org.CORBA.ValueMember[] members,omg.org.CORBA.Initializer[] initializers,System.String[] supported_interfaces,System.String[] abstract_base_values,bool has_safe_base,System.String base_value,omg.org.CORBA.TypeCode type) {
            this.name = name;
            this.id = id;
            this.is_abstract = is_abstract;
            this.is_custom = is_custom;
            this.flags = flags;
            this.defined_in = defined_in;
            this.version = version;
            this.operations = operations;
            this.attributes = attributes;
            this.members = members;
            this.initializers = initializers;
            this.supported_interfaces = supported_interfaces;
            this.abstract_base_values = abstract_base_values;
            // has_safe_base and base_value are set independently; nothing here ties the flag to
            // whether base_value is null or empty.
            this.has_safe_base = has_safe_base;
            this.base_value = base_value;
            // The TypeCode is stored last and is not checked against the name or id.
            this.type = type;
        }
    }
    
}
