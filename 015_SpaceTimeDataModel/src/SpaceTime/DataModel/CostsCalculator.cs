using System;
using System.Collections;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel {

/// <summary>
/// Tracks booked seconds per room and the running cost totals. Derived cost properties are written
/// back onto room nodes and onto the grass node.
/// </summary>
public class CostsCalculator : ChangeListener, IIdlEntity
  {
    /// <summary> the properties computed by the cost calculator </summary>
    public static readonly string PROP_CURRENT_ROOM_COST = "currentRoomCost";
    public static readonly string PROP_CURRENT_ROOMS_COST = "currentRoomsCost";
    public static readonly string PROP_PERHOUR_COST = "PerHourCost";

    private static readonly string CONFERENCE_NODE = "grass";
    private static readonly string ROOM_NODE = "room";
    private static readonly string REQUEST_NODE = "request";

    /// contains all the rooms and their total duration in seconds. [String, Room]
    private Hashtable _rooms;

    /// contains all the events. [String, Event]
    private Hashtable _events;
    private SpaceTimeDataAdapter _da;

    /// the total cost 
    private double _totalCost;
    private double _minimalTotalCost;

    public CostsCalculator (SpaceTimeDataAdapter da)
    {
      _da = da;
      _totalCost = 0;
      _minimalTotalCost = 0;
      _rooms = new Hashtable();
      _events = new Hashtable();
    }

    /// <summary>
    /// Call once before any change notification. Every room that a request points at must already
    /// be in _rooms, or UpdateRoom receives null.
    /// </summary>
    public void Init()
    {
      Room confRoom = new Room();
      confRoom.name = CONFERENCE_NODE;
      confRoom.totalDuration = 0;
      // The grass node is registered with no per-hour cost, and UpdateRoom skips it by name, so it
      // never accumulates duration.
      _rooms.Add(confRoom.name, confRoom);
      // new int() is zero, boxed as int, so SetCostProperty stores it through SetMoneyValue.
      SetCostProperty(_da.GetNodeById(confRoom.name), new int(), PROP_CURRENT_ROOMS_COST);
      
      DMEnumerator rooms = _da.GetRooms().GetEnumerator();
      while(rooms.MoveNext())
	{
	  SpaceTimeNode roomNode = (SpaceTimeNode)rooms.Current();
	  
	  SetCostProperty(roomNode, 0, PROP_CURRENT_ROOM_COST);
	  
	  // init rooms hashtable
	  Room r= new Room();
	  r.name = roomNode.Name;
	  r.totalDuration = 0;
	  r.phCost = GetPerHourCost(roomNode);
	  _rooms.Add(r.name, r);
	}

      DMEnumerator requests = _da.GetRequests().GetEnumerator();
	while (requests.MoveNext()) {
	  SpaceTimeNode request = (SpaceTimeNode)requests.Current();
	  
	  // init events array
	  Event ev = new Event();
	  ev.duration = GetDuration(request);
	  ev.room = GetRoom(request);
	  // Hashtable.Add throws if two requests share a name.
	  _events.Add(request.Name, ev);
	  
	  // adapt room durations
	  if (ev.room != null) {
	    UpdateRoom((Room)_rooms[ev.room], ev.duration);
	  }
	}
    }

    public void WorldStateGlobalScoreUpdated(double score)
    {
    }
    
    public void WorldStateNodeAdded(SpaceTimeNode node)
    {
    }

    public void WorldStateNodeChanged(SpaceTimeNode node, NodeChangeSummary summary)
    {
      // events changed
      if ((node.IsA(REQUEST_NODE)) && (node.GetChildrenCount() == 0)) {
	EventNodeChanged(node);
	return;
      }

      // perhour cost changed
      if (node.IsA(ROOM_NODE)) 
	{
	  RoomNodeChanged(node, summary);
	}
    }

    /// <summary>
    /// A parent room's new rate is applied to each leaf that gets the property from the same owner
    /// this node sees. Leaves with their own override are left alone. When neither has the
    /// property, all leaves are recalculated.
    /// </summary>
    private void RoomNodeChanged(SpaceTimeNode node, NodeChangeSummary summary)
    {
      if (IsPerHourCostChanged(summary)) 
	{ // it is actually the perhour_cost property wich changed.
	  if (node.GetChildrenCount() == 0)
	    {
	      PerHourCostChanged(node);
	    } 
	  else 
	    {
	      string nodeOwner = PropertyOwnerName(node, PROP_PERHOUR_COST);	      
	      DMEnumerator nodeleaves = _da.GetLeafNodesById(node.Name).GetEnumerator();
	      while (nodeleaves.MoveNext())
		{
		  SpaceTimeNode leaf = (SpaceTimeNode)nodeleaves.Current();
		  string leafOwner =  PropertyOwnerName(leaf, PROP_PERHOUR_COST);
		  if (((nodeOwner == null) && (leafOwner == null)) || (nodeOwner != null && nodeOwner.Equals(leafOwner)))  
		    {
		      PerHourCostChanged(leaf);
		    }
		}
	    }

	  // Republished once, after every affected leaf has adjusted _totalCost.
	  SpaceTimeNode confNode = _da.GetNodeById(CONFERENCE_NODE);
	  SetCostProperty(confNode, _totalCost, PROP_CURRENT_ROOMS_COST);
	  ((SpaceTimeDataAdapterImpl)_da).UpdateCurrentTotalCost();
	}
    }

    // return owner of property, or null if it doesn't exist
    private string PropertyOwnerName(SpaceTimeNode node, string propName)
    {
      SpaceTimeProperty prop = node.GetProperty(propName);
      if (prop != null) {
	return prop.OwnerNode.Name;
      } 
      return null;
    }

    private bool IsPerHourCostChanged(NodeChangeSummary summary)
    {
      // don't know what happens, return true
      if (summary == null) return true;
      
      for (int i = 0; i < summary._propertiesChanged.Length; i++) {
	if (PROP_PERHOUR_COST.Equals(summary._propertiesChanged[i]._sourceId))
	  {
	    return true;
	  }
      }
      return false;
    }

    /// <summary>
    /// Adjusts the totals by the rate difference times the booked hours. Example: 7200 s booked and
    /// ave going 50 -&gt; 80 gives _totalCost += 30 / 3600 * 7200 = 60. A null old or new cost
    /// counts as rate 0.
    /// </summary>
    private void PerHourCostChanged(SpaceTimeNode roomNode)
    {
      Room room = (Room)_rooms[roomNode.Name];
      CostTuple oldCost = room.phCost;
      CostTuple newCost = GetPerHourCost(roomNode);

      // update room precise cost
      if (newCost == null)
        {
          // use default value
	  SetCostProperty(roomNode, 0, PROP_CURRENT_ROOM_COST);
        }
      else if (newCost.ave != newCost.min)
	{
	  // compute uncertain cost
	  SpaceTimeProperty prop = roomNode.GetProperty(PROP_PERHOUR_COST);
	  // When ave differs from min the rate is a distribution, so the room cost is that
	  // distribution scaled by booked hours.
	  UncertaintyDistributionDataImpl da = (UncertaintyDistributionDataImpl)prop.GetUncertaintyData();
	  UncertaintyDistributionData udd = da.MultiplyBy(room.totalDuration / 3600.0);
	  SetCostProperty(roomNode, udd, PROP_CURRENT_ROOM_COST);
	}
      else
	{
	  double cost = (room.totalDuration) / 3600.0 * newCost.ave;
	  SetCostProperty(roomNode, cost, PROP_CURRENT_ROOM_COST);
	}
	  
      // update grass total cost
      double oldminCost = 0;
      // The "max" values are taken from ave, not from a maximum.
      double oldmaxCost = 0;
      if (oldCost != null) {
	oldminCost = oldCost.min;
	oldmaxCost = oldCost.ave;
      }
      double minNewCost = 0;
      double maxNewCost = 0;
      if (newCost != null) {
	minNewCost = newCost.min;
	maxNewCost = newCost.ave;
      }
      _totalCost += (maxNewCost - oldmaxCost) / 3600.0 * room.totalDuration;
      _minimalTotalCost += (minNewCost - oldminCost) / 3600.0 * room.totalDuration;

      // update rooom last known perhour cost
      room.phCost = newCost;
    }

    /// <summary>
    /// Moves an event's duration between room totals. In the same room only the difference is
    /// applied: 3600 -&gt; 5400 adds 1800. On a room change, the whole old duration leaves the old
    /// room and the new one joins the new room. An unseen event starts with no room and zero
    /// duration, so it counts as newly added.
    /// </summary>
    private void EventNodeChanged (SpaceTimeNode node)
    {      
      string id = node.Name;
      string room = GetRoom(node);
      int duration = GetDuration(node);
      
      Event ev = (Event)_events[id];
      if (ev == null) {
	ev = new Event();
	_events.Add(id, ev);
      }
      
      if (ev.room != null && ev.room.Equals(room)) {
	// same room
	Room r = (Room)_rooms[room];
	UpdateRoom(r, duration - ev.duration);
      } else {
	// a different room
	if(ev.room != null) {   // subtract old if it isn't null
	  Room oldRoom = (Room)_rooms[ev.room];
	  UpdateRoom(oldRoom, -ev.duration);
	}
	if (room != null) { // add new if it isn't null
	  Room newRoom = (Room)_rooms[room];
	  UpdateRoom(newRoom, duration);
	}
      }
      // update event in hashmap
      ev.duration = duration;
      // Overwritten only after the updates above, which need the old room and duration to compute
      // deltas.
      ev.room = room;
    }


    public void WorldStateNodeScoreUpdated(string nodeId, double score)
    {
    }

    /// update the total duration of a room, given the delta in time
    private void UpdateRoom(Room r, int delta) {
      // Duration is tracked even without a per-hour cost, but costs and totals move only when the
      // room has one. Example: ave 60 and delta 1800 add 60 / 3600 * 1800 = 30 to _totalCost.
      if(r.name != CONFERENCE_NODE && delta != 0) {
	r.totalDuration += delta;
	if(r.phCost != null) {
	  SpaceTimeNode roomNode = _da.GetNodeById(r.name);

	  if (r.phCost.ave != r.phCost.min)
	    {
	      // compute uncertain cost
	      SpaceTimeProperty prop = roomNode.GetProperty(PROP_PERHOUR_COST);
	      UncertaintyDistributionDataImpl da = (UncertaintyDistributionDataImpl)prop.GetUncertaintyData();
	      UncertaintyDistributionData udd = da.MultiplyBy(r.totalDuration / 3600.0);
	      SetCostProperty(roomNode, udd, PROP_CURRENT_ROOM_COST);
	    }
	  else
	    {
	      double cost = ((double) r.totalDuration / 3600.0) * r.phCost.ave;
	      SetCostProperty(roomNode, cost, PROP_CURRENT_ROOM_COST);
	    }
	  _totalCost += ((double)r.phCost.ave / 3600.0) * delta;
	  _minimalTotalCost += ((double)r.phCost.min / 3600.0) * delta;
	  SpaceTimeNode confNode = _da.GetNodeById(CONFERENCE_NODE);
	  SetCostProperty(confNode, _totalCost, PROP_CURRENT_ROOMS_COST);
	  ((SpaceTimeDataAdapterImpl)_da).UpdateCurrentTotalCost();
	}
      }
    }
    
    /// adds or replaces a number type property to a node
    ///@param node - the node
    ///@param propName - the name of the new property
    ///@param cost - int, uncertainInt(distribution) or double, the value of the property
    private void SetCostProperty(SpaceTimeNode node, object cost, string propName) {
      SpaceTimeProperty prop = node.GetProperty(propName);
      // Updated in place only when this node owns the property. An inherited one is shadowed by
      // adding a property on this node. Cost types other than the three listed are ignored.
      if(prop!= null && prop.OwnerNode.Name.Equals(node.Name)){
	((SpaceTimePropertyImpl)prop).IsDerived = true;
	if(cost.GetType().Equals(typeof(UncertaintyDistributionDataImpl))) {
	  UncertaintyDistributionData udd = (UncertaintyDistributionData)(UncertaintyDistributionDataImpl)cost;
	  prop.SetUncertaintyData(udd);
	}else if(cost.GetType().Equals(typeof(int))) {
	  prop.SetMoneyValue((int)cost);
	}else if(cost.GetType().Equals(typeof(double))) {
	  double d = (double)cost;
	  // The cast truncates toward zero, so 59.9 is stored as 59.
	  int c = (int)d;
	  prop.SetMoneyValue(c);
	}
      }else{
	AddCostProperty(node, cost, propName);
      }
    }


    /// adds a cost property to a node
    ///@param node - the node
    ///@param propName - the name of the new property
    ///@param cost - int, uncertainInt(distribution) or double, the value of the property
    private void AddCostProperty(SpaceTimeNode node, object cost, string propName) {
      SpaceTimeProperty prop = node.GetAdapter().CreateProperty(propName);
      if(cost.GetType().Equals(typeof(UncertaintyDistributionDataImpl))) {
	UncertaintyDistributionData udd = (UncertaintyDistributionData)(UncertaintyDistributionDataImpl)cost;
	prop.SetUncertaintyData(udd);
      }else if(cost.GetType().Equals(typeof(int))) {
	prop.SetMoneyValue((int)cost);
      }else if(cost.GetType().Equals(typeof(double))) {
	double d = (double)cost;
	int c = (int)d;
	prop.SetMoneyValue(c);
      }
      ((SpaceTimePropertyImpl)prop).IsDerived = true;
      node.AddProperty(prop);
      
    }

    /// returns the cost tuple of the node, or null if none
    private CostTuple GetPerHourCost(SpaceTimeNode room)
    {
      SpaceTimeProperty prop = room.GetProperty(PROP_PERHOUR_COST);
      if (prop != null)
	{
	  CostTuple result = new CostTuple();
	  result.ave = 0;
	  result.min = 0;
	  // A string-valued rate counts as no cost at all. A distribution gives truncated average and
	  // minimum. A plain money value gives min == ave, which callers treat as certain.
	  if (prop.StoredDataType == SpaceTimePropertyImpl.STOREDDATA_STRING)
	    {
	      return null;
	    }
	  else if (prop.StoredDataType
		   == SpaceTimePropertyImpl.STOREDDATA_PUD) 
	    {
	      UncertaintyDistributionDataImpl d = (UncertaintyDistributionDataImpl)prop.GetUncertaintyData();
	      result.ave = (int)d.GetAverage();
	      result.min = (int)d.GetMin();
	    }
	  else
	    {
	      result.ave = prop.MoneyValue;
	      result.min = result.ave;
	    }	  
	  return result;
	}
      return null;
    }

    /// returns the duration assiged or fixed in the request, or 0
    private int GetDuration(SpaceTimeNode node)
    {
      SpaceTimeEdge edge = null;
      // assignTo takes precedence over fixTo. The duration is read from whichever edge was found,
      // preferring assignedDuration.
      edge = node.GetEdge("assignTo");
      if (edge == null) 
	{
	  edge = node.GetEdge("fixTo");
	}
      if (edge == null)
	{
	  return 0;
	}
      SpaceTimeProperty dur = null;
      dur = edge.GetProperty("assignedDuration");
      if (dur == null)
	{
	  dur = edge.GetProperty("fixedDuration");
	}
      if (dur == null)
	{
	  return 0;
	}
      return dur.IntValue; // by default, should be 0
    }

    /// returns the room assiged in this request, or null
    private string GetRoom(SpaceTimeNode node)
    {
      SpaceTimeEdge edge = null;
      edge = node.GetEdge("assignTo");
      if (edge == null) {
	edge = node.GetEdge("fixTo");
      }
      if (edge == null) {
	return null;
      }
      // The target name is used as the key into _rooms.
      return edge.Target;
    }


    public int TotalCost
    {
      // Truncated to int. The internal total keeps the fraction.
      get { return (int)_totalCost; }
    }

    public int MinimalTotalCost
    {
      get { return (int)_minimalTotalCost; }
    }

    private class Event {
      public string room = null;
      public int duration = 0;
    }
    
    private class Room {
      public string name;
      public int totalDuration = 0;
      public CostTuple phCost = null;
    }

    private class CostTuple {
      public double min = 0;
      public double ave = 0;
    }
  }
}
