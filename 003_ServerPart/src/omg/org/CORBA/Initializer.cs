/*
 * Wraps a StructMember sequence that describes the parameters of one value type initializer.
 * FullValueDescription keeps an array of these.
 */
namespace omg.org.CORBA {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [IdlStruct]
    [RepositoryID("IDL:omg.org/CORBA/Initializer:1.0")]
    public struct Initializer: IIdlEntity {
        
        /// <summary>Field members for omg.org.CORBA.Initializer</summary>
        [IdlSequence(0)]
        public omg.org.CORBA.StructMember[] members;
    
        /// <summary>
        /// Keeps the caller's array by reference, so later changes to that array show through.
        /// </summary>
        public Initializer(omg.org.CORBA.StructMember[] members) {
            this.members = members;
        }
    }
    
}
