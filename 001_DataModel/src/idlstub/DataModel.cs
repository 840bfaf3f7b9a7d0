/*
 * Declares CORBA value types for vendor orders in the form IIOP.NET expects. Each class is
 * abstract, keeps its marshalled state in protected fields, and exposes that state through
 * abstract read-only properties that the class named in ImplClass has to implement. When a value
 * arrives over IIOP, the runtime creates that implementation class and fills the protected fields,
 * and callers then read them through the getters. RepositoryID ties each class to its IDL name, so
 * it has to match the IDL used by the peer.
 */
namespace SpaceTime.DataModel.VendorOrders {
  using System;
  using Ch.Elca.Iiop.Idl;

  /// <summary>
  /// ImplClass is resolved by name at run time, so renaming or moving OrderImpl without changing
  /// this string stops Order values from being unmarshalled; Serializable also lets ordinary .NET
  /// serialization handle the type.
  /// </summary>
  [Serializable()]
  [ImplClass("SpaceTime.DataModel.VendorOrders.OrderImpl")]
  [RepositoryID("IDL:SpaceTime/DataModel/VendorOrders/Order:1.0")]
  public abstract class Order : IIdlEntity  {
    /// <summary>
    /// Being protected, the constructor can only be called by subclasses, such as the
    /// implementation class.
    /// </summary>
    protected Order() {}
    /// <summary>
    /// FromIdlName maps the property to the IDL attribute name, and WStringValue marks the string
    /// as a boxed wide string, which, unlike a plain IDL wstring, can be null on the wire.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("EventId")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    public abstract string EventId {
         // _get_EventId is the IDL operation name for reading the attribute, which is how a remote
         // read of it reaches this getter.
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_EventId")]
         [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         get;
    }
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Service")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    public abstract string Service {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Service")]
         [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         get;
    }
    /// <summary>
    /// Count is a plain IDL long with no boxing, so it is never null and defaults to 0.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Count")]
    public abstract int Count {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Count")]
         get;
    }
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("VendorId")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    public abstract string VendorId {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_VendorId")]
         [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         get;
    }
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ItemId")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    public abstract string ItemId {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ItemId")]
         [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         get;
    }
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Cost")]
    public abstract int Cost {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Cost")]
         get;
    }
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RoomId")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    public abstract string RoomId {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_RoomId")]
         [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         get;
    }
    /// <summary>
    /// StartTime and Id are 64-bit IDL long long values, while Duration and Cost are 32-bit.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("StartTime")]
    public abstract long StartTime {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_StartTime")]
         get;
    }
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Duration")]
    public abstract int Duration {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Duration")]
         get;
    }
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ExternalId")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    public abstract string ExternalId {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ExternalId")]
         [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         get;
    }
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("URL")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    public abstract string URL {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_URL")]
         [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         get;
    }
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Id")]
    public abstract long Id {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Id")]
         get;
    }
    /// <summary>
    /// These protected fields are the state that travels with the value, and each string field
    /// carries the same boxed wide string mapping as its property.
    /// </summary>
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    protected string /*String*/ m__eventId;
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    protected string /*String*/ m__service;
    protected int m__count;
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    protected string /*String*/ m__vendorId;
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    protected string /*String*/ m__itemId;
    protected int m__cost;
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    protected string /*String*/ m__roomId;
    protected long m__startTime;
    protected int m__duration;
    protected long m__id;
    /// <summary>
    /// This field's name differs from the ExternalId property, and nothing here links the two; the
    /// implementing class decides which field each getter returns.
    /// </summary>
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    protected string /*String*/ m__externId;
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    protected string /*String*/ m__url;
  }
}

namespace SpaceTime.DataModel.VendorOrders {
  using System;
  using Ch.Elca.Iiop.Idl;

  /// <summary>
  /// OrderBase declares only EventId and Service, with the same fields as the first two of Order,
  /// but it has its own repository ID and Order does not derive from it, so neither can be passed
  /// where the other is expected.
  /// </summary>
  [Serializable()]
  [ImplClass("SpaceTime.DataModel.VendorOrders.OrderBaseImpl")]
  [RepositoryID("IDL:SpaceTime/DataModel/VendorOrders/OrderBase:1.0")]
  public abstract class OrderBase : IIdlEntity  {
    /// <summary>
    /// As with Order, only subclasses can call this constructor.
    /// </summary>
    protected OrderBase() {}
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("EventId")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    public abstract string EventId {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_EventId")]
         [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         get;
    }
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Service")]
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    public abstract string Service {
         [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Service")]
         [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         get;
    }
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    protected string /*String*/ m__eventId;
    [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    protected string /*String*/ m__service;
  }
}
