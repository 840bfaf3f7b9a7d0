/*
 * Describes one IDL operation for the interface repository. It holds the identity strings, the
 * TypeCode of the result, its OperationMode (normal or oneway in CORBA), the context names it
 * uses, and full descriptions of its parameters and raised exceptions. The parameters and
 * exceptions fields nest ParameterDescription and ExceptionDescription structs, so marshalling one
 * operation marshals those too. Both FullInterfaceDescription and FullValueDescription hold arrays
 * of this struct.
 */
namespace omg.org.CORBA {


    using System;
    using System.Runtime.InteropServices;
    using Ch.Elca.Iiop.Idl;

    [Serializable]
    [StructLayout(LayoutKind.Auto)]
    [RepositoryID("IDL:omg.org/CORBA/OperationDescription:1.0")]
    [IdlStruct]
    public struct OperationDescription: IIdlEntity {
        
        /// <summary>Field name for omg.org.CORBA.OperationDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string name;
        
        /// <summary>Field id for omg.org.CORBA.OperationDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string id;
        
        /// <summary>Field defined_in for omg.org.CORBA.OperationDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string defined_in;
        
        /// <summary>Field version for omg.org.CORBA.OperationDescription</summary>
        [WideChar(false)]
        [StringValue]
        public string version;
        
        /// <summary>Field result for omg.org.CORBA.OperationDescription</summary>
        public omg.org.CORBA.TypeCode result;
        
        /// <summary>Field mode for omg.org.CORBA.OperationDescription</summary>
        public omg.org.CORBA.OperationMode mode;
        
        /// <summary>Field contexts for omg.org.CORBA.OperationDescription</summary>
        [IdlSequence(0)]
        [WideChar(false)]
        [StringValue]
        public string[] contexts;
        
        /// <summary>Field parameters for omg.org.CORBA.OperationDescription</summary>
        [IdlSequence(0)]
        public omg.org.CORBA.ParameterDescription[] parameters;
        
        /// <summary>Field exceptions for omg.org.CORBA.OperationDescription</summary>
        [IdlSequence(0)]
        public omg.org.CORBA.ExceptionDescription[] exceptions;
    
        /// <summary>
        /// Stores all nine arguments in declaration order without copying the arrays. Array order
        /// is kept as given, so the parameters, contexts and exceptions are sent in the order the
        /// caller supplies them. Null arrays are stored unchanged.
        /// </summary>
        public OperationDescription(System.String name,System.String id,System.String defined_in,System.String version,omg.org.CORBA.TypeCode result,omg.org.CORBA.OperationMode mode,System.String[] contexts,omg.org.CORBA.ParameterDescription[] parameters,omg.org.CORBA.ExceptionDescription[] exceptions) {
            this.name = name;
            this.id = id;
            this.defined_in = defined_in;
            this.version = version;
            this.result = result;
            this.mode = mode;
            this.contexts = contexts;
            this.parameters = parameters;
            this.exceptions = exceptions;
        }
    }
    
}
