/*
 * Abstract CORBA valuetype RoomRequest that carries only state: an event id and a configuration as
 * boxed wide strings, a 64-bit duration, low and high capacity ints, a gain and a start
 * preference. There are no accessors here, so only RoomRequestImpl or another subclass can read
 * the protected fields.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel {
  [Serializable]
  [RepositoryID("IDL:SpaceTime/DataModel/RoomRequest:1.0")]
  [ImplClass("SpaceTime.DataModel.RoomRequestImpl")]
  public abstract class RoomRequest: IIdlEntity
  {
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     protected string m__eventId;

     protected long m__duration;

     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     protected string m__configuration;

     protected int m__capacity_low;

     protected int m__capacity_high;

     protected double m__gain;

     protected CertainPlf m__startPref;

     protected RoomRequest() {
     }
  }

} // end of namespace SpaceTime.DataModel
