/*
 * Declares the remote CORBA interface for a property held by a node. It reads and writes values in
 * several forms: int, money, string, the CertainPlf, YUncertainPlf and UncertainPlf types, and
 * uncertainty distribution data. It keeps a separate set of operations for an original value and
 * exposes descriptive attributes, most of them read-only. DataType and StoredDataType report kinds
 * as plain ints whose meanings are not defined here. Each operation may raise
 * GenericUserException; no attribute declares one.
 */
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel
{
  [InterfaceType(IdlTypeInterface.ConcreteInterface)]
  [RepositoryID("IDL:SpaceTime/DataModel/SpaceTimeProperty:1.0")]
  public interface SpaceTimeProperty : IIdlEntity
  {
    /// <summary>
    /// These three calls deal with an original value apart from GetValue's, and this interface
    /// itself sets no order among them.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetOriginalValue")]
    PropertyValue GetOriginalValue();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("InitializeOriginalValue")]
    void InitializeOriginalValue();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("FlushOriginalValue")]
    void FlushOriginalValue();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetValue")]
    PropertyValue GetValue();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetCertainPlf")]
    CertainPlf GetCertainPlf();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetYUncertainPlf")]
    YUncertainPlf GetYUncertainPlf();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetUncertainPlf")]
    UncertainPlf GetUncertainPlf();

    /// <summary>
    /// Only SetCertainPlf takes a dataType int alongside the value; the two other Plf setters and
    /// SetUncertaintyData take just the value.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("SetCertainPlf")]
    void SetCertainPlf(CertainPlf certainPlf, int dataType);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("SetYUncertainPlf")]
    void SetYUncertainPlf(YUncertainPlf yUncertainPlf);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("SetUncertainPlf")]
    void SetUncertainPlf(UncertainPlf uncertainPlf);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetUncertaintyData")]
    UncertaintyDistributionData GetUncertaintyData();

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("SetUncertaintyData")]
    void SetUncertaintyData(UncertaintyDistributionData uncertaintyData);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("SetIntValue")]
    void SetIntValue(int value);

    /// <summary>
    /// SetMoneyValue takes an int just like SetIntValue; MoneyValue and IntValue read the two back
    /// through separate getters, and no unit is stated here.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("SetMoneyValue")]
    void SetMoneyValue(int value);

    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("SetStringValue")]
    void SetStringValue([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string value);

    /// <summary>
    /// Testing with ContainsValue and then calling GetValue makes two separate remote requests.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("ContainsValue")]
    bool ContainsValue();

    /// <summary>
    /// A settable link back to a SpaceTimeNode; writing it is a single _set_OwnerNode request, and
    /// nothing in this interface ties it to the node's AddProperty.
    /// </summary>
    [FromIdlName("OwnerNode")]
    SpaceTimeNode OwnerNode
    {
      [FromIdlName("_get_OwnerNode")] get;
      [FromIdlName("_set_OwnerNode")] set;
    }

    [FromIdlName("Label")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Label { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_Label")] get; }

    [FromIdlName("Category")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string Category { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_Category")] get; }

    [FromIdlName("ServiceCategory")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string ServiceCategory { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_ServiceCategory")] get; }

    /// <summary>
    /// Priority and IsDefault are the only read-write attributes besides OwnerNode and
    /// PropertyType; the rest have getters only.
    /// </summary>
    [FromIdlName("Priority")]
    int Priority
    {
      [FromIdlName("_get_Priority")] get;
      [FromIdlName("_set_Priority")] set;
    }

    [FromIdlName("IsDefault")]
    bool IsDefault
    {
      [FromIdlName("_get_IsDefault")] get;
      [FromIdlName("_set_IsDefault")] set;
    }

    /// <summary>
    /// IsHidden and IsEditable are bools here, while SpaceTimeNodePropertyDef returns IsEditable as
    /// a boxed string.
    /// </summary>
    [FromIdlName("IsHidden")]
    bool IsHidden { [FromIdlName("_get_IsHidden")] get; }

    [FromIdlName("IsEditable")]
    bool IsEditable { [FromIdlName("_get_IsEditable")] get; }

    [FromIdlName("DataType")]
    int DataType { [FromIdlName("_get_DataType")] get; }

    /// <summary>
    /// StoredDataType is a second int read separately from DataType, so one property can report two
    /// kinds.
    /// </summary>
    [FromIdlName("StoredDataType")]
    int StoredDataType { [FromIdlName("_get_StoredDataType")] get; }

    [FromIdlName("IntValue")]
    int IntValue { [FromIdlName("_get_IntValue")] get; }

    [FromIdlName("MoneyValue")]
    int MoneyValue { [FromIdlName("_get_MoneyValue")] get; }

    [FromIdlName("StringValue")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string StringValue { [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlName("_get_StringValue")] get; }

    /// <summary>
    /// The setter is declared before the getter, which has no effect in C#; each still maps to its
    /// own _set_ or _get_ operation.
    /// </summary>
    [FromIdlName("PropertyType")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string PropertyType
    {
      [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      [FromIdlName("_set_PropertyType")] set;
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      [FromIdlName("_get_PropertyType")] get;
    }

    /// <summary>
    /// Same signature and boxed sequence return as GetAllowedValues on SpaceTimeNodePropertyDef, so
    /// a null array can come back.
    /// </summary>
    [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
    [FromIdlName("GetAllowedValues")]
    [return: BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
    string[] GetAllowedValues();
  }
}
