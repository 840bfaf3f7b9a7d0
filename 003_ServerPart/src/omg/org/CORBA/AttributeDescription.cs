/*
 * Carries the interface repository's description of one IDL attribute as a plain struct,
 * marshalled by IIOP.NET according to its attributes. The four identity strings go on the wire as
 * narrow IDL strings, not wide ones. The type field holds the attribute's TypeCode, and mode holds
 * its AttributeMode, which in CORBA is either normal or read-only.
 */
namespace omg.org.CORBA {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [RepositoryID("IDL:omg.org/CORBA/AttributeDescription:1.0")]
    [IdlStruct]
    public struct AttributeDescription: IIdlEntity {
        
        /// <summary>Field name for omg.org.CORBA.AttributeDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string name;
        
        /// <summary>Field id for omg.org.CORBA.AttributeDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string id;
        
        /// <summary>Field defined_in for omg.org.CORBA.AttributeDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string defined_in;
        
        /// <summary>Field version for omg.org.CORBA.AttributeDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string version;
        
        /// <summary>Field type for omg.org.CORBA.AttributeDescription</summary>
        public omg.org.CORBA.TypeCode type;
        
        /// <summary>Field mode for omg.org.CORBA.AttributeDescription</summary>
        public omg.org.CORBA.AttributeMode mode;
    
        /// <summary>
        /// Copies each argument into the field of the same name with no checks, so null strings or
        /// a null TypeCode are stored as given. A default-constructed instance leaves every
        /// reference field null.
        /// </summary>
        public AttributeDescription(System.String name,System.String id,System.String defined_in,System.String version,omg.org.CORBA.TypeCode type,omg.org.CORBA.AttributeMode mode) {
            this.name = name;
            this.id = id;
            this.defined_in = defined_in;
            this.version = version;
            this.type = type;
            this.mode = mode;
        }
    }
    
}
