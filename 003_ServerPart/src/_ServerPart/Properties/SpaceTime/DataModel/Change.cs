/*
 * Abstract CORBA valuetype Change with two public fields: a source id sent as a boxed wide string
 * and an int change type. ChangeImpl is named as its concrete class.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel {
  [Serializable]
  [RepositoryID("IDL:SpaceTime/DataModel/Change:1.0")]
  [ImplClass("SpaceTime.DataModel.ChangeImpl")]
  public abstract class Change: IIdlEntity
  {
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public string _sourceId;

     public int _changeType;

     protected Change() {
     }
  }

} // end of namespace SpaceTime.DataModel
