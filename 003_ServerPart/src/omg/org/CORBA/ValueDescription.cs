/*
 * Short repository description of an IDL value type. It holds identity strings, abstract and
 * custom flags, a flags byte, the repository ids of supported interfaces and abstract base values,
 * and the concrete base value id with a safe-base flag. Compared with FullValueDescription, it
 * leaves out operations, attributes, members, initializers and the TypeCode, and keeps only names,
 * ids and flags.
 */
namespace omg.org.CORBA {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    /// <summary>
    /// As a struct, a default instance has false flags, a zero flags byte, and null for every
    /// string and array.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [RepositoryID("IDL:omg.org/CORBA/ValueDescription:1.0")]
    [IdlStruct]
    public struct ValueDescription: IIdlEntity {
        
        /// <summary>Field name for omg.org.CORBA.ValueDescription</summary>
        [StringValue]
        [WideChar(false)]
        public string name;
        
        /// <summary>Field id for omg.org.CORBA.ValueDescription</summary>
        [StringValue]
        [WideChar(false)]
        public string id;
        
        /// <summary>Field is_abstract for omg.org.CORBA.ValueDescription</summary>
        public bool is_abstract;
        
        /// <summary>Field is_custom for omg.org.CORBA.ValueDescription</summary>
        public bool is_custom;
        
        /// <summary>Field flags for omg.org.CORBA.ValueDescription</summary>
        public byte flags;
        
        /// <summary>Field defined_in for omg.org.CORBA.ValueDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string defined_in;
        
        /// <summary>Field version for omg.org.CORBA.ValueDescription</summary>
        [StringValue]
        [WideChar(false)]
        public string version;
        
        /// <summary>Field supported_interfaces for omg.org.CORBA.ValueDescription</summary>
        [StringValue]
        [IdlSequence(0)]
        [WideChar(false)]
        public string[] supported_interfaces;
        
        /// <summary>Field abstract_base_values for omg.org.CORBA.ValueDescription</summary>
        [WideChar(false)]
        [IdlSequence(0)]
        [StringValue]
        public string[] abstract_base_values;
        
        /// <summary>Field has_safe_base for omg.org.CORBA.ValueDescription</summary>
        public bool has_safe_base;
        
        /// <summary>Field base_value for omg.org.CORBA.ValueDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string base_value;
    
        /// <summary>
        /// Stores the eleven arguments in declaration order. The two string arrays keep the
        /// caller's references, and null strings or arrays are accepted as they are.
        /// </summary>
        public ValueDescription(System.String name,System.String id,bool is_abstract,bool is_custom,byte flags,System.String defined_in,System.String version,System.String[] supported_interfaces,System.String[] abstract_base_values,bool has_safe_base,System.String base_value) {
            this.name = name;
            this.id = id;
            this.is_abstract = is_abstract;
            this.is_custom = is_custom;
            this.flags = flags;
            this.defined_in = defined_in;
            this.version = version;
            this.supported_interfaces = supported_interfaces;
            this.abstract_base_values = abstract_base_values;
            // has_safe_base is stored apart from base_value; the two are not checked against each
            // other.
            this.has_safe_base = has_safe_base;
            this.base_value = base_value;
        }
    }
    
}
