/*
 * Declares the CORBA interfaces that the IIOP.NET library uses to reach the vendor-order data
 * model. That model has multiorders made of units, order changes that pair an old and a new order,
 * and vendors with item costs. It also has a manager that holds pre-orders, orders, confirmed
 * orders, multiorders, and lists of placements, cancellations and modifications. Each interface
 * carries a repository id and each member an IDL name, so remote calls are matched by those
 * strings and not by the C# names. Strings travel as boxed wide-string values and id lists as
 * boxed 64-bit sequences. The manager's Create operations return references typed as these
 * interfaces, with attributes that mirror their parameters.
 */
using Ch.Elca.Iiop.Idl;

namespace SpaceTime{
namespace DataModel{
namespace VendorOrders{


  /// <summary>
  /// The remote side matches on the repository id string. Renaming the C# interface keeps calls
  /// working, but editing this string, or the module path inside it, breaks the type match.
  /// </summary>
  [InterfaceType(IdlTypeInterface.ConcreteInterface), RepositoryID("IDL:SpaceTime/DataModel/VendorOrders/Multiorder:1.0")]
  public interface Multiorder: IIdlEntity {
    /// <summary>
    /// Every operation tagged with ThrowsIdlException declares the general user exception, so an
    /// error raised remotely can reach the caller as GenericUserException. The attribute accessors
    /// below carry no such declaration.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("Size")]
    int Size();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("GetUnitAt")]
    MultiorderUnit GetUnitAt(int index);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("AddUnit")]
    void AddUnit(MultiorderUnit unit);

