/*
 * Abstract CORBA valuetype ResourceFunction that pairs an event id and a service name with two
 * CertainPlf values, one for score and one for cost. Each protected field has a matching read-only
 * abstract property, so ResourceFunctionImpl decides what each getter returns. The two strings
 * cross IIOP as boxed wide strings, while the CertainPlf members are marshalled as their own
 * valuetype.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel.VendorOrders {
  [Serializable]
  [RepositoryID("IDL:SpaceTime/DataModel/VendorOrders/ResourceFunction:1.0")]
  [ImplClass("SpaceTime.DataModel.VendorOrders.ResourceFunctionImpl")]
  public abstract class ResourceFunction: IIdlEntity
  {
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     protected string m__eventId;

     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     protected string m__service;

     protected SpaceTime.DataModel.CertainPlf m__scorePlf;

     protected SpaceTime.DataModel.CertainPlf m__costPlf;

     /// <summary>
     /// The BoxedValue mapping appears both on the property and on its getter's return value, so
     /// the IDL attribute and its accessor both use the boxed wide-string type.
     /// </summary>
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

     [FromIdlName("ScorePlf")]
     public abstract SpaceTime.DataModel.CertainPlf ScorePlf
     {
        [FromIdlName("_get_ScorePlf")]
        get;
     }

     [FromIdlName("CostPlf")]
     public abstract SpaceTime.DataModel.CertainPlf CostPlf
     {
        [FromIdlName("_get_CostPlf")]
        get;
     }

     protected ResourceFunction() {
     }
  }

} // end of namespace SpaceTime.DataModel.VendorOrders
