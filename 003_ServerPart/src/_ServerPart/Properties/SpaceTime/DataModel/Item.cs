/*
 * Abstract CORBA valuetype Item holding an uncertainty value and low, high and nominal strings.
 * The four protected fields are the state sent over IIOP, and the three strings travel as boxed
 * wide strings. The public read-only properties are abstract, so ItemImpl, named by ImplClass,
 * decides what each one returns. FromIdlName ties each property and its getter to the IDL
 * attribute name and its _get_ accessor.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel {
  [Serializable]
  [RepositoryID("IDL:SpaceTime/DataModel/Item:1.0")]
  [ImplClass("SpaceTime.DataModel.ItemImpl")]
  public abstract class Item: IIdlEntity
  {
     /// <summary>
     /// Protected, so subclasses can reach it; no code in this class assigns this field or the
     /// three strings below.
     /// </summary>
     protected float m__uncertainty;

     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     protected string m__low;

     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     protected string m__high;

     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     protected string m__nominal;

     [FromIdlName("Uncertainty")]
     public abstract float Uncertainty
     {
        [FromIdlName("_get_Uncertainty")]
        get;
     }

     [FromIdlName("Low")]
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public abstract string Low
     {
        [FromIdlName("_get_Low")]
        [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
     }

     [FromIdlName("High")]
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public abstract string High
     {
        [FromIdlName("_get_High")]
        [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
     }

     [FromIdlName("Nominal")]
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public abstract string Nominal
     {
        [FromIdlName("_get_Nominal")]
        [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
     }

     protected Item() {
     }
  }

} // end of namespace SpaceTime.DataModel