    /// <summary>
    /// Passes a unit's service, item and count as separate arguments, in the same order as
    /// MultiorderUnit's attributes, instead of a MultiorderUnit reference.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("AddUnit2")]
    void AddUnit2([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String serviceId, [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String itemId, int itemCount);

    /// <summary>
    /// BoxedValue sends the string as a CORBA WStringValue, a boxed value that can carry null. The
    /// _get_ and _set_ names follow the IDL convention for attribute accessors and must match the
    /// remote definition exactly.
    /// </summary>
    [FromIdlName("EventId")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String EventId {
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_get_EventId")]
      get;
      [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_set_EventId")]
      set;
    }

    [FromIdlName("VendorId")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String VendorId {
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_get_VendorId")]
      get;
      [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_set_VendorId")]
      set;
    }

    /// <summary>
    /// Cost and Duration are IDL long, which maps to 32-bit int. StartTime and Id are IDL long
    /// long, which maps to C# long.
    /// </summary>
    [FromIdlName("Cost")]
    int Cost {
      [FromIdlName("_get_Cost")]
      get;
      [FromIdlName("_set_Cost")]
      set;
    }

    [FromIdlName("RoomId")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String RoomId {
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_get_RoomId")]
      get;
      [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_set_RoomId")]
      set;
    }

    [FromIdlName("StartTime")]
    long StartTime {
      [FromIdlName("_get_StartTime")]
      get;
      [FromIdlName("_set_StartTime")]
      set;
    }

    [FromIdlName("Duration")]
    int Duration {
      [FromIdlName("_get_Duration")]
      get;
      [FromIdlName("_set_Duration")]
      set;
    }

    [FromIdlName("ExternalId")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String ExternalId {
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_get_ExternalId")]
      get;
      [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_set_ExternalId")]
      set;
    }

    [FromIdlName("URL")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String URL {
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_get_URL")]
      get;
      [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_set_URL")]
      set;
    }

    /// <summary>
    /// Id has only a getter. Changing it goes through the SetId operation below, which unlike the
    /// attribute setters can raise GenericUserException.
    /// </summary>
    [FromIdlName("Id")]
    long Id {
      [FromIdlName("_get_Id")]
      get;
    }

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("SetId")]
    void SetId(long id);
  }

  /// <summary>
  /// Has three read-write attributes and no operations. Every read or write is a separate get or
  /// set call on the remote object, so reading a whole unit takes three calls.
  /// </summary>
  [InterfaceType(IdlTypeInterface.ConcreteInterface), RepositoryID("IDL:SpaceTime/DataModel/VendorOrders/MultiorderUnit:1.0")]
  public interface MultiorderUnit: IIdlEntity {
    [FromIdlName("Service")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String Service {
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_get_Service")]
      get;
      [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_set_Service")]
      set;
    }

    [FromIdlName("ItemId")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String ItemId {
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_get_ItemId")]
      get;
      [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_set_ItemId")]
      set;
    }

    [FromIdlName("ItemCount")]
    int ItemCount {
      [FromIdlName("_get_ItemCount")]
      get;
      [FromIdlName("_set_ItemCount")]
      set;
    }
  }

  /// <summary>
  /// Pairs two orders with a double utility. CreateOrderChange on the manager takes these three
  /// values in the same order.
  /// </summary>
  [InterfaceType(IdlTypeInterface.ConcreteInterface), RepositoryID("IDL:SpaceTime/DataModel/VendorOrders/OrderChange:1.0")]
  public interface OrderChange: IIdlEntity {
    [FromIdlName("Utility")]
    double Utility {
      [FromIdlName("_get_Utility")]
      get;
      [FromIdlName("_set_Utility")]
      set;
    }

    /// <summary>
    /// The OldOrder and NewOrder attributes are typed OrderBase. GetOldOrder and GetNewOrder return
    /// Order instead, and unlike the attributes they can raise GenericUserException.
    /// </summary>
    [FromIdlName("OldOrder")]
    OrderBase OldOrder {
      [FromIdlName("_get_OldOrder")]
      get;
      [FromIdlName("_set_OldOrder")]
      set;
    }

    [FromIdlName("NewOrder")]
    OrderBase NewOrder {
      [FromIdlName("_get_NewOrder")]
      get;
      [FromIdlName("_set_NewOrder")]
      set;
    }

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("GetOldOrder")]
    Order GetOldOrder();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("GetNewOrder")]
    Order GetNewOrder();
  }

  /// <summary>
  /// Holds several separate collections: pre-orders, orders, confirmed orders, multiorders, and
  /// three lists of OrderChange. Each collection has its own add, clear, count or lookup
  /// operations, and nothing in this interface ties one collection to another.
  /// </summary>
  [InterfaceType(IdlTypeInterface.ConcreteInterface), RepositoryID("IDL:SpaceTime/DataModel/VendorOrders/OrdersManager:1.0")]
  public interface OrdersManager: IIdlEntity {
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("ClearPreOrders")]
    void ClearPreOrders();

    /// <summary>
    /// Pre-orders, placements, cancellations and modifications are each exposed as a count
    /// operation plus an index accessor rather than as a returned sequence. Walking one takes a
    /// count call followed by one call per index.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("PreOrdersCount")]
    int PreOrdersCount();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("PreOrderAt")]
    PreOrder PreOrderAt(int index);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("AddPreOrder")]
    void AddPreOrder(PreOrder po);

    /// <summary>
    /// AddConfirmedOrder, AddOrder and AddDerivedOrder each return a 64-bit value. AddDerivedOrder
    /// also takes a multiorder id of the same width as the ids from GetAllMultiorderIds.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("AddConfirmedOrder")]
    long AddConfirmedOrder(Order o);

    /// <summary>
    /// Takes the external id as a wide string, while the other removal operation, RemoveMultiorder,
    /// takes a 64-bit id.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("RemoveConfirmedOrderByExternalId")]
    void RemoveConfirmedOrderByExternalId([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String id);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("AddOrder")]
    long AddOrder(Order o);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("ClearOrders")]
    void ClearOrders();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("AddDerivedOrder")]
    long AddDerivedOrder(Order o, long multiorderId);

    /// <summary>
    /// The array is sent as a boxed sequence of IDL long long, so the result arrives as a reference
    /// that may be null rather than an inline sequence.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("GetAllOrderIds")]
    [return: BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_longlong:1.0")]
    long[] GetAllOrderIds();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("GetOrder")]
    Order GetOrder(long id);

    /// <summary>
    /// Returns a sequence rather than one value, so a caller must handle any number of matching ids
    /// for one external id.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("GetIdByExternalId")]
    [return: BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_longlong:1.0")]
    long[] GetIdByExternalId([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String id);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("GetAllConfirmedOrderIds")]
    [return: BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_longlong:1.0")]
    long[] GetAllConfirmedOrderIds();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("GetConfirmedOrder")]
    Order GetConfirmedOrder(long id);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("ClearOrderChanges")]
    void ClearOrderChanges();

    /// <summary>
    /// Placements, cancellations and modifications are three separate lists of the same OrderChange
    /// type. An item added through AddPlacement is read back only through PlacementAt, and likewise
    /// for the other two pairs.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("PlacementsCount")]
    int PlacementsCount();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("AddPlacement")]
    void AddPlacement(OrderChange ob);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("PlacementAt")]
    OrderChange PlacementAt(int index);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("CancellationsCount")]
    int CancellationsCount();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("AddCancellation")]
    void AddCancellation(OrderChange ob);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("CancellationAt")]
    OrderChange CancellationAt(int index);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("ModificationsCount")]
    int ModificationsCount();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("AddModification")]
    void AddModification(OrderChange _mod);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("ModificationAt")]
    OrderChange ModificationAt(int index);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("GetAllMultiorderIds")]
    [return: BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_longlong:1.0")]
    long[] GetAllMultiorderIds();

    /// <summary>
    /// GetMultiorder returns a remote reference. Changes made through its attribute setters are
    /// calls on that object, not on a local copy.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("GetMultiorder")]
    Multiorder GetMultiorder(long id);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("RemoveMultiorder")]
    void RemoveMultiorder(long id);

