/*
 * Declares the remote CORBA interface a client uses to ask for rooms for events, read back the
 * current room requests and submit a reservation. The Ch.Elca.Iiop attributes fix each call's IDL
 * name and wire encoding.
 */
namespace SpaceTime.DataModel {
  [Ch.Elca.Iiop.Idl.InterfaceType(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
  [Ch.Elca.Iiop.Idl.RepositoryID("IDL:SpaceTime/DataModel/RoomRequestor:1.0")]
  public interface RoomRequestor : Ch.Elca.Iiop.Idl.IIdlEntity {
    [Ch.Elca.Iiop.Idl.FromIdlName("RequestRooms")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlException(typeof(global::Ch.Elca.Iiop.GenericUserException))]
    System.Boolean RequestRooms([Ch.Elca.Iiop.Idl.BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")] System.String[] eventIds, [Ch.Elca.Iiop.Idl.BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_double:1.0")] System.Double[] expectedGains);
    [Ch.Elca.Iiop.Idl.FromIdlName("GetRoomRequests")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlException(typeof(global::Ch.Elca.Iiop.GenericUserException))]
    [return : Ch.Elca.Iiop.Idl.BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_roomRequest:1.0")]
    global::SpaceTime.DataModel.RoomRequest[] GetRoomRequests();
    [Ch.Elca.Iiop.Idl.FromIdlName("SubmitRoomReservation")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlException(typeof(global::Ch.Elca.Iiop.GenericUserException))]
    void SubmitRoomReservation(global::SpaceTime.DataModel.RoomReservation reservation);
  }
}
