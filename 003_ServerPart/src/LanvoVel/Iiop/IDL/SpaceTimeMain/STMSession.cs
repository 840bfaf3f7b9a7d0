/*
 * Declares the remote session contract that starts and stops optimization, elicitation, batch
 * learning and the vendor steps, reports a score and time estimates, and accepts an XML string.
 * Most operations return void, so progress and failure show only as results of other calls or as
 * GenericUserException. Three read-write attributes close the contract: a Parameters reference, a
 * boxed string holder and a data adapter, each reached by separate _get_ and _set_ operations.
 */
namespace SpaceTimeMain {
  
  
  /// <summary>Mapping for IDL type <code>
  /// IDL:SpaceTimeMain/STMSession:1.0</code>. </summary>
  [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:SpaceTimeMain/STMSession:1.0")]
  [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
  public interface STMSession : Ch.Elca.Iiop.Idl.IIdlEntity {
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("runVendorOptimizerForOutput")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void runVendorOptimizerForOutput();
    
    /// <summary>
    /// The estimate is an IDL long (Int32); its unit is not stated in this signature.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("getOptimizerTimeEstimate")]
    int getOptimizerTimeEstimate();
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("runElicitation")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void runElicitation();
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("commitWorldstate")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void commitWorldstate();
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("getScore")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    double getScore();
    
    /// <summary>
    /// The single bool argument is the only option the caller can pass; stopOptimizer is a separate
    /// call.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("runOptimizer")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void runOptimizer(bool fixAssigned);
    
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("stopOptimizer")]
    void stopOptimizer();
    
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("getBatchLearningTimeEstimate")]
    int getBatchLearningTimeEstimate();
    
    /// <summary>
    /// Batch learning has its own estimate, start and interrupt calls; interruptBatchLearning
    /// returns void, so its effect can only be checked through other calls.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("startBatchLearning")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void startBatchLearning();
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("interruptBatchLearning")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void interruptBatchLearning();
    
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("runVendorOptimizer")]
    void runVendorOptimizer();
    
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("runVendorElicitor")]
    void runVendorElicitor();
    
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("runVendorExtractor")]
    void runVendorExtractor();
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("signalExit")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void signalExit();
    
    /// <summary>
    /// The XML content is passed as one boxed wide string, so a null argument is possible at the
    /// wire level.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("processVOP")]
    void processVOP([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string xmlString);
    
    /// <summary>
    /// Parameters is a concrete interface, so getting or setting this attribute moves an object
    /// reference; reading values through it then costs one remote call per value.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("param")]
    SpaceTimeMain.Parameters param {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_param")]
      get;
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_param")]
      set;
    }
    
    /// <summary>
    /// The boxed-value attribute appears on the property and on both accessors so that reads and
    /// writes both marshal the value as WStringValue; removing one side changes only that
    /// direction.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("tempHolder")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string tempHolder {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_tempHolder")]
      [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      get;
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_tempHolder")]
      [param: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      set;
    }
    
    /// <summary>
    /// Read and write map to _get_dAdaptr and _set_dAdaptr; the adapter type crosses according to
    /// its own mapping.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("dAdaptr")]
    SpaceTime.DataModel.SpaceTimeDataAdapter dAdaptr {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_dAdaptr")]
      get;
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_dAdaptr")]
      set;
    }
  }
}
