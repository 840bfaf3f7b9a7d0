/*
 * Describes one object inside a repository container: a reference to the Contained object, its
 * DefinitionKind, and a description value sent as a CORBA any. Unlike the Contained variant, it
 * also carries the object reference itself.
 */
namespace omg.org.CORBA.Container_package {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [RepositoryID("IDL:omg.org/CORBA/Container/Description:1.0")]
    [IdlStruct]
    public struct Description: IIdlEntity {
        
        /// <summary>Field contained_object for omg.org.CORBA.Container_package.Description</summary>
        public omg.org.CORBA.Contained contained_object;
        
        /// <summary>Field kind for omg.org.CORBA.Container_package.Description</summary>
        public omg.org.CORBA.DefinitionKind kind;
        
        /// <summary>Field value for omg.org.CORBA.Container_package.Description</summary>
        [ObjectIdlType(IdlTypeObject.Any)]
        public object value;
    
        /// <summary>
        /// Keeps the object reference itself, not a copy, so the struct points at the same
        /// repository object.
        /// </summary>
        public Description(omg.org.CORBA.Contained contained_object,omg.org.CORBA.DefinitionKind kind,object value) {
            this.contained_object = contained_object;
            this.kind = kind;
            this.value = value;
        }
    }
    
}
