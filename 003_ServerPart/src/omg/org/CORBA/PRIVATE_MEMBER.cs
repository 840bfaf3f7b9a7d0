/*
 * Holds the short constant 0 as ConstVal. Because the class is sealed and its constructor is
 * private, the class can only be read and never instantiated.
 */
namespace omg.org.CORBA {


    using System;
    using Ch.Elca.Iiop.Idl;

    [RepositoryID("IDL:omg.org/CORBA/PRIVATE_MEMBER:1.0")]
    public sealed class PRIVATE_MEMBER: IIdlEntity {
        
        /// <summary>Field ConstVal for omg.org.CORBA.PRIVATE_MEMBER</summary>
        public const System.Int16 ConstVal = 0;
        
        private PRIVATE_MEMBER() {}
    }
    
}
