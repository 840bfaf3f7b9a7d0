/*
 * Abstract CORBA valuetype RoomReservation holding a start and end time as doubles, a room id, and
 * a list of named numeric properties. The state lives in protected fields, and two of them are
 * string and double arrays boxed as the seq1_wstring and seq1_double sequences. The abstract
 * members let RoomReservationImpl expose that state. The properties are read by index:
 * PropertiesCount gives the count, and PropertyNameAt and PropertyValueAt each return one entry.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel {
  [Serializable]
  [RepositoryID("IDL:SpaceTime/DataModel/RoomReservation:1.0")]
  [ImplClass("SpaceTime.DataModel.RoomReservationImpl")]
  public abstract class RoomReservation: IIdlEntity
  {
     protected double m__startTime;

     protected double m__endTime;

     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     protected string m__roomId;

     /// <summary>
     /// Names and values sit in two separate arrays, and nothing in this class checks that their
     /// lengths match.
     /// </summary>
     [BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
     protected string[] m__propNames;

     [BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_double:1.0")]
     protected double[] m__propValues;

     [FromIdlName("StartTime")]
     public abstract double StartTime
     {
        [FromIdlName("_get_StartTime")]
        get;
     }

     [FromIdlName("EndTime")]
     public abstract double EndTime
     {
        [FromIdlName("_get_EndTime")]
        get;
     }

     [FromIdlName("RoomId")]
     [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public abstract string RoomId
     {
        [FromIdlName("_get_RoomId")]
        [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
     }

     [FromIdlName("PropertiesCount")]
     public abstract int PropertiesCount();

     [FromIdlName("PropertyNameAt")]
     [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
     public abstract string PropertyNameAt(int index);

     [FromIdlName("PropertyValueAt")]
     public abstract double PropertyValueAt(int index);

     protected RoomReservation() {
     }
  }

} // end of namespace SpaceTime.DataModel
