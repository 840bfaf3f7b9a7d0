/*
 * Declares the remote CORBA interface for a node property definition: read-only descriptive
 * attributes plus three operations about its values. Each attribute is read by a separate _get_
 * request that declares no user exception, while the operations may raise GenericUserException.
 * Strings are boxed WStringValue, so nulls can cross the wire.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel
{
  [InterfaceType(IdlTypeInterface.ConcreteInterface)]
  [RepositoryID("IDL:SpaceTime/DataModel/SpaceTimeNodePropertyDef:1.0")]
  public interface SpaceTimeNodePropertyDef : IIdlEntity
  {
    [FromIdlName("Id")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Id { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_Id")] get; }

    [FromIdlName("Type")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Type { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_Type")] get; }

    [FromIdlName("Label")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Label { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_Label")] get; }

    [FromIdlName("Category")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Category { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_Category")] get; }

    [FromIdlName("IsHidden")]
    bool IsHidden { [FromIdlName("_get_IsHidden")] get; }

    [FromIdlName("ServiceCategory")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string ServiceCategory { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_ServiceCategory")] get; }

    /// <summary>
    /// IsEditable is a boxed string here, not the bool that SpaceTimeProperty exposes, so callers
    /// receive text that may be null rather than a flag.
    /// </summary>
    [FromIdlName("IsEditable")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string IsEditable { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_IsEditable")] get; }

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("IsConference")]
    bool IsConference();

    /// <summary>
    /// The string array is marshalled as a boxed sequence valuetype, so a null array can come back;
    /// IsAllowedValue tests a single candidate in one call instead of fetching the whole list.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetAllowedValues")]
    [return: BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
    string[] GetAllowedValues();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("IsAllowedValue")]
    bool IsAllowedValue([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string val);
  }
}
