/*
 * Declares the remote CORBA object interface for a SpaceTime data-model node, with IIOP.NET
 * attributes binding each .NET member to its IDL name and repository id. Calls through it reach
 * the node's server: walking the node tree by index or name, reading and adding properties and
 * edges, and scoring, activation and release. Every operation may raise a CORBA user exception,
 * surfaced as GenericUserException, while the attribute accessors declare none. Every string
 * crosses the wire as a boxed WStringValue, which, unlike a plain IDL wstring, can carry null.
 */
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel
{
  /// <summary>
  /// ConcreteInterface makes this an ordinary CORBA object reference type, so each member below is
  /// a remote request, and the repository id is what names this type on the wire, so it has to
  /// match the server's IDL.
  /// </summary>
  [InterfaceType(IdlTypeInterface.ConcreteInterface)]
  [RepositoryID("IDL:SpaceTime/DataModel/SpaceTimeNode:1.0")]
  public interface SpaceTimeNode : IIdlEntity
  {
    /// <summary>
    /// Declaring ToString here maps it to the IDL operation of that name, so the text comes from
    /// the remote node, and the boxed return may be null.
    /// </summary>
    [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("ToString")]
    string ToString();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("NotifyChange")]
    void NotifyChange();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetAdapter")]
    SpaceTimeDataAdapter GetAdapter();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("AddChild")]
    void AddChild(SpaceTimeNode child);

    /// <summary>
    /// Unlike AddChild, the position is passed explicitly; any failure comes back as
    /// GenericUserException, the only user exception declared.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("AddChildAt")]
    void AddChildAt(SpaceTimeNode child, int index);

    /// <summary>
    /// The name is sent as a boxed string, so a null name can be transmitted.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("FindChild")]
    SpaceTimeNode FindChild([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string childName);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetChildrenCount")]
    int GetChildrenCount();

    [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetDisplayName")]
    string GetDisplayName();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetRootParent")]
    SpaceTimeNode GetRootParent();

    /// <summary>
    /// Paired with GetChildrenCount for walking children by index; each call is its own round trip,
    /// so visiting 5 children costs 1 count request plus 5 GetChild requests, 6 in all.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetChild")]
    SpaceTimeNode GetChild(int index);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetUnassociatedPropertyNames")]
    DMArrayList GetUnassociatedPropertyNames();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetPropertyNames")]
    DMArrayList GetPropertyNames();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetEdgeCount")]
    int GetEdgeCount();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetLocalPropertyCount")]
    int GetLocalPropertyCount();

    /// <summary>
    /// Index access to local properties, sized by GetLocalPropertyCount, sits alongside
    /// GetProperty's lookup by name; the two are separate routes to SpaceTimeProperty objects.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetLocalProperty")]
    SpaceTimeProperty GetLocalProperty(int index);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetProperty")]
    SpaceTimeProperty GetProperty([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string name);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("IsA")]
    bool IsA([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string name);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("ResetDefaultProperties")]
    void ResetDefaultProperties();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("ApplyDefaultRules")]
    void ApplyDefaultRules();

    /// <summary>
    /// Edges are reached either by position here, counted by GetEdgeCount, or by their type string
    /// through GetEdge and RemoveEdge.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetEdgeAt")]
    SpaceTimeEdge GetEdgeAt(int index);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetEdge")]
    SpaceTimeEdge GetEdge([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string edgeType);

    /// <summary>
    /// The edge type comes first and the property type second; AddEdgeProperty takes the same edge
    /// type but passes the property object itself.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetEdgeProperty")]
    SpaceTimeProperty GetEdgeProperty(
      [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string edgeType,
      [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string propertyType);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("AddProperty")]
    void AddProperty(SpaceTimeProperty _property);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("AddEdgeProperty")]
    void AddEdgeProperty(
      [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string edgeType,
      SpaceTimeProperty edgeProperty);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("AddEdge")]
    void AddEdge(SpaceTimeEdge edge);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("RemoveEdge")]
    void RemoveEdge([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string edgeType);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("FlushAllScores")]
    void FlushAllScores();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("Release")]
    void Release();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetParentIndex")]
    int GetParentIndex();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("TimeSlotsCount")]
    int TimeSlotsCount();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("TimeSlotAt")]
    TimeSlot TimeSlotAt(int index);

    /// <summary>
    /// Attributes from here on map to IDL attributes: each accessor is its own remote operation
    /// named _get_X or _set_X, so reading Score and then writing it takes two round trips.
    /// </summary>
    [FromIdlName("Active")]
    bool Active
    {
      [FromIdlName("_get_Active")] get;
      [FromIdlName("_set_Active")] set;
    }

    [FromIdlName("DefaultRulesAllowed")]
    bool DefaultRulesAllowed
    {
      [FromIdlName("_get_DefaultRulesAllowed")] get;
      [FromIdlName("_set_DefaultRulesAllowed")] set;
    }

    [FromIdlName("Score")]
    double Score
    {
      [FromIdlName("_get_Score")] get;
      [FromIdlName("_set_Score")] set;
    }

    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    [FromIdlName("ShownInGUI")]
    string ShownInGUI
    {
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      [FromIdlName("_get_ShownInGUI")] get;
      [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      [FromIdlName("_set_ShownInGUI")] set;
    }

    /// <summary>
    /// Name has only a getter, so there is no _set_Name operation, whereas ShownInGUI above can be
    /// both read and written.
    /// </summary>
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    [FromIdlName("Name")]
    string Name
    {
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      [FromIdlName("_get_Name")] get;
    }

    /// <summary>
    /// Parent is read-only, but ParentEdge below also has a setter.
    /// </summary>
    [FromIdlName("Parent")]
    SpaceTimeNode Parent
    {
      [FromIdlName("_get_Parent")] get;
    }

    [FromIdlName("ParentEdge")]
    SpaceTimeEdge ParentEdge
    {
      [FromIdlName("_get_ParentEdge")] get;
      [FromIdlName("_set_ParentEdge")] set;
    }
  }
}
