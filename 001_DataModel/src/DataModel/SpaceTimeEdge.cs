/*
 * Declares the remote contract for one edge of the space-time model, mapped from IDL through
 * IIOP.NET attributes. An edge holds properties, reached by count and index or looked up by a type
 * string. It also carries writable Type and Target strings, with each accessor mapped to its IDL
 * _get_ or _set_ name.
 */
namespace SpaceTime.DataModel {
using System;
using Ch.Elca.Iiop;
using Ch.Elca.Iiop.Idl;
[InterfaceType(Ch.Elca.Iiop.Idl.IdlTypeInterface.AbstractInterface)]
[RepositoryID("IDL:SpaceTime/DataModel/SpaceTimeEdge:1.0")]
public interface SpaceTimeEdge : IIdlEntity {
    [FromIdlName("AddProperty")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void AddProperty(SpaceTimeProperty _property);
    [FromIdlName("GetPropertyCount")]
    [ThrowsIdlException(typeof(GenericUserException))]
    int GetPropertyCount();
    [FromIdlName("GetPropertyAt")]
    [ThrowsIdlException(typeof(GenericUserException))]
    SpaceTimeProperty GetPropertyAt(int index);
    /// <summary>
    /// The lookup key is the property type as a boxed wide string, the same kind of string
    /// CreateProperty on the adapter receives.
    /// </summary>
    [FromIdlName("GetProperty")]
    [ThrowsIdlException(typeof(GenericUserException))]
    SpaceTimeProperty GetProperty([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string type);
    [FromIdlName("Type")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Type
    { [FromIdlName("_get_Type")]
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      get;
      [FromIdlName("_set_Type")]
      [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      set;
    }
    [FromIdlName("Target")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Target
    { [FromIdlName("_get_Target")]
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      get;
      [FromIdlName("_set_Target")]
      [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      set;
    }
}
}
