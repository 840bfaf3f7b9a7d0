/*
 * Exposes the short constant 1 as ConstVal, the counterpart of PRIVATE_MEMBER's 0. Its private
 * constructor blocks any instances.
 */
namespace omg.org.CORBA {


    using System;
    using Ch.Elca.Iiop.Idl;

    [RepositoryID("IDL:omg.org/CORBA/PUBLIC_MEMBER:1.0")]
    public sealed class PUBLIC_MEMBER: IIdlEntity {
        
        /// <summary>Field ConstVal for omg.org.CORBA.PUBLIC_MEMBER</summary>
        public const System.Int16 ConstVal = 1;
        
        private PUBLIC_MEMBER() {}
    }
    
}
