/*
 * Declares the remote contract a CORBA client uses over IIOP to query and edit a vendor list,
 * resource items, per-item lowest costs, a cost function with its weight and priority, and a list
 * of resource functions. The FromIdlName attribute on each member fixes the IDL operation name
 * sent on the wire, so renaming a C# method does not change what peers invoke. Ids, names and
 * costs cross as boxed wide-string values and string arrays as boxed wstring sequences, so null
 * can arrive where a plain string would not allow it. Every operation declares
 * GenericUserException as its user exception, and callers must be ready for it on any call.
 */
namespace SpaceTime.DataModel.VendorOrders {
  
  
  /// <summary>Mapping for IDL type <code>
  /// IDL:SpaceTime/DataModel/VendorOrders/VendorsManager:1.0</code>. </summary>
  [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:SpaceTime/DataModel/VendorOrders/VendorsManager:1.0")]
  [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
  public interface VendorsManager : Ch.Elca.Iiop.Idl.IIdlEntity {
    
    /// <summary>
    /// The return is a boxed wstring sequence, so a caller can receive null as well as an empty
    /// array and should check both before iterating.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetAllVendorIds")]
    [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
    string[] GetAllVendorIds();
    
    /// <summary>
    /// Has the same shape as GetAllVendorIds: ids come back as a boxed wstring sequence that may be
    /// null or empty.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetAllResourceItemIds")]
    [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
    string[] GetAllResourceItemIds();
    
    /// <summary>
    /// CertainPlf carries no boxing attribute, so its wire form follows that type's own mapping;
    /// SetCostFunction takes the same type, which lets a client read the function, change it and
    /// send it back.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetCostFunction")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    SpaceTime.DataModel.VendorOrders.CertainPlf GetCostFunction();
    
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetCostFunction")]
    void SetCostFunction(SpaceTime.DataModel.VendorOrders.CertainPlf func);
    
    /// <summary>
    /// Returns a plain IDL double, which is never null; no setter for the weight is declared here,
    /// unlike the priority.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetCostFunctionWeight")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    double GetCostFunctionWeight();
    
    /// <summary>
    /// IDL long maps to a 32-bit int here, so the priority range is that of Int32.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetCostFunctionPriority")]
    int GetCostFunctionPriority();
    
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetCostFunctionPriority")]
    void SetCostFunctionPriority(int priority);
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("IsVendorListComplete")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    bool IsVendorListComplete();
    
    /// <summary>
    /// Id and label cross as single boxed wide strings, resources and costs as boxed wstring
    /// sequences, and the result is a boxed wide string that may be null. The signature does not
    /// require the two arrays to have equal length.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddVendor")]
    [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string AddVendor([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string id, [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string label, [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")] string[] resources, [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")] string[] costs);
    
    /// <summary>
    /// Lookup is by id; GetVendorByStrippedName does the same by name, and each pairs with a remove
    /// operation that takes the same kind of key.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetVendor")]
    SpaceTime.DataModel.VendorOrders.Vendor GetVendor([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string id);
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetVendorByStrippedName")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    SpaceTime.DataModel.VendorOrders.Vendor GetVendorByStrippedName([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string name);
    
    /// <summary>
    /// Returns nothing, so the only failure signal a caller sees is a GenericUserException.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RemoveVendorById")]
    void RemoveVendorById([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string id);
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RemoveVendorByStrippedName")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void RemoveVendorByStrippedName([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string name);
    
    /// <summary>
    /// Resource items are fetched one id at a time; ResourceItem crosses according to its own type
    /// mapping.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetResourceItem")]
    SpaceTime.DataModel.VendorOrders.ResourceItem GetResourceItem([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string id);
    
    /// <summary>
    /// The cost comes back as a boxed wide string rather than a number, so a caller that needs
    /// arithmetic must parse it, and must allow for null.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetLowestCost")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string GetLowestCost([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string itemId);
    
    /// <summary>
    /// Takes the cost in the same string form that GetLowestCost returns; the bool result is the
    /// only outcome the caller sees besides an exception.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetLowestCost")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    bool SetLowestCost([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string itemId, [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string cost);
    
    /// <summary>
    /// With ResourceFunctionAt this gives index-based access to the resource functions; the count
    /// is read by a separate call, so another client can change the list between the two calls.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ResourceFunctionCount")]
    int ResourceFunctionCount();
    
    /// <summary>
    /// ResourceFunction crosses by its own type mapping; ClearResourceFunctions and
    /// ResourceFunctionCount work on the same list.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddResourceFunction")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void AddResourceFunction(SpaceTime.DataModel.VendorOrders.ResourceFunction fn);
    
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ClearResourceFunctions")]
    void ClearResourceFunctions();
    
    /// <summary>
    /// The index is an IDL long (Int32); the valid range is not fixed by this signature.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ResourceFunctionAt")]
    SpaceTime.DataModel.VendorOrders.ResourceFunction ResourceFunctionAt(int index);
    
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetItemsForService")]
    [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
    string[] GetItemsForService([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string service);
    
    /// <summary>
    /// Both keys are boxed wide strings, vendor id first and item id second, and the cost returns
    /// as a boxed string, like GetLowestCost.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetCost")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string GetCost([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string vendorId, [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string itemId);
  }
}
