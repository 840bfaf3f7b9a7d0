/*
 * Declares a CORBA valuetype that carries an event id and a service name. Both are sent as boxed
 * wide strings, so either may be null. A concrete subclass fills the protected fields and returns
 * them from the read-only getters.
 */
namespace SpaceTime.DataModel.VendorOrders
{
   using System;
   using Ch.Elca.Iiop.Idl;
   
   
   /// <summary>
   /// Peers match on the repository id. ImplClassAttribute names the concrete class that the
   /// IIOP.NET runtime creates when a value of this type arrives.
   /// </summary>
   [RepositoryIDAttribute("IDL:SpaceTime/DataModel/VendorOrders/OrderBase:1.0")]
   [ImplClassAttribute("SpaceTime.DataModel.VendorOrders.OrderBaseImpl")]
   [Serializable()]
   public abstract class OrderBase : IIdlEntity
   {
      
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      protected string m__eventId;
      
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      protected string m__service;
      
      [FromIdlNameAttribute("EventId")]
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      public abstract string EventId
      {
         [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         [FromIdlNameAttribute("_get_EventId")]
         get;
      }
      
      [FromIdlNameAttribute("Service")]
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      public abstract string Service
      {
         [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         [FromIdlNameAttribute("_get_Service")]
         get;
      }
   }
}
