/*
 * Abstract CORBA valuetype with two public string fields, an item id and a cost, both boxed wide
 * strings. It is a separate type from SpaceTime.DataModel.Tuple, with its own namespace and
 * repository id.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel.VendorOrders {
  [Serializable]
  [RepositoryID("IDL:SpaceTime/DataModel/VendorOrders/Tuple:1.0")]
  [ImplClass("SpaceTime.DataModel.VendorOrders.TupleImpl")]
  public abstract class Tuple: IIdlEntity
  {
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public string itemId;

     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public string cost;

     protected Tuple() {
     }
  }

} // end of namespace SpaceTime.DataModel.VendorOrders
