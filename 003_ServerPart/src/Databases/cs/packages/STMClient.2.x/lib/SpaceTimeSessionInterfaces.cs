/*
 * Declares the client-side CORBA contracts of the SpaceTime data model for use over IIOP.NET: a
 * node, a node association, a property definition and a property value. Each interface is a
 * concrete IDL interface identified by its repository ID. FromIdlNameAttribute ties every C#
 * member to its IDL name, and each property is split into _get_/_set_ operations. Strings cross
 * the wire as boxed CORBA WStringValue, and string arrays as a boxed wstring sequence. Nodes hand
 * out children, parents, edges and properties as object references, and a property points back
 * through OwnerNode, so a client walks the model with remote calls.
 */
namespace SpaceTime.DataModel {
using System;
using Ch.Elca.Iiop;
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop.Util;
using omg.org.CORBA;
/// <summary>
/// SpaceTimeNode is the central remote object: a node with parent and child links, edges, named
/// properties, a score and time slots. As a concrete IDL interface it is passed by object
/// reference, so every member below is a round trip to the server.
/// </summary>
[InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
[RepositoryIDAttribute("IDL:SpaceTime/DataModel/SpaceTimeNode:1.0")]
public interface SpaceTimeNode : Ch.Elca.Iiop.Idl.IIdlEntity {

    /// <summary>
    /// Maps ToString to an IDL operation of the same name, so the text comes from the server. It
    /// arrives as a boxed wstring, which can carry null.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ToString")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string ToString();

    /// <summary>
    /// Takes and returns nothing, so any effect happens on the server. GenericUserException is the
    /// only user exception it declares.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("NotifyChange")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void NotifyChange();

    /// <summary>
    /// Read-write IDL attribute. The getter and setter are separate remote operations, _get_Active
    /// and _set_Active, so a read-modify-write from the client takes two calls, and nothing in this
    /// contract makes them atomic.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Active")]
    bool Active
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Active")]
        get;
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Active")]
        set;
    }

    /// <summary>
    /// Uses the same two-operation pattern as Active. Neither accessor declares a user exception,
    /// unlike the operations further down.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("DefaultRulesAllowed")]
    bool DefaultRulesAllowed
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_DefaultRulesAllowed")]
        get;
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_DefaultRulesAllowed")]
        set;
    }

