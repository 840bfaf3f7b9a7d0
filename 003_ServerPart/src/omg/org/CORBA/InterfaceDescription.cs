/*
 * Short repository description of an IDL interface: the usual name, id, defined_in and version
 * narrow strings, plus the repository ids of its base interfaces as a string sequence. It carries
 * no operations, attributes or TypeCode; FullInterfaceDescription is the fuller struct that holds
 * those.
 */
namespace omg.org.CORBA {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [IdlStruct]
    [RepositoryID("IDL:omg.org/CORBA/InterfaceDescription:1.0")]
    public struct InterfaceDescription: IIdlEntity {
        
        /// <summary>Field name for omg.org.CORBA.InterfaceDescription</summary>
        [StringValue]
        [WideChar(false)]
        public string name;
        
        /// <summary>Field id for omg.org.CORBA.InterfaceDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string id;
        
        /// <summary>Field defined_in for omg.org.CORBA.InterfaceDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string defined_in;
        
        /// <summary>Field version for omg.org.CORBA.InterfaceDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string version;
        
        /// <summary>Field base_interfaces for omg.org.CORBA.InterfaceDescription</summary>
        [WideChar(false)]
        [IdlSequence(0)]
        [StringValue]
        public string[] base_interfaces;
    
        /// <summary>
        /// Stores the arguments as given. base_interfaces keeps the caller's array reference, and
        /// an empty array stays distinct from null.
        /// </summary>
        public InterfaceDescription(System.String name,System.String id,System.String defined_in,System.String version,System.String[] base_interfaces) {
            this.name = name;
            this.id = id;
            this.defined_in = defined_in;
            this.version = version;
            this.base_interfaces = base_interfaces;
        }
    }
    
}
