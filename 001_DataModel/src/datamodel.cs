/*
 * Declares the types that the Ch.Elca.Iiop (IIOP.NET) channel marshals over IIOP: SpaceTime value
 * types, CORBA interface-repository description structs, and boxed-array wrappers. The attributes
 * carry all of the wire mapping. RepositoryID ties each CLR type to its IDL identity. ImplClass
 * names the concrete class the runtime builds when it unmarshals an abstract value type.
 * BoxedValue, IdlSequence, WideChar, StringValue and ObjectIdlType set how each field is encoded.
 * Field types, attributes and repository ids here must match the IDL on the other side.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel {

  /// <summary>
  /// Abstract value type: the concrete class named in ImplClass supplies the method bodies, and the
  /// runtime builds that class when it receives this repository id, so the two must stay in step.
  /// </summary>
  [Serializable()]
  [ImplClass("SpaceTime.DataModel.CertainPlfImpl")]
  [RepositoryID("IDL:SpaceTime/DataModel/CertainPlf:1.0")]
  public abstract class CertainPlf : IIdlEntity {
    /// <summary>
    /// Marshalled as the boxed seq1_double value type declared below rather than as a plain
    /// sequence, so the repository id here must match that class's RepositoryID.
    /// </summary>
    [BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_double:1.0")]
    protected double[] m__data;

    /// <summary>
    /// FromIdlName keeps the IDL operation name for the wire, so renaming the CLR method alone does
    /// not change what remote peers call.
    /// </summary>
    [FromIdlName("AddPoint")]
    public abstract void AddPoint(double x, double y);
    [FromIdlName("Size")]
    public abstract int Size();
    [FromIdlName("GetX")]
    public abstract double GetX(int index);
    [FromIdlName("GetY")]
    public abstract double GetY(int index);
    [FromIdlName("GetMaxY")]
    public abstract double GetMaxY();
    [FromIdlName("GetMax")]
    public abstract Tuple GetMax();
    [FromIdlName("GetYatX")]
    public abstract double GetYatX(double x);

    /// <summary>
    /// Protected so only subclasses such as the ImplClass can create instances, which the
    /// unmarshaller needs in order to build the value.
    /// </summary>
    protected CertainPlf()
    { }
  }

  /// <summary>
  /// Unlike the other SpaceTime value types, its state is public fields, so callers read and write
  /// them directly with no accessor methods.
  /// </summary>
  [Serializable()]
  [ImplClass("SpaceTime.DataModel.SpaceTimeEventImpl")]
  [RepositoryID("IDL:SpaceTime/DataModel/SpaceTimeEvent:1.0")]
  public abstract class SpaceTimeEvent : IIdlEntity {
    public int _eventID;
    /// <summary>
    /// Boxed as WStringValue rather than sent as a plain wide string, which lets a null reference
    /// go over the wire.
    /// </summary>
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    public string _value;

    protected SpaceTimeEvent()
    { }
  }
}

namespace omg.org.CORBA.Contained_package {

  /// <summary>
  /// The IDL Description nested in Contained; the _package namespace keeps it apart from the
  /// Container Description further down, which has the same name.
  /// </summary>
  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/Contained/Description:1.0")]
  public struct Description : IIdlEntity {
    public DefinitionKind kind;
    /// <summary>
    /// Encoded as an IDL any, so the value's type code travels with it and the receiver gets back
    /// whatever CLR type that type code maps to.
    /// </summary>
    [ObjectIdlType(IdlTypeObject.Any)]
    public object value;

    public Description(DefinitionKind kind, object value)
    {
      this.kind = kind;
      this.value = value;
    }
  }
}

namespace omg.org.CORBA {

  /// <summary>
  /// Struct fields use LayoutKind.Auto, so the CLR may reorder them in memory; that has no effect
  /// on the IIOP encoding the attributes describe.
  /// </summary>
  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/UnionMember:1.0")]
  public struct UnionMember : IIdlEntity {
    /// <summary>
    /// WideChar(false) with StringValue marks a narrow IDL string sent inline, not a boxed string
    /// value, so no boxed null can be sent for it.
    /// </summary>
    [WideChar(false)]
    [StringValue]
    public string name;
    [ObjectIdlType(IdlTypeObject.Any)]
    public object label;
    public TypeCode type;
    public IDLType type_def;

    public UnionMember(string name, object label, TypeCode type, IDLType type_def)
    {
      this.name = name;
      this.label = label;
      this.type = type;
      this.type_def = type_def;
    }
  }

  /// <summary>
  /// Holds only an IDL constant; the private constructor stops instances, and callers read
  /// ConstVal.
  /// </summary>
  [RepositoryID("IDL:omg.org/CORBA/PRIVATE_MEMBER:1.0")]
  public sealed class PRIVATE_MEMBER : IIdlEntity {
    /// <summary>
    /// 0 here against 1 in PUBLIC_MEMBER; code that compares a member's visibility against these
    /// must use ConstVal, not its own literals.
    /// </summary>
    public const short ConstVal = 0;

    private PRIVATE_MEMBER()
    { }
  }

  [RepositoryID("IDL:omg.org/CORBA/PUBLIC_MEMBER:1.0")]
  public sealed class PUBLIC_MEMBER : IIdlEntity {
    public const short ConstVal = 1;

    private PUBLIC_MEMBER()
    { }
  }

  /// <summary>
  /// One initializer of a value type, described by its member list.
  /// </summary>
  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/Initializer:1.0")]
  public struct Initializer : IIdlEntity {
    /// <summary>
    /// Bound 0 marks an unbounded sequence, so the array may be of any length, including empty.
    /// </summary>
    [IdlSequence(0)]
    public StructMember[] members;

    public Initializer(StructMember[] members)
    {
      this.members = members;
    }
  }
}

namespace omg.org.CORBA.Container_package {

  /// <summary>
  /// Same IDL name as the Contained Description, but this one also carries the Contained object
  /// reference it describes.
  /// </summary>
  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/Container/Description:1.0")]
  public struct Description : IIdlEntity {
    public Contained contained_object;
    public DefinitionKind kind;
    [ObjectIdlType(IdlTypeObject.Any)]
    public object value;

    public Description(Contained contained_object, DefinitionKind kind, object value)
    {
      this.contained_object = contained_object;
      this.kind = kind;
      this.value = value;
    }
  }
}

namespace omg.org.CORBA {

  /// <summary>
  /// The four narrow-string fields here (name, id, defined_in, version) begin every repository
  /// description struct below, in that order.
  /// </summary>
  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/ModuleDescription:1.0")]
  public struct ModuleDescription : IIdlEntity {
    [WideChar(false)]
    [StringValue]
    public string name;
    [WideChar(false)]
    [StringValue]
    public string id;
    [WideChar(false)]
    [StringValue]
    public string defined_in;
    [WideChar(false)]
    [StringValue]
    public string version;

    public ModuleDescription(string name, string id, string defined_in, string version)
    {
      this.name = name;
      this.id = id;
      this.defined_in = defined_in;
      this.version = version;
    }
  }

  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/ConstantDescription:1.0")]
  public struct ConstantDescription : IIdlEntity {
    [WideChar(false)]
    [StringValue]
    public string name;
    [WideChar(false)]
    [StringValue]
    public string id;
    [WideChar(false)]
    [StringValue]
    public string defined_in;
    [WideChar(false)]
    [StringValue]
    public string version;
    /// <summary>
    /// With the any-typed value below, this type code says how the constant's value is to be read.
    /// </summary>
    public TypeCode type;
    [ObjectIdlType(IdlTypeObject.Any)]
    public object value;

    public ConstantDescription(string name, string id, string defined_in, string version, TypeCode type, object value)
    {
      this.name = name;
      this.id = id;
      this.defined_in = defined_in;
      this.version = version;
      this.type = type;
      this.value = value;
    }
  }

  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/TypeDescription:1.0")]
  public struct TypeDescription : IIdlEntity {
    [WideChar(false)]
    [StringValue]
    public string name;
    [WideChar(false)]
    [StringValue]
    public string id;
    [WideChar(false)]
    [StringValue]
    public string defined_in;
    [WideChar(false)]
    [StringValue]
    public string version;
    public TypeCode type;

    public TypeDescription(string name, string id, string defined_in, string version, TypeCode type)
    {
      this.name = name;
      this.id = id;
      this.defined_in = defined_in;
      this.version = version;
      this.type = type;
    }
  }

  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/ExceptionDescription:1.0")]
  public struct ExceptionDescription : IIdlEntity {
    [WideChar(false)]
    [StringValue]
    public string name;
    [WideChar(false)]
    [StringValue]
    public string id;
    [WideChar(false)]
    [StringValue]
    public string defined_in;
    [WideChar(false)]
    [StringValue]
    public string version;
    public TypeCode type;

    public ExceptionDescription(string name, string id, string defined_in, string version, TypeCode type)
    {
      this.name = name;
      this.id = id;
      this.defined_in = defined_in;
      this.version = version;
      this.type = type;
    }
  }

  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/AttributeDescription:1.0")]
  public struct AttributeDescription : IIdlEntity {
    [WideChar(false)]
    [StringValue]
    public string name;
    [WideChar(false)]
    [StringValue]
    public string id;
    [WideChar(false)]
    [StringValue]
    public string defined_in;
    [WideChar(false)]
    [StringValue]
    public string version;
    public TypeCode type;
    public AttributeMode mode;

    public AttributeDescription(string name, string id, string defined_in, string version, TypeCode type, AttributeMode mode)
    {
      this.name = name;
      this.id = id;
      this.defined_in = defined_in;
      this.version = version;
      this.type = type;
      this.mode = mode;
    }
  }

  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/ParameterDescription:1.0")]
  public struct ParameterDescription : IIdlEntity {
    [WideChar(false)]
    [StringValue]
    public string name;
    public TypeCode type;
    public IDLType type_def;
    public ParameterMode mode;

    public ParameterDescription(string name, TypeCode type, IDLType type_def, ParameterMode mode)
    {
      this.name = name;
      this.type = type;
      this.type_def = type_def;
      this.mode = mode;
    }
  }

  /// <summary>
  /// Describes one operation; the three array fields are unbounded sequences and may be empty.
  /// </summary>
  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/OperationDescription:1.0")]
  public struct OperationDescription : IIdlEntity {
    [WideChar(false)]
    [StringValue]
    public string name;
    [WideChar(false)]
    [StringValue]
    public string id;
    [WideChar(false)]
    [StringValue]
    public string defined_in;
    [WideChar(false)]
    [StringValue]
    public string version;
    public TypeCode result;
    public OperationMode mode;
    /// <summary>
    /// The attributes apply to each element, so every context name is sent as a narrow inline
    /// string.
    /// </summary>
    [WideChar(false)]
    [StringValue]
    [IdlSequence(0)]
    public string[] contexts;
    [IdlSequence(0)]
    public ParameterDescription[] parameters;
    [IdlSequence(0)]
    public ExceptionDescription[] exceptions;

    public OperationDescription(string name, string id, string defined_in, string version, TypeCode result, OperationMode mode, string[] contexts, ParameterDescription[] parameters, ExceptionDescription[] exceptions)
    {
      this.name = name;
      this.id = id;
      this.defined_in = defined_in;
      this.version = version;
      this.result = result;
      this.mode = mode;
      this.contexts = contexts;
      this.parameters = parameters;
      this.exceptions = exceptions;
    }
  }
}

namespace omg.org.CORBA.InterfaceDef_package {

  /// <summary>
  /// The full form of an interface description: it adds operations, attributes, the abstract flag
  /// and a type code to the fields that InterfaceDescription carries.
  /// </summary>
  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/InterfaceDef/FullInterfaceDescription:1.0")]
  public struct FullInterfaceDescription : IIdlEntity {
    [WideChar(false)]
    [StringValue]
    public string name;
    [WideChar(false)]
    [StringValue]
    public string id;
    [WideChar(false)]
    [StringValue]
    public string defined_in;
    [WideChar(false)]
    [StringValue]
    public string version;
    public bool is_abstract;
    [IdlSequence(0)]
    public OperationDescription[] operations;
    [IdlSequence(0)]
    public AttributeDescription[] attributes;
    /// <summary>
    /// Base interfaces are listed as strings, not as object references, so no further remote lookup
    /// is needed to read them.
    /// </summary>
    [IdlSequence(0)]
    [WideChar(false)]
    [StringValue]
    public string[] base_interfaces;
    public TypeCode type;

    public FullInterfaceDescription(string name, string id, string defined_in, string version, bool is_abstract, OperationDescription[] operations, AttributeDescription[] attributes, string[] base_interfaces, TypeCode type)
    {
      this.name = name;
      this.id = id;
      this.defined_in = defined_in;
      this.version = version;
      this.is_abstract = is_abstract;
      this.operations = operations;
      this.attributes = attributes;
      this.base_interfaces = base_interfaces;
      this.type = type;
    }
  }
}

namespace omg.org.CORBA {

  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/InterfaceDescription:1.0")]
  public struct InterfaceDescription : IIdlEntity {
    [WideChar(false)]
    [StringValue]
    public string name;
    [WideChar(false)]
    [StringValue]
    public string id;
    [WideChar(false)]
    [StringValue]
    public string defined_in;
    [WideChar(false)]
    [StringValue]
    public string version;
    [StringValue]
    [IdlSequence(0)]
    [WideChar(false)]
    public string[] base_interfaces;

    public InterfaceDescription(string name, string id, string defined_in, string version, string[] base_interfaces)
    {
      this.name = name;
      this.id = id;
      this.defined_in = defined_in;
      this.version = version;
      this.base_interfaces = base_interfaces;
    }
  }
}

namespace omg.org.CORBA.ValueDef_package {

  /// <summary>
  /// The largest description struct; the constructor sets its sixteen fields in declaration order,
  /// so adding a field means changing both.
  /// </summary>
  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/ValueDef/FullValueDescription:1.0")]
  public struct FullValueDescription : IIdlEntity {
    [WideChar(false)]
    [StringValue]
    public string name;
    [WideChar(false)]
    [StringValue]
    public string id;
    public bool is_abstract;
    public bool is_custom;
    public byte flags;
    [WideChar(false)]
    [StringValue]
    public string defined_in;
    [WideChar(false)]
    [StringValue]
    public string version;
    [IdlSequence(0)]
    public OperationDescription[] operations;
    [IdlSequence(0)]
    public AttributeDescription[] attributes;
    [IdlSequence(0)]
    public ValueMember[] members;
    [IdlSequence(0)]
    public Initializer[] initializers;
    [WideChar(false)]
    [StringValue]
    [IdlSequence(0)]
    public string[] supported_interfaces;
    [WideChar(false)]
    [IdlSequence(0)]
    [StringValue]
    public string[] abstract_base_values;
    /// <summary>
    /// Sent as a plain boolean; its meaning is defined by the IDL on the other side, not by
    /// anything here.
    /// </summary>
    public bool has_safe_base;
    [WideChar(false)]
    [StringValue]
    public string base_value;
    public TypeCode type;

    public FullValueDescription(string name, string id, bool is_abstract, bool is_custom, byte flags, string defined_in, string version, OperationDescription[] operations, AttributeDescription[] attributes, ValueMember[] members, Initializer[] initializers, string[] supported_interfaces, string[] abstract_base_values, bool has_safe_base, string base_value, TypeCode type)
    {
      this.name = name;
      this.id = id;
      this.is_abstract = is_abstract;
      this.is_custom = is_custom;
      this.flags = flags;
      this.defined_in = defined_in;
      this.version = version;
      this.operations = operations;
      this.attributes = attributes;
      this.members = members;
      this.initializers = initializers;
      this.supported_interfaces = supported_interfaces;
      this.abstract_base_values = abstract_base_values;
      this.has_safe_base = has_safe_base;
      this.base_value = base_value;
      this.type = type;
    }
  }
}

namespace omg.org.CORBA {

  /// <summary>
  /// The short form of FullValueDescription: it keeps the identity, flags and base-value fields and
  /// drops operations, attributes, members, initializers and the type code.
  /// </summary>
  [Serializable()]
  [StructLayout(LayoutKind.Auto)]
  [IdlStruct]
  [RepositoryID("IDL:omg.org/CORBA/ValueDescription:1.0")]
  public struct ValueDescription : IIdlEntity {
    [WideChar(false)]
    [StringValue]
    public string name;
    [WideChar(false)]
    [StringValue]
    public string id;
    public bool is_abstract;
    public bool is_custom;
    public byte flags;
    [WideChar(false)]
    [StringValue]
    public string defined_in;
    [WideChar(false)]
    [StringValue]
    public string version;
    [StringValue]
    [IdlSequence(0)]
    [WideChar(false)]
    public string[] supported_interfaces;
    [StringValue]
    [WideChar(false)]
    [IdlSequence(0)]
    public string[] abstract_base_values;
    public bool has_safe_base;
    [WideChar(false)]
    [StringValue]
    public string base_value;

    public ValueDescription(string name, string id, bool is_abstract, bool is_custom, byte flags, string defined_in, string version, string[] supported_interfaces, string[] abstract_base_values, bool has_safe_base, string base_value)
    {
      this.name = name;
      this.id = id;
      this.is_abstract = is_abstract;
      this.is_custom = is_custom;
      this.flags = flags;
      this.defined_in = defined_in;
      this.version = version;
      this.supported_interfaces = supported_interfaces;
      this.abstract_base_values = abstract_base_values;
      this.has_safe_base = has_safe_base;
      this.base_value = base_value;
    }
  }
}

namespace SpaceTime.DataModel {

  /// <summary>
  /// Abstract value type whose protected fields are the state that goes over the wire; the
  /// read-only properties are implemented by the ImplClass.
  /// </summary>
  [Serializable()]
  [RepositoryID("IDL:SpaceTime/DataModel/TimeSlot:1.0")]
  [ImplClass("SpaceTime.DataModel.TimeSlotImpl")]
  public abstract class TimeSlot : IIdlEntity {
    /// <summary>
    /// Protected so the ImplClass can fill these when it is built and back the getters with them.
    /// </summary>
    protected int m__fCost;
    protected int m__sCost;
    protected double m__prob;
    protected long m__start;
    /// <summary>
    /// Boxed like SpaceTimeEvent._value, so the room may be null on the wire.
    /// </summary>
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    protected string m__room;

    /// <summary>
    /// Only a getter is declared, so in IDL terms the attribute is read-only and the runtime maps
    /// it to _get_fCost.
    /// </summary>
    [FromIdlName("fCost")]
    public abstract int fCost { [FromIdlName("_get_fCost")] get; }
    [FromIdlName("sCost")]
    public abstract int sCost { [FromIdlName("_get_sCost")] get; }
    [FromIdlName("Probability")]
    public abstract double Probability { [FromIdlName("_get_Probability")] get; }
    [FromIdlName("Start")]
    public abstract long Start { [FromIdlName("_get_Start")] get; }

    protected TimeSlot()
    { }
  }
}

namespace org.omg.BoxedArray._System {

  /// <summary>
  /// Wraps a TimeSlot array so it can be sent as a boxed value type; the runtime looks up the
  /// static Get methods below by reflection to learn the boxed type.
  /// </summary>
  [Serializable()]
  [RepositoryID("IDL:org/omg/BoxedArray/_System/seq1_TimeSlot:1.0")]
  public class seq1_TimeSlot : BoxedValueBase, IIdlEntity
  { 
    /// <summary>
    /// IdlSequence(0) on the boxed field makes the boxed content an unbounded sequence;
    /// GetBoxedTypeAttributes hands these attributes to the runtime.
    /// </summary>
    [IdlSequence(0)]
    private SpaceTime.DataModel.TimeSlot[] m_val;

    /// <summary>
    /// Returns the wrapped array itself, which is null for an instance made with the parameterless
    /// constructor.
    /// </summary>
    public override Object GetValue()
    {
      return m_val;
    }

    /// <summary>
    /// The boxed type and the first non-boxed type are the same array type here, because the array
    /// is not itself a boxed value.
    /// </summary>
    public static Object GetBoxedType()
    {
      return typeof(SpaceTime.DataModel.TimeSlot[]);
    }

    /// <summary>
    /// Reads the attributes off m_val by name at run time, so renaming that field makes GetField
    /// return null and the following call throw.
    /// </summary>
    public static Object[] GetBoxedTypeAttributes()
    {
      // Static in the binding flags is harmless here; the match is on the instance field.
      FieldInfo field = typeof(seq1_TimeSlot).GetField("m_val", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
      return field.GetCustomAttributes(true);
    }

    public static Object GetFirstNonBoxedType()
    {
      return typeof(SpaceTime.DataModel.TimeSlot[]);
    }

    /// <summary>
    /// Must name the same type as GetFirstNonBoxedType; the string is kept separately from that
    /// Type object.
    /// </summary>
    public static String GetFirstNonBoxedTypeName()
    {
      return "SpaceTime.DataModel.TimeSlot[]";
    }

    /// <summary>
    /// Parameterless form for the unmarshaller, which fills m_val afterwards.
    /// </summary>
    public seq1_TimeSlot()
    { }

    /// <summary>
    /// A null array throws ArgumentException, so a null sequence can only be sent as a null boxed
    /// reference, never as a box holding null.
    /// </summary>
    public seq1_TimeSlot(SpaceTime.DataModel.TimeSlot[] a)
    {
      if (a == null)
      {
        throw new System.ArgumentException("boxed-value-constr: arg may not be null");
      }
      this.m_val = a;
    }
  }

  /// <summary>
  /// Same pattern as seq1_TimeSlot, for double arrays; CertainPlf and YUncertainPlf point at this
  /// repository id for their boxed fields.
  /// </summary>
  [Serializable()]
  [RepositoryID("IDL:org/omg/BoxedArray/_System/seq1_double:1.0")]
  public class seq1_double : BoxedValueBase, IIdlEntity
  { 
    [IdlSequence(0)]
    private double[] m_val;

    public override Object GetValue()
    {
      return m_val;
    }

    public static Object GetBoxedType()
    {
      return typeof(double[]);
    }

    public static Object[] GetBoxedTypeAttributes()
    {
      FieldInfo field = typeof(seq1_double).GetField("m_val", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
      return field.GetCustomAttributes(true);
    }

    public static Object GetFirstNonBoxedType()
    {
      return typeof(double[]);
    }

    /// <summary>
    /// The CLR full name of double[]; it must agree with GetFirstNonBoxedType above.
    /// </summary>
    public static String GetFirstNonBoxedTypeName()
    {
      return "System.Double[]";
    }

    public seq1_double()
    { }

    public seq1_double(double[] a)
    {
      if (a == null)
      {
        throw new System.ArgumentException("boxed-value-constr: arg may not be null");
      }
      this.m_val = a;
    }
  }
}

namespace SpaceTime.DataModel {

  /// <summary>
  /// Both fields are public and use the boxed seq1_change type, so either may be null on the wire
  /// as well as empty.
  /// </summary>
  [Serializable()]
  [RepositoryID("IDL:SpaceTime/DataModel/NodeChangeSummary:1.0")]
  [ImplClass("SpaceTime.DataModel.NodeChangeSummaryImpl")]
  public abstract class NodeChangeSummary : IIdlEntity {
    [BoxedValue("IDL:SpaceTime/DataModel/seq1_change:1.0")]
    public Change[] _edgesChanged;
    [BoxedValue("IDL:SpaceTime/DataModel/seq1_change:1.0")]
    public Change[] _propertiesChanged;

    protected NodeChangeSummary()
    { }
  }

  /// <summary>
  /// Pairs plain x values with uncertain y values; GetX and GetY take the same index, so the two
  /// arrays are meant to line up.
  /// </summary>
  [Serializable()]
  [RepositoryID("IDL:SpaceTime/DataModel/YUncertainPlf:1.0")]
  [ImplClass("SpaceTime.DataModel.YUncertainPlfImpl")]
  public abstract class YUncertainPlf : IIdlEntity {
    [BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_double:1.0")]
    protected double[] m__xPoints;
    /// <summary>
    /// Boxed with its own seq1_pud repository id, separate from the double box used for m__xPoints.
    /// </summary>
    [BoxedValue("IDL:SpaceTime/DataModel/seq1_pud:1.0")]
    protected UncertaintyDistributionData[] m__yPuds;

    [FromIdlName("Size")]
    public abstract int Size();
    [FromIdlName("GetX")]
    public abstract double GetX(int index);
    [FromIdlName("GetY")]
    public abstract UncertaintyDistributionData GetY(int index);

    protected YUncertainPlf()
    { }
  }
}