    /// <summary>
    /// Score is an IDL double (64-bit IEEE), read and written through _get_Score and _set_Score.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Score")]
    double Score
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Score")]
        get;
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Score")]
        set;
    }

    /// <summary>
    /// The BoxedValueAttribute on the property and the return/param attributes on its accessors
    /// must all name WStringValue. Together they make the string travel as a CORBA value box,
    /// which, unlike a plain wstring, can be null.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ShownInGUI")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string ShownInGUI
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ShownInGUI")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_ShownInGUI")]
        [param : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        set;
    }

    /// <summary>
    /// Returns the node's SpaceTimeDataAdapter as an object reference, so calls made on it also go
    /// to the server.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetAdapter")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    SpaceTimeDataAdapter GetAdapter();

    /// <summary>
    /// Name is read-only, since only _get_Name exists, so a client cannot rename a node through
    /// this contract.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Name")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Name
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Name")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    /// <summary>
    /// Unlike the Name attribute, this is an operation, so it can declare GenericUserException; the
    /// Name getter declares none.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetDisplayName")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string GetDisplayName();

    /// <summary>
    /// Read-only reference to the parent node, fetched by a fresh _get_Parent call on each access.
    /// CORBA allows a nil object reference, which arrives as null.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Parent")]
    SpaceTimeNode Parent
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Parent")]
        get;
    }

    /// <summary>
    /// Unlike Parent, ParentEdge is writable: _set_ParentEdge takes a SpaceTimeEdge object
    /// reference.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ParentEdge")]
    SpaceTimeEdge ParentEdge
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ParentEdge")]
        get;
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_ParentEdge")]
        set;
    }

    /// <summary>
    /// Returns a node reference. How far up the chain it walks is decided by the server.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetRootParent")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    SpaceTimeNode GetRootParent();

    /// <summary>
    /// The child is passed as an object reference, so the server receives the caller's existing
    /// remote node, not a serialized copy.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddChild")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void AddChild(SpaceTimeNode child);

    /// <summary>
    /// The index is a 32-bit IDL long. Its valid range, and what happens when it is out of range,
    /// are decided by the server; declared failures arrive as GenericUserException.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetChild")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    SpaceTimeNode GetChild(int index);

    /// <summary>
    /// Same as AddChild plus a position. The arguments run child first, then index.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddChildAt")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void AddChildAt(SpaceTimeNode child, int index);

    /// <summary>
    /// Looks up a child by name. The name travels as a boxed wstring, so null can be sent.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("FindChild")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    SpaceTimeNode FindChild([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string childName);

    /// <summary>
    /// Returns the count as a 32-bit IDL long.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetChildrenCount")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    int GetChildrenCount();

    /// <summary>
    /// Both name-list operations return DMArrayList rather than the boxed string[] that
    /// GetAllowedValues uses elsewhere in this file, so callers handle two different list shapes.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetUnassociatedPropertyNames")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    DMArrayList GetUnassociatedPropertyNames();

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetPropertyNames")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    DMArrayList GetPropertyNames();

    /// <summary>
    /// Edges can be reached by position through GetEdgeAt and by type string through GetEdge. This
    /// count is a 32-bit IDL long.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetEdgeCount")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    int GetEdgeCount();

    /// <summary>
    /// Local properties are enumerated by index with GetLocalProperty, while GetProperty looks one
    /// up by name. These are separate remote operations with separate round trips.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetLocalPropertyCount")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    int GetLocalPropertyCount();

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetLocalProperty")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    SpaceTimeProperty GetLocalProperty(int index);

    /// <summary>
    /// The name goes out as a boxed wstring, and the result comes back as a SpaceTimeProperty
    /// object reference.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetProperty")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    SpaceTimeProperty GetProperty([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string name);

    /// <summary>
    /// IsA is an ordinary operation of this model that takes a type name as a boxed wstring. It is
    /// not CORBA's built-in _is_a check on object references.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("IsA")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    bool IsA([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string name);

    /// <summary>
    /// Takes no arguments and returns nothing. Its only declared failure path is
    /// GenericUserException.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ResetDefaultProperties")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void ResetDefaultProperties();

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ApplyDefaultRules")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void ApplyDefaultRules();

    /// <summary>
    /// Positional counterpart of GetEdge. The index is a 32-bit IDL long, and its range is set by
    /// the server.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetEdgeAt")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    SpaceTimeEdge GetEdgeAt(int index);

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetEdge")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    SpaceTimeEdge GetEdge([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string edgeType);

    /// <summary>
    /// Both arguments are boxed wstrings, edge type first and property type second. Swapping them
    /// still compiles, so callers must keep the order.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetEdgeProperty")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    SpaceTimeProperty GetEdgeProperty([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string edgeType, [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string propertyType);

    /// <summary>
    /// The property travels as an object reference, so the server receives the caller's remote
    /// SpaceTimeProperty itself.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddProperty")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void AddProperty(SpaceTimeProperty _property);

    /// <summary>
    /// Takes the edge type string first, then the property reference, the same order as
    /// GetEdgeProperty.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddEdgeProperty")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void AddEdgeProperty([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string edgeType, SpaceTimeProperty edgeProperty);

    /// <summary>
    /// AddEdge takes an edge object, but RemoveEdge takes only an edge type string, so removal is
    /// by type, not by reference.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddEdge")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void AddEdge(SpaceTimeEdge edge);

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RemoveEdge")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void RemoveEdge([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string edgeType);

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("FlushAllScores")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void FlushAllScores();

    /// <summary>
    /// Takes no arguments and returns nothing. Its only declared failure path is
    /// GenericUserException.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Release")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void Release();

    /// <summary>
    /// Returns a 32-bit IDL long computed on the server.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetParentIndex")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    int GetParentIndex();

    /// <summary>
    /// Together with TimeSlotAt, this exposes time slots the same way children and edges are
    /// exposed: a count plus index-based access.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("TimeSlotsCount")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    int TimeSlotsCount();

    /// <summary>
    /// Returns the TimeSlot at a 32-bit index. The valid range is decided by the server.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("TimeSlotAt")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    TimeSlot TimeSlotAt(int index);
}

/// <summary>
/// SpaceTimeNodeAssociation holds four read-only boxed-string attributes and no operations. Clients
/// can only read it, and no member declares a user exception.
/// </summary>
[InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
[RepositoryIDAttribute("IDL:SpaceTime/DataModel/SpaceTimeNodeAssociation:1.0")]
public interface SpaceTimeNodeAssociation : Ch.Elca.Iiop.Idl.IIdlEntity {

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Prop")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Prop
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Prop")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    /// <summary>
    /// RequestWeight is delivered as text, not as a number, so any numeric interpretation is left
    /// to the caller.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RequestWeight")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string RequestWeight
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_RequestWeight")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RequestPref")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string RequestPref
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_RequestPref")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AssocType")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string AssocType
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_AssocType")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }
}

