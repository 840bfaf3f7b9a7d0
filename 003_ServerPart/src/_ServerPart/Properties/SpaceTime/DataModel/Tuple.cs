/*
 * Abstract CORBA valuetype holding a pair of doubles, xVal and yVal, as public fields that callers
 * read and write directly.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel {
  [Serializable]
  [RepositoryID("IDL:SpaceTime/DataModel/Tuple:1.0")]
  [ImplClass("SpaceTime.DataModel.TupleImpl")]
  public abstract class Tuple: IIdlEntity
  {
     public double xVal;

     public double yVal;

     protected Tuple() {
     }
  }

} // end of namespace SpaceTime.DataModel
