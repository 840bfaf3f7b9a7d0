/*
 * Keeps the vendor orders of the data model in memory: pre-orders, plain orders, confirmed orders,
 * multi-orders and three lists of proposed order changes, exposed as remote objects. Adding a
 * confirmed order or a multi-order runs repair and conversion routines on the adapter and
 * recomputes the conference node's vendor cost and the adapter's total cost. Each mutation marks
 * the adapter as needing a backup, but only after InitializationFinished, so loading stored data
 * does not. OrderChangeImpl finds its old and new orders in the manager by matching event id and
 * service.
 */
using System;
using System.Collections;
using Ch.Elca.Iiop;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel.VendorOrders {

  [Serializable()]
  public class OrderImpl : Order {

    /// <summary>
    /// Set through IsDerived by AddDerivedOrder to mark orders that belong to a multi-order.
    /// </summary>
    private bool _isDerived;

    public OrderImpl() {}

    public OrderImpl(String eventId, String service, int count, String vendorId, String itemId,
        int cost, String roomId, long startTime, int duration) {

      this.m__eventId = (eventId);
      this.m__service = (service);
      this.m__count = (count);
      this.m__vendorId = (vendorId);
      this.m__itemId = (itemId);
      this.m__cost = (cost);
      this.m__roomId = (roomId);
      this.m__startTime = (startTime);
      this.m__duration = (duration);
      // -1 means that no id has been assigned yet; AddOrder or AddConfirmedOrder later assign the
      // real id through SetId.
      this.m__id = -1;
      this.m__externId = null;
      this.m__url = null;
      _isDerived = false;
    }

    /// <summary>
    /// Chains to the main constructor, then sets the external id and URL that it left null.
    /// </summary>
    public OrderImpl(String eventId, String service, int count, String vendorId, String itemId,
        int cost, String roomId, long startTime, int duration, string externId,
        string URL)
        :this(eventId, service, count, vendorId, itemId, cost, roomId, startTime, duration) {
      this.m__externId = (externId);
      this.m__url = (URL);
    }

    internal bool IsDerived {
      set {
        _isDerived = value;
      }
      get {
        return _isDerived;
      }
    }

    public override String EventId {get {return m__eventId;}}

    public override String Service {get {return m__service;}}

    public override int Count {get {return m__count;}}

    public override String VendorId {get {return m__vendorId;}}

    public override String ItemId {get {return m__itemId;}}

    public override int Cost {get {return m__cost;}}

    public override String RoomId {get {return m__roomId;}}

    public override long StartTime {get {return m__startTime;}}

    public override int Duration {get {return m__duration;}}

    public override String ExternalId {get {return m__externId;}}

    public override String URL {get {return m__url;}}

    public override long Id {get {return m__id;}}

    public void SetEventId(String value) {m__eventId = value;}

    public void SetService(String value) {m__service = value;}

    public void SetCount(int value) {m__count = value;}

    public void SetVendorId(String value) {m__vendorId = value;}

    public void SetItemId(String value) {m__itemId = value;}

    public void SetCost(int value) {m__cost = value;}

    public void SetRoomId(String value) {m__roomId = value;}

    public void SetStartTime(long value) {m__startTime = value;}

    public void SetDuration(int value) {m__duration = value;}

    /// <summary>
    /// These internal setters are used by the manager: the external id is copied from a
    /// multi-order, and the id is assigned on insertion.
    /// </summary>
    internal void SetExternalId(String externId) {m__externId = externId;}

    internal void SetURL(String URL) {m__url = URL;}

    internal void SetId(long id) {m__id = id;}
  };

  /// <summary>
  /// Carries only the event id and service, the pair that OrderChangeImpl uses to find a stored
  /// order.
  /// </summary>
  public class OrderBaseImpl : OrderBase {

    public OrderBaseImpl() {}

    public OrderBaseImpl(String eventId, String service) {
      this.m__eventId = eventId;
      this.m__service = service;
    }

    public override String EventId {get {return m__eventId;}}

    public override String Service {get {return m__service;}}
  };

  public class OrderChangeImpl : MarshalByRefObject, OrderChange, IIdlEntity {

    /// <summary>
    /// Marks an order not yet matched in the manager; it equals the -1 that the lookups return on a
    /// miss.
    /// </summary>
    private static readonly long ID_UNKNOWN = -1;

    private double _utility;
    private OrderBase _oldOrder;
    private long _oldOrderId;

    private OrderBase _newOrder;
    private long _newOrderId;

    /// <summary>
    /// Must be an OrdersManagerImpl at runtime, because the connect methods cast it to reach the
    /// lookup helpers.
    /// </summary>
    private OrdersManager _ordersManager;

    public OrderChangeImpl(OrdersManager om) {
      _ordersManager = om;
      _utility = 0;
      _oldOrder = null;
      _oldOrderId = ID_UNKNOWN;

      _newOrder = null;
      _newOrderId = ID_UNKNOWN;
    }

    /// <summary>
    /// A null lease keeps this remoted object alive rather than letting its lifetime lease expire.
    /// </summary>
    public override object InitializeLifetimeService() {
      return null;
    }
    /// <summary>
    /// Resolves both orders right away; if either is not yet stored, its id stays unknown and the
    /// Get methods retry later.
    /// </summary>
    public OrderChangeImpl(OrdersManager om, double utility, OrderBase oldOrder, OrderBase newOrder) {
      _ordersManager = om;
      _utility = utility;
      _oldOrder = oldOrder;
      _newOrder = newOrder;
      _oldOrderId = ID_UNKNOWN;
      _newOrderId = ID_UNKNOWN;
      ConnectOldOrder();
      ConnectNewOrder();
    }

    public double Utility {get {return _utility;} set {_utility = value;}}

    public OrderBase OldOrder {get {return _oldOrder;} set {_oldOrder = value;}}

    public OrderBase NewOrder {get  {return _newOrder;} set {_newOrder = value;}}

    /// <summary>
    /// Resolves the old order against confirmed orders only. Once found, the id is cached, and
    /// assigning OldOrder afterwards does not clear it. Returns null when no confirmed order
    /// matches.
    /// </summary>
    public Order GetOldOrder() {
      if (_oldOrderId == ID_UNKNOWN) {
        ConnectOldOrder();
      }
      if (_oldOrderId != ID_UNKNOWN) {
        return _ordersManager.GetConfirmedOrder(_oldOrderId);
      }
      return null;
    }

    /// <summary>
    /// Works like GetOldOrder but resolves against the unconfirmed orders table.
    /// </summary>
    public Order GetNewOrder() {
      if (_newOrderId == ID_UNKNOWN) {
        ConnectNewOrder();
      }
      if (_newOrderId != ID_UNKNOWN) {
        return _ordersManager.GetOrder(_newOrderId);
      }
      return null;
    }

    /// <summary>
    /// A null order resets the id, while a failed lookup leaves the current id unchanged.
    /// </summary>
    private void ConnectOldOrder() {
      if (_oldOrder == null) {
        _oldOrderId = ID_UNKNOWN;
        return;
      }
      long resolvedId = ((OrdersManagerImpl)_ordersManager).FindConfirmedOrderId(_oldOrder.EventId,
          _oldOrder.Service);
      if (resolvedId != -1) {
        _oldOrderId = resolvedId;
      }
    }

    private void ConnectNewOrder() {
      if (_newOrder == null) {
        _newOrderId = ID_UNKNOWN;
        return;
      }
      long resolvedId = ((OrdersManagerImpl)_ordersManager).FindOrderId(_newOrder.EventId,
          _newOrder.Service);
      if (resolvedId != -1) {
        _newOrderId = resolvedId;
      }
    }
  }

  public class OrdersManagerImpl : MarshalByRefObject, OrdersManager, IIdlEntity {

    private static readonly String PROP_CURRENT_VENDORS_COST = "currentVendorsCost";
    /// <summary>
    /// Id of the node whose vendor-cost property this manager maintains; the adapter must already
    /// contain that node when the manager is built.
    /// </summary>
    private static readonly String CONFERENCE_NODE = "grass";

    private SpaceTimeDataAdapter _dAdapt;

    //This means that the orders data is finished being deserialized
    private bool _ordersDataLoaded;

    private ArrayList _preOrders;
    /// <summary>
    /// Orders and confirmed orders are keyed by the long id assigned on insertion; the change lists
    /// keep insertion order.
    /// </summary>
    private Hashtable _orders;
    private Hashtable _confirmedOrders;
    private ArrayList _orderPlacements;
    private ArrayList _orderCancellations;
    private ArrayList _orderModifications;

    /// <summary>
    /// Keyed by the id assigned in AddMultiorder.
    /// </summary>
    private Hashtable _multiorders;

    public OrdersManagerImpl(SpaceTimeDataAdapter dAdapt) {
      _dAdapt = dAdapt;
      _ordersDataLoaded = false;
      _preOrders = new ArrayList();
      _orders = new Hashtable();
      _confirmedOrders = new Hashtable();
      _orderPlacements = new ArrayList();
      _orderCancellations = new ArrayList();
      _orderModifications = new ArrayList();

      _multiorders = new Hashtable();

      // No orders are confirmed yet, so this writes a vendor cost of 0 before the adapter's total
      // is refreshed.
      UpdateCurrentVendorsCost();
      ((SpaceTimeDataAdapterImpl)_dAdapt).UpdateCurrentTotalCost();
    }

    public override object InitializeLifetimeService() {
      return null;
    }

    /// <summary>
    /// Once this is called, changes mark the adapter for backup and newly added multi-orders
    /// convert immediately.
    /// </summary>
    internal void InitializationFinished() {
      _ordersDataLoaded = true;
    }

    /// <summary>
    /// Sums Cost over confirmed orders only, derived ones included; for example, costs of 100 and
    /// 250 give 350. Pre-orders and unconfirmed orders do not count.
    /// </summary>
    internal int CalculateTotalCost() {
      int totalCost = 0;
      foreach (Order order in _confirmedOrders.Values) {
        totalCost += order.Cost;
      }
      return totalCost;
    }

    //_________________________________________________________________________

    private void UpdateCurrentVendorsCost() {
      // Writes the total into the existing property, or creates it on first use so that later
      // calls only update its value.
      SpaceTimeNode n = _dAdapt.GetNodeById(CONFERENCE_NODE);
      SpaceTimeProperty p = n.GetProperty(PROP_CURRENT_VENDORS_COST);
      int totalCost = CalculateTotalCost();
      if (p != null) {
        p.SetMoneyValue(totalCost);
      } else {
        AddCostProperty(n, totalCost, PROP_CURRENT_VENDORS_COST);
      }
    }

    /// <summary>
    /// The new property is marked derived before it is attached to the node.
    /// </summary>
    private void AddCostProperty(SpaceTimeNode node, int cost, String propName) {
      SpaceTimeProperty p = node.GetAdapter().CreateProperty(propName);
      p.SetMoneyValue(cost);
      ((SpaceTimePropertyImpl)p).IsDerived = true;
      node.AddProperty(p);
    }

    //_________________________________________________________________________

    //From IDL:
    //void AddPreOrder(in PreOrder po);
    public void AddPreOrder(PreOrder po) {
      _preOrders.Add(po);
      OrdersDataChanged();
    }

    //From IDL:
    //long PreOrdersCount();
    public int PreOrdersCount() {
      return _preOrders.Count;
    }

    //From IDL:
    //PreOrder PreOrderAt(in long index);
    public PreOrder PreOrderAt(int index) {
      // An out-of-range index throws from the ArrayList indexer, as in the other At methods.
      return (PreOrder) _preOrders[index];
    }

    //From IDL:
    //void ClearPreOrders();
    public void ClearPreOrders() {
      _preOrders.Clear();
      OrdersDataChanged();
    }

    //From IDL:
    //long AddOrder(in Order o);
    public long AddOrder(Order o) {
      // The id comes from the shared UID factory and is written into the order before it is
      // stored; the cast means the order must be an OrderImpl.
      long newId = UIDFactory.GetInstance().NewUID();
      ((OrderImpl)o).SetId(newId);
      _orders.Add(newId, o);
      OrdersDataChanged();
      return newId;
    }

    //From IDL:
    //void ClearOrders();
    public void ClearOrders() {
      _orders.Clear();
      OrdersDataChanged();
    }

    //From IDL:
    public long AddDerivedOrder(Order o, long multiorderId) {
      ((OrderImpl)o).IsDerived = true;
      // Storing first produces the id that the multi-order records. The external id is copied from
      // the multi-order only after the confirmed order, its repair and the cost updates are done.
      long id = AddConfirmedOrder(o);
      Multiorder mo = GetMultiorder(multiorderId);
      ((MultiorderImpl)mo).AddDerivedOrder(id);
      ((OrderImpl)o).SetExternalId(mo.ExternalId);
      return id;
    }

    //From IDL:
    //long[] GetAllOrderIds();
    public long[] GetAllOrderIds() {
      // The key order follows Hashtable enumeration, so callers cannot rely on it.
      long[] orderIds = new long[_orders.Count];
      int i = 0;
      foreach (long key in _orders.Keys) {
        orderIds[i] = key;
        ++i;
      }
      return orderIds;
    }

    //From IDL:
    //Order GetOrder(in long id);
    public Order GetOrder(long id) {
      // An unknown id returns null from the Hashtable indexer.
      return (Order) _orders[id];
    }

    //From IDL:
    //long AddConfirmedOrder(in Order o);
    public long AddConfirmedOrder(Order o) {
      long newId = UIDFactory.GetInstance().NewUID();
      ((OrderImpl)o).SetId(newId);
      _confirmedOrders.Add(newId, o);
      OrdersDataChanged();
      // Repair runs with the new id after the order is stored and before the vendor and total
      // costs are recomputed.
      SpaceTimeMain.SimpleRepair.repairSimple(((SpaceTimeDataAdapterImpl)_dAdapt), false, newId);
      UpdateCurrentVendorsCost();
      ((SpaceTimeDataAdapterImpl)_dAdapt).UpdateCurrentTotalCost();
      return newId;
    }

    //From IDL:
    public void RemoveConfirmedOrderByExternalId(String id) {
      if (id == null) {
        return;
      }
      // A multi-order with this external id takes precedence: the whole multi-order and its
      // derived orders are removed, and plain confirmed orders are not checked.
      foreach (Multiorder mo in _multiorders.Values) {
        if ((id.Equals(mo.ExternalId))) {
          RemoveMultiorder(mo.Id);
          return;
        }
      }
      foreach (Order order in _confirmedOrders.Values) {
        if ((id.Equals(order.ExternalId))) {
          // Returning right after Remove matters, because enumeration of the changed table must
          // not continue; only the first match is removed.
          _confirmedOrders.Remove(order.Id);
          OrdersDataChanged();
          UpdateCurrentVendorsCost();
          ((SpaceTimeDataAdapterImpl)_dAdapt).UpdateCurrentTotalCost();
          return;
        }
      }
    }

    //From IDL:
    //long[] GetAllConfirmedOrderIds();
    public long[] GetAllConfirmedOrderIds() {
      long[] orderIds = new long[_confirmedOrders.Count];
      int i = 0;
      foreach (long key in _confirmedOrders.Keys) {
        orderIds[i] = key;
        ++i;
      }
      return orderIds;
    }

    //From IDL:
    //Order GetConfirmedOrder(in long id);
    public Order GetConfirmedOrder(long id) {
      return (Order) _confirmedOrders[id];
    }

    //From IDL:
    public long[] GetIdByExternalId(String id) {
      if (id == null) {
        return null;
      }
      ArrayList foundIds = new ArrayList();
      foreach (Order order in _confirmedOrders.Values) {
        if ((id.Equals(order.ExternalId))) {
          foundIds.Add(order.Id);
        }
      }
      // No match gives null, not an empty array.
      if (foundIds.Count == 0) {
        return null;
      }

      //Could not use foundIds.ToArray() because it doesn't
      //give an array of longs. That's the only reason.
      long[] resposeArray = new long[foundIds.Count];
      for (int index=0; index<foundIds.Count; index++) {
        // Each element is a boxed long from order.Id, so the unboxing cast holds.
        resposeArray[index] = (long) foundIds[index];
      }
      return resposeArray;
    }

    //From IDL:
    //void ClearOrderChanges();
    public void ClearOrderChanges() {
      _orderPlacements.Clear();
      _orderCancellations.Clear();
      _orderModifications.Clear();
      OrdersDataChanged();
    }

    //From IDL:
    //void AddPlacement(in OrderChange oc);
    public void AddPlacement(OrderChange oc) {
      _orderPlacements.Add(oc);
      OrdersDataChanged();
    }

    //From IDL:
    //long PlacementsCount();
    public int PlacementsCount() {
      return _orderPlacements.Count;
    }

    //From IDL:
    //OrderChange PlacementAt(in long index);
    public OrderChange PlacementAt(int index) {
      return (OrderChange) _orderPlacements[index];
    }

    //From IDL:
    //void AddCancellation(in OrderChange oc);
    public void AddCancellation(OrderChange oc) {
      _orderCancellations.Add(oc);
      OrdersDataChanged();
    }

    //From IDL:
    //long CancellationsCount();
    public int CancellationsCount() {
      return _orderCancellations.Count;
    }

    //From IDL:
    //OrderChange CancellationAt(in long index);
    public OrderChange CancellationAt(int index) {
      return (OrderChange) _orderCancellations[index];
    }

    //From IDL:
    //void AddModification(in OrderChange oc);
    public void AddModification(OrderChange oc) {
      _orderModifications.Add(oc);
      OrdersDataChanged();
    }

    //From IDL:
    //long ModificationsCount();
    public int ModificationsCount() {
      return _orderModifications.Count;
    }

    //From IDL:
    //OrderChange ModificationAt(in long index);
    public OrderChange ModificationAt(int index) {
      return (OrderChange) _orderModifications[index];
    }

    //From IDL:
    //Multiorder GetMultiorder(in long index);
    public Multiorder GetMultiorder(long id) {
      return (Multiorder) _multiorders[id];
    }

    //From IDL:
    public void RemoveMultiorder(long id) {
      Multiorder mo = GetMultiorder(id);
      if (mo == null) {
        return;
      }
      // Derived orders leave the confirmed table by id before the multi-order itself is removed,
      // and costs are then recomputed once.
      System.Collections.IEnumerator ie = ((MultiorderImpl)mo).DerivedOrders();
      while (ie.MoveNext()) {
        _confirmedOrders.Remove(ie.Current);
      }
      _multiorders.Remove(id);
      OrdersDataChanged();
      UpdateCurrentVendorsCost();
      ((SpaceTimeDataAdapterImpl)_dAdapt).UpdateCurrentTotalCost();
    }

    //From IDL:
    public long[] GetAllMultiorderIds() {
      long[] moIds = new long[_multiorders.Count];
      int i = 0;
      foreach (long key in _multiorders.Keys) {
        moIds[i] = key;
        ++i;
      }
      return moIds;
    }

    //From IDL:
    //Multiorder CreateMultiorder(in string externId, in string URL);
    public Multiorder CreateMultiorder(String eventId, String vendorId,
        int cost, String roomId, long startTime, int duration, String externId,
        String URL) {
      // Only builds the object; it gets no id and is not stored until AddMultiorder.
      Multiorder mo = new MultiorderImpl(eventId, vendorId, cost, roomId, startTime,
          duration, externId, URL);
      return mo;
    }

    //From IDL:
    //long AddMultiorder(in Multiorder m);
    public void  AddMultiorder(Multiorder mo) {
      // A failure in SetId is printed and ignored; the multi-order is still stored under the new
      // id.
      long newId = UIDFactory.GetInstance().NewUID();
      try {
        mo.SetId(newId);
      } catch (Exception e) {
        Console.WriteLine(e.StackTrace);
      }
      ArrayList moOrders = new ArrayList();
      moOrders.Add(mo);
      _multiorders.Add(newId, mo);
      OrdersDataChanged();
      // While data is still loading, conversion is deferred and ConvertMultiorder is called
      // separately later.
      if (_ordersDataLoaded)
        ConvertMultiorder(newId);
    }

    // Repairs a multi-order and adds its simple orders; one being loaded waits until the adapter has its managers (InitializeVendorOrders).
    internal void ConvertMultiorder(long newId) {
      try {
        // Repair runs before the conversion to simple orders. An exception from either is printed
        // and swallowed, so the multi-order stays stored even when conversion fails.
        SpaceTimeMain.MultiToSimpleOrder.repairMulti(((SpaceTimeDataAdapterImpl)_dAdapt), false, newId);
        SpaceTimeMain.MultiToSimpleOrder.convertToSimple(((SpaceTimeDataAdapterImpl)_dAdapt), newId);
      } catch (Exception e) {
        Console.WriteLine(e.ToString());
      }
    }

    //From IDL:
    //OrderChange CreateOrderChange(in double utility, in OrderBase oldOrder, in OrderBase newOrder);
    public OrderChange CreateOrderChange(double utility, OrderBase oldOrder, OrderBase newOrder) {
      return new OrderChangeImpl(this, utility, oldOrder, newOrder);
    }

    /// <summary>
    /// Returns the first confirmed order matching both event id and service, or -1 when there is no
    /// match or an argument is null. With several matches, the one returned depends on Hashtable
    /// order.
    /// </summary>
    internal long FindConfirmedOrderId(String eventId, String service) {
      if (eventId == null || service == null) {
        return -1;
      }
      foreach (Order o in _confirmedOrders.Values) {
        if (eventId.Equals(o.EventId) && service.Equals(o.Service)) {
          return o.Id;
        }
      }
      return -1;
    }

    /// <summary>
    /// Uses the same matching as FindConfirmedOrderId, but over the unconfirmed orders.
    /// </summary>
    internal long FindOrderId(String eventId, String service) {
      if (eventId == null || service == null) {
        return -1;
      }
      foreach (Order o in _orders.Values) {
        if (eventId.Equals(o.EventId) && service.Equals(o.Service)) {
          return o.Id;
        }
      }
      return -1;
    }

    /// <summary>
    /// The check on _ordersDataLoaded keeps deserialization from flagging a backup.
    /// </summary>
    private void OrdersDataChanged() {
      if (_ordersDataLoaded) {
        ((SpaceTimeDataAdapterImpl)_dAdapt).BackupRequired = true;
      }
    }
  }
}
