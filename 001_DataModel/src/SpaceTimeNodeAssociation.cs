/*
 * Declares a remote CORBA interface, SpaceTimeNodeAssociation, whose only members are four
 * read-only string attributes, each fetched over IIOP by its own _get_ operation. All four are
 * boxed WStringValue, so any of them can come back null, and nothing in this interface changes
 * them.
 */
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel
{
  [InterfaceType(IdlTypeInterface.ConcreteInterface)]
  [RepositoryID("IDL:SpaceTime/DataModel/SpaceTimeNodeAssociation:1.0")]
  public interface SpaceTimeNodeAssociation : IIdlEntity
  {
    [FromIdlName("Prop")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Prop { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_Prop")] get; }

    [FromIdlName("RequestWeight")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string RequestWeight { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_RequestWeight")] get; }

    [FromIdlName("RequestPref")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string RequestPref { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_RequestPref")] get; }

    [FromIdlName("AssocType")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string AssocType { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_AssocType")] get; }
  }
}
