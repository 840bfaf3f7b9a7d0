/*
 * Pairs a DefinitionKind with an any-typed value, the shape CORBA's Contained describe operation
 * returns. The kind tells the reader which description struct the value holds.
 */
namespace omg.org.CORBA.Contained_package {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [IdlStruct]
    [RepositoryID("IDL:omg.org/CORBA/Contained/Description:1.0")]
    public struct Description: IIdlEntity {
        
        /// <summary>Field kind for omg.org.CORBA.Contained_package.Description</summary>
        public omg.org.CORBA.DefinitionKind kind;
        
        /// <summary>Field value for omg.org.CORBA.Contained_package.Description</summary>
        [ObjectIdlType(IdlTypeObject.Any)]
        public object value;
    
        /// <summary>
        /// Stores both arguments as given; value may be null or of any type.
        /// </summary>
        public Description(omg.org.CORBA.DefinitionKind kind,object value) {
            this.kind = kind;
            this.value = value;
        }
    }
    
}
