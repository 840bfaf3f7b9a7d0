/*
 * Abstract CORBA valuetype ResourceItem holding an id, a name, an int cost type and a list of
 * service names. The strings travel as boxed wide strings, and the service array travels as the
 * seq1_wstring sequence, whose string[] constructor converts the array to WStringValue boxes. Id,
 * Name and CostType are read-only abstract properties. The services are reached by index through
 * ServicesCount and ServiceAt, so ResourceItemImpl decides how an out-of-range index is handled.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel.VendorOrders {
  [Serializable]
  [RepositoryID("IDL:SpaceTime/DataModel/VendorOrders/ResourceItem:1.0")]
  [ImplClass("SpaceTime.DataModel.VendorOrders.ResourceItemImpl")]
  public abstract class ResourceItem: IIdlEntity
  {
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     protected string m__id;

     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     protected string m__name;

     protected int m__costType;

     [BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
     protected string[] m__services;

     [FromIdlName("Id")]
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public abstract string Id
     {
        [FromIdlName("_get_Id")]
        [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
     }

     [FromIdlName("Name")]
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public abstract string Name
     {
        [FromIdlName("_get_Name")]
        [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
     }

     [FromIdlName("CostType")]
     public abstract int CostType
     {
        [FromIdlName("_get_CostType")]
        get;
     }

     [FromIdlName("ServicesCount")]
     public abstract int ServicesCount();

     [FromIdlName("ServiceAt")]
     [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public abstract string ServiceAt(int index);

     protected ResourceItem() {
     }
  }

} // end of namespace SpaceTime.DataModel.VendorOrders