/// <summary>
/// SpaceTimeNodePropertyDef describes a property: read-only metadata attributes plus three query
/// operations that can raise GenericUserException.
/// </summary>
[InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
[RepositoryIDAttribute("IDL:SpaceTime/DataModel/SpaceTimeNodePropertyDef:1.0")]
public interface SpaceTimeNodePropertyDef : Ch.Elca.Iiop.Idl.IIdlEntity {

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Id")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Id
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Id")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Type")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Type
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Type")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Label")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Label
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Label")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Category")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Category
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Category")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    /// <summary>
    /// IsHidden is an IDL boolean here, unlike IsEditable below.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("IsHidden")]
    bool IsHidden
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_IsHidden")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ServiceCategory")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string ServiceCategory
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ServiceCategory")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    /// <summary>
    /// IsEditable is a boxed wstring here, whereas SpaceTimeProperty.IsEditable is an IDL boolean.
    /// Code that reads both gets text from one and a bool from the other.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("IsEditable")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string IsEditable
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_IsEditable")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("IsConference")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    bool IsConference();

    /// <summary>
    /// string[] is marshalled as a boxed sequence of wstring under the seq1_wstring repository ID.
    /// Because it is boxed, the whole array can be null.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetAllowedValues")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
    string[] GetAllowedValues();

    /// <summary>
    /// Checks a single value on the server in one round trip, instead of fetching the whole list
    /// with GetAllowedValues.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("IsAllowedValue")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    bool IsAllowedValue([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string val);
}

/// <summary>
/// SpaceTimeProperty holds a typed value. Values are read through read-only attributes such as
/// IntValue and StringValue and written through Set operations. The setters declare
/// GenericUserException, while those getters declare none.
/// </summary>
[InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
[RepositoryIDAttribute("IDL:SpaceTime/DataModel/SpaceTimeProperty:1.0")]
public interface SpaceTimeProperty : Ch.Elca.Iiop.Idl.IIdlEntity {

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Label")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Label
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Label")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Category")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Category
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Category")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ServiceCategory")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string ServiceCategory
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ServiceCategory")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    /// <summary>
    /// Read-write object reference back to a node. _set_OwnerNode passes the node by reference, not
    /// by copy.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("OwnerNode")]
    SpaceTimeNode OwnerNode
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_OwnerNode")]
        get;
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_OwnerNode")]
        set;
    }

    /// <summary>
    /// Priority is a read-write 32-bit IDL long.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Priority")]
    int Priority
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Priority")]
        get;
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Priority")]
        set;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("IsDefault")]
    bool IsDefault
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_IsDefault")]
        get;
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_IsDefault")]
        set;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("IsHidden")]
    bool IsHidden
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_IsHidden")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("IsEditable")]
    bool IsEditable
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_IsEditable")]
        get;
    }

    /// <summary>
    /// DataType and StoredDataType are read-only IDL longs with no enumeration attached in this
    /// contract.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("DataType")]
    int DataType
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_DataType")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("StoredDataType")]
    int StoredDataType
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_StoredDataType")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("IntValue")]
    int IntValue
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_IntValue")]
        get;
    }

    /// <summary>
    /// MoneyValue is a 32-bit signed int like IntValue, so it is limited to that range.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("MoneyValue")]
    int MoneyValue
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_MoneyValue")]
        get;
    }

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("StringValue")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string StringValue
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_StringValue")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
    }

    /// <summary>
    /// PropertyType is the only writable string attribute of SpaceTimeProperty. Both of its
    /// accessors carry the WStringValue box, so null can pass in either direction.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("PropertyType")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string PropertyType
    {
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_PropertyType")]
        [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_PropertyType")]
        [param : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        set;
    }

    /// <summary>
    /// Each of the three Plf getters returns its own type (CertainPlf, YUncertainPlf,
    /// UncertainPlf), and each is a separate remote operation.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetCertainPlf")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    CertainPlf GetCertainPlf();

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetYUncertainPlf")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    YUncertainPlf GetYUncertainPlf();

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetUncertainPlf")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    UncertainPlf GetUncertainPlf();

    /// <summary>
    /// Has the same mapping as SpaceTimeNodePropertyDef.GetAllowedValues: a boxed wstring sequence
    /// that may be null.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetAllowedValues")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [return : Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
    string[] GetAllowedValues();

    /// <summary>
    /// SetCertainPlf is the only Plf setter that also takes a dataType int; SetYUncertainPlf and
    /// SetUncertainPlf take only the value.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetCertainPlf")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void SetCertainPlf(CertainPlf certainPlf, int dataType);

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetYUncertainPlf")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void SetYUncertainPlf(YUncertainPlf yUncertainPlf);

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetUncertainPlf")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void SetUncertainPlf(UncertainPlf uncertainPlf);

    /// <summary>
    /// Together with SetUncertaintyData, this moves an UncertaintyDistributionData value in each
    /// direction.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetUncertaintyData")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    UncertaintyDistributionData GetUncertaintyData();

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetUncertaintyData")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void SetUncertaintyData(UncertaintyDistributionData uncertaintyData);

    /// <summary>
    /// Value writes are operations, not attribute setters, because IntValue, MoneyValue and
    /// StringValue have only getters.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetIntValue")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void SetIntValue(int value);

    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetMoneyValue")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void SetMoneyValue(int value);

    /// <summary>
    /// The value travels as a boxed wstring, so null can be sent.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetStringValue")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void SetStringValue([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string value);

    /// <summary>
    /// Takes no arguments and returns an IDL boolean computed on the server.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ContainsValue")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    bool ContainsValue();
}
}
