/*
 * Defines remotable vendor order objects: a multiorder carries event, vendor, room, timing and
 * cost data plus a list of units, and each unit names a service, an item and a count. Both classes
 * derive from MarshalByRefObject and implement IIdlEntity, so they are handed out by reference
 * over remoting. Their lifetime overrides give them no lease expiry. A multiorder is built by the
 * assembly-internal constructor, filled through AddUnit or AddUnit2, and gets its Id only when
 * SetId is called. Ids of derived orders are collected separately and can be read back only from
 * inside the assembly.
 */
namespace SpaceTime.DataModel.VendorOrders {
    
    using System;
    using System.Collections;
    using Ch.Elca.Iiop.Idl;

    public class MultiorderUnitImpl : MarshalByRefObject, MultiorderUnit, IIdlEntity {
    	private string _service;
 	private string _itemId;
	private int _itemCount;
 
    	public MultiorderUnitImpl(string service,
			          string itemId,
			          int itemCount) { 
		_service = service;
		_itemId = itemId;
		_itemCount = itemCount;
    	}
    
    	/// <summary>
    	/// Returning null gives the remoting lease no expiry, so the unit is not released by a
    	/// lease timeout while clients still hold references to it.
    	/// </summary>
    	public override Object InitializeLifetimeService() {
            return null; // indefinite
    	}	

    	public string Service {
    	    get {return _service;}
    	    set {_service = value;}
    	}
    	
    	public string ItemId {
    	    get {return _itemId;}
    	    set {_itemId = value;}
    	}
    	
    	public int ItemCount {
    	    get {return _itemCount;}
            set {_itemCount = value;}
    	}
    }

    public class MultiorderImpl : MarshalByRefObject, Multiorder, IIdlEntity {

 	private string _eventId;
 	private string _vendorId;
 	private int _cost; 
 	private string _roomId;
 	private long _startTime;
 	private int _duration;
 	private string _externId;
 	private string _url;
 	private long _id;
 	private ArrayList/*MultiorderUnit*/ _units;
 	private ArrayList/*long*/ _derivedOrders;

    	internal MultiorderImpl( string eventId,
	    	     string vendorId,
    	    	     int cost,
    	    	     string roomId,
    	    	     long startTime,
    	    	     int duration,
    	    	     string externId,
    	    	     string URL) { 
 	   this._eventId = eventId;
 	   this._vendorId = vendorId;
 	   this._cost = cost; 
 	   this._roomId = roomId;
 	   this._startTime = startTime;
 	   this._duration = duration;
 	   this._externId = externId;
 	   this._url = URL;
	   _units = new ArrayList();
	   _derivedOrders = new ArrayList();
   	}

    	public override Object InitializeLifetimeService() {
            return null; // indefinite
    	}

    	public int Size() {
    	    return _units.Count;
    	}
    	
    	public MultiorderUnit GetUnitAt(int index) {
    	    // Only the upper bound is checked, so an index past the end returns null. A negative
    	    // index still reaches ArrayList and throws ArgumentOutOfRangeException.
    	    if(index >= Size()) {
    	        return null;
    	   }
    	   return (MultiorderUnit) _units[index];
    	}
    	
    	public void AddUnit(MultiorderUnit unit) {
    	   _units.Add(unit);
    	}
    	
     	public void AddUnit2(string service, string itemId, int itemCount) {
    	   AddUnit(new MultiorderUnitImpl(service, itemId, itemCount));
    	}
   
        public void AddDerivedOrder(long derivedOrderId) {
            // Each id is boxed into the ArrayList, so code reading DerivedOrders must unbox every
            // element as long.
            _derivedOrders.Add(derivedOrderId);
    	}
    	
    	internal IEnumerator/*long*/ DerivedOrders() {
    	         return _derivedOrders.GetEnumerator();
    	}
    	
    	public string EventId {
    	   get {return _eventId;}
    	   set {_eventId = value;}
        }
   
	public string VendorId {
    	   get {return _vendorId;}
    	   set {_vendorId = value;}
    	}
   
	public int Cost {
    	   get {return _cost;}
    	   set {_cost = value;}
    	}
    	
    	public string RoomId{
    	   get {return _roomId;}
    	   set {_roomId = value;}
    	}
    	
    	public long StartTime {
    	   get {return _startTime;}
    	   set {_startTime = value;}
    	} 
    	
	public int Duration {
    	   get {return _duration;}
    	   set {_duration = value;}
    	}
    	
    	public string ExternalId {
    	    get {return _externId;}
    	    set {_externId = value;}
    	}
    	
    	public string URL {
    	    get {return _url;}
    	    set {_url = value;}
	} 

	/// <summary>
	/// Stays zero until SetId runs; the property has no setter, so SetId is the only way to assign
	/// it.
	/// </summary>
	public long Id {
    	    get {return _id;}
	}
	
	public void SetId(long id) {
	   _id = id;
	}
    }
}
