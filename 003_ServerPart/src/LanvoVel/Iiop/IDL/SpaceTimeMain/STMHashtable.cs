/*
 * Declares a key-value table contract marked as a local interface, so its objects are not meant to
 * be passed as remote references. Keys and values are typed as CORBA any, so any value the ORB can
 * encode as an any fits. Lookups come in two steps: ContainsKey to test a key, then GetObj to
 * fetch its value.
 */
namespace SpaceTimeMain {
  
  
  /// <summary>Mapping for IDL type <code>
  /// IDL:SpaceTimeMain/STMHashtable:1.0</code>. </summary>
  [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:SpaceTimeMain/STMHashtable:1.0")]
  [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.LocalInterface)]
  public interface STMHashtable : Ch.Elca.Iiop.Idl.IIdlEntity {
    
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ContainsKey")]
    bool ContainsKey([Ch.Elca.Iiop.Idl.ObjectIdlTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeObject.Any)] object key);
    
    /// <summary>
    /// Both the key and the returned value are marshalled as any; call ContainsKey first, because
    /// the result for a missing key is not fixed here.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetObj")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [return: Ch.Elca.Iiop.Idl.ObjectIdlTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeObject.Any)]
    object GetObj([Ch.Elca.Iiop.Idl.ObjectIdlTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeObject.Any)] object key);
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Count")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    int Count();
    
    /// <summary>
    /// Both arguments are anys; what happens when a key is added twice is not fixed by this
    /// signature.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Add")]
    void Add([Ch.Elca.Iiop.Idl.ObjectIdlTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeObject.Any)] object key, [Ch.Elca.Iiop.Idl.ObjectIdlTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeObject.Any)] object val);
  }
}
