/*
 * Abstract CORBA valuetype PreOrder in the VendorOrders module: an event id and a service name as
 * boxed wide strings, plus an int count. No code here assigns the protected fields. Readers go
 * through EventId, Service and Count, which are read-only, abstract and implemented by
 * PreOrderImpl. FromIdlName binds each getter to its IDL _get_ accessor name.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel.VendorOrders {
  [Serializable]
  [RepositoryID("IDL:SpaceTime/DataModel/VendorOrders/PreOrder:1.0")]
  [ImplClass("SpaceTime.DataModel.VendorOrders.PreOrderImpl")]
  public abstract class PreOrder: IIdlEntity
  {
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     protected string m__eventId;

     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     protected string m__service;

     protected int m__count;

     [FromIdlName("EventId")]
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public abstract string EventId
     {
        [FromIdlName("_get_EventId")]
        [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
     }

     [FromIdlName("Service")]
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public abstract string Service
     {
        [FromIdlName("_get_Service")]
        [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
     }

     [FromIdlName("Count")]
     public abstract int Count
     {
        [FromIdlName("_get_Count")]
        get;
     }

     protected PreOrder() {
     }
  }

} // end of namespace SpaceTime.DataModel.VendorOrders