    /// <summary>
    /// The parameters follow Multiorder's attribute order: EventId, VendorId, Cost, RoomId,
    /// StartTime, Duration, ExternalId, URL. Id is absent and is exposed afterwards through the
    /// read-only attribute and SetId.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("CreateMultiorder")]
    Multiorder CreateMultiorder([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String eventId, [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String vendorId, int cost, [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String roomId, long startTime, int duration, [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String externalId, [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String URL);

    /// <summary>
    /// Takes an existing Multiorder reference, whereas CreateMultiorder builds one from field
    /// values.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("AddMultiorder")]
    void AddMultiorder(Multiorder multiorder);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("CreateOrderChange")]
    OrderChange CreateOrderChange(double utility, OrderBase oldOrder, OrderBase newOrder);
  }

  /// <summary>
  /// Id and Label are read-only here, so a Vendor reference offers no way to change them. Only item
  /// costs can be changed, through AddItem and SetItemCost.
  /// </summary>
  [InterfaceType(IdlTypeInterface.ConcreteInterface), RepositoryID("IDL:SpaceTime/DataModel/VendorOrders/Vendor:1.0")]
  public interface Vendor: IIdlEntity {
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("Id")]
    System.String Id {
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_get_Id")]
      get;
    }

    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("Label")]
    System.String Label {
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")][FromIdlName("_get_Label")]
      get;
    }

    /// <summary>
    /// Item costs are passed and returned as wide strings, while Multiorder.Cost is an int, so
    /// callers convert between the two forms. Both AddItem and SetItemCost report their outcome as
    /// a bool in addition to the declared exception.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("AddItem")]
    bool AddItem([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String itemId, [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String cost);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("SetItemCost")]
    bool SetItemCost([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String itemId, [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String newCost);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("GetItemCost")]
    [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String GetItemCost([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]System.String itemId);

    /// <summary>
    /// Returns every item with its cost as a boxed sequence of Tuple values, marshalled under the
    /// seq1_tuple boxed-array id.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException)), FromIdlName("AllItemsAndCosts")]
    [return: BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_tuple:1.0")]
    Tuple[] AllItemsAndCosts();
  }

}
}
}
