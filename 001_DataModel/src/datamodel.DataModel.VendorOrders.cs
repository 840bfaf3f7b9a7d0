/*
 * Declares IIOP.NET mappings of remote CORBA types so .NET code can call them over IIOP or
 * implement them: one vendor-order manager interface, plus a set of CORBA Interface Repository
 * interfaces and one enum. Nothing here has a body; the attributes tell the IIOP.NET marshaller
 * how each type and member maps to IDL. RepositoryID gives the IDL identity that peers match on,
 * and FromIdlName gives the operation name sent on the wire. BoxedValue, StringValue, WideChar and
 * IdlSequence choose how strings and arrays are encoded. The repository interfaces build on each
 * other by inheritance from IRObject, IDLType, TypedefDef, Contained and Container.
 */
using System;
using Ch.Elca.Iiop;
using Ch.Elca.Iiop.Idl;
using omg.org.CORBA;
namespace SpaceTime.DataModel.VendorOrders {
	/// <summary>
	/// As an IDL abstract interface, a VendorsManager can reach a peer either as an object
	/// reference or by value. The repository id must match the one in the peer's IDL, or the
	/// marshaller will not line the two types up.
	/// </summary>
	[InterfaceType(IdlTypeInterface.AbstractInterface),
        RepositoryID("IDL:ZendeRo/DataModel/VendorOrders/VendorsManager:1.0"),
    ]
	public interface VendorsManager: Ch.Elca.Iiop.Idl.IIdlEntity {
		/// <summary>
		/// Every operation declares GenericUserException, so an exception thrown by the
		/// implementation can come back to the caller as that type. The result is a boxed
		/// wide-string sequence, which can carry null, unlike a plain IDL sequence.
		/// </summary>
		[FromIdlName("GetAllVendorIds")]
        [ThrowsIdlException(typeof(GenericUserException))]
		[return: BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
		string[] GetAllVendorIds();
		[FromIdlName("GetAllResourceItemIds")]
        [ThrowsIdlException(typeof(GenericUserException))]
		[return: BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
		string[] GetAllResourceItemIds();
		/// <summary>
		/// GetCostFunction and SetCostFunction form a read/write pair for one CertainPlf.
		/// </summary>
		[FromIdlName("GetCostFunction")]
        [ThrowsIdlException(typeof(GenericUserException))]
		CertainPlf GetCostFunction();
		[FromIdlName("SetCostFunction")]
        [ThrowsIdlException(typeof(GenericUserException))]
		void SetCostFunction(CertainPlf func);
		/// <summary>
		/// The weight can only be read through this interface, while the priority below has both a
		/// getter and a setter.
		/// </summary>
		[FromIdlName("GetCostFunctionWeight")]
        [ThrowsIdlException(typeof(GenericUserException))]
		double GetCostFunctionWeight();
		[FromIdlName("GetCostFunctionPriority")]
        [ThrowsIdlException(typeof(GenericUserException))]
		int GetCostFunctionPriority();
		[FromIdlName("SetCostFunctionPriority")]
        [ThrowsIdlException(typeof(GenericUserException))]
		void SetCostFunctionPriority(int priority);
		[FromIdlName("IsVendorListComplete")]
        [ThrowsIdlException(typeof(GenericUserException))]
		bool IsVendorListComplete();
		/// <summary>
		/// Every argument and the result is a boxed wide string or a boxed wide-string sequence, so
		/// each one may be null on the wire. The costs travel as text, not as numbers.
		/// </summary>
		[FromIdlName("AddVendor")]
        [ThrowsIdlException(typeof(GenericUserException))]
		[return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
		string AddVendor([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string id,[BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string label,[BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")] string[] resources,[BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")] string[] costs);
		/// <summary>
		/// There are two ways to look up a vendor: by id here, or by the name form taken by
		/// GetVendorByStrippedName. The removal operations below follow the same split.
		/// </summary>
		[FromIdlName("GetVendor")]
        [ThrowsIdlException(typeof(GenericUserException))]
		Vendor GetVendor([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string id);
		[FromIdlName("GetVendorByStrippedName")]
        [ThrowsIdlException(typeof(GenericUserException))]
		Vendor GetVendorByStrippedName([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string name);
		[FromIdlName("RemoveVendorById")]
        [ThrowsIdlException(typeof(GenericUserException))]
		void RemoveVendorById([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string id);
		[FromIdlName("RemoveVendorByStrippedName")]
        [ThrowsIdlException(typeof(GenericUserException))]
		void RemoveVendorByStrippedName([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string name);
		[FromIdlName("GetResourceItem")]
        [ThrowsIdlException(typeof(GenericUserException))]
		ResourceItem GetResourceItem([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string id);
		/// <summary>
		/// The lowest cost for an item is read and written as a boxed wide string. The setter
		/// reports a bool rather than throwing for every outcome.
		/// </summary>
		[FromIdlName("GetLowestCost")]
        [ThrowsIdlException(typeof(GenericUserException))]
		[return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
		string GetLowestCost([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string itemId);
		[FromIdlName("SetLowestCost")]
        [ThrowsIdlException(typeof(GenericUserException))]
		bool SetLowestCost([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string itemId,[BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string cost);
		/// <summary>
		/// No operation returns the resource functions as one sequence. A client reads
		/// ResourceFunctionCount and then calls ResourceFunctionAt once per index, each call being
		/// a separate remote request.
		/// </summary>
		[FromIdlName("ResourceFunctionCount")]
        [ThrowsIdlException(typeof(GenericUserException))]
		int ResourceFunctionCount();
		[FromIdlName("AddResourceFunction")]
        [ThrowsIdlException(typeof(GenericUserException))]
		void AddResourceFunction(ResourceFunction fn);
		[FromIdlName("ClearResourceFunctions")]
        [ThrowsIdlException(typeof(GenericUserException))]
		void ClearResourceFunctions();
		[FromIdlName("ResourceFunctionAt")]
        [ThrowsIdlException(typeof(GenericUserException))]
		ResourceFunction ResourceFunctionAt(int index);
		/// <summary>
		/// The service name goes in as a boxed wide string, and the matching item ids come back as
		/// a boxed wide-string sequence.
		/// </summary>
		[FromIdlName("GetItemsForService")]
        [ThrowsIdlException(typeof(GenericUserException))]
		[return: BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
		string[] GetItemsForService([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string service);
		/// <summary>
		/// The cost is looked up by the pair of vendor id and item id, and comes back as text.
		/// </summary>
		[FromIdlName("GetCost")]
        [ThrowsIdlException(typeof(GenericUserException))]
		[return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
		string GetCost([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string vendorId,[BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string itemId);
	}
}
namespace omg.org.CORBA {
	/// <summary>
	/// The IDL attribute original_type_def maps to a .NET property. Its accessors go on the wire as
	/// the operations _get_original_type_def and _set_original_type_def.
	/// </summary>
	[RepositoryID("IDL:omg.org/CORBA/AliasDef:1.0"),
    InterfaceType(IdlTypeInterface.AbstractInterface),
	]
	public interface AliasDef: Ch.Elca.Iiop.Idl.IIdlEntity, TypedefDef {
		[FromIdlName("original_type_def")]
		IDLType original_type_def { [FromIdlName("_get_original_type_def")] get; [FromIdlName("_set_original_type_def")] set; } 
	}
}
namespace omg.org.CORBA {
	[InterfaceType(IdlTypeInterface.AbstractInterface),
        RepositoryID("IDL:omg.org/CORBA/ArrayDef:1.0"),
    ]
	public interface ArrayDef: Ch.Elca.Iiop.Idl.IIdlEntity, IDLType {
		/// <summary>
		/// The array length is writable, as is the element definition.
		/// </summary>
		[FromIdlName("length")]
		int length { [FromIdlName("_get_length")] get; [FromIdlName("_set_length")] set; } 
		/// <summary>
		/// element_type is read-only because it comes from element_type_def, so it changes only
		/// when element_type_def is set.
		/// </summary>
		[FromIdlName("element_type")]
		TypeCode element_type { [FromIdlName("_get_element_type")] get; } 
		[FromIdlName("element_type_def")]
		IDLType element_type_def { [FromIdlName("_get_element_type_def")] get; [FromIdlName("_set_element_type_def")] set; } 
	}
}
namespace omg.org.CORBA {
	[InterfaceType(IdlTypeInterface.AbstractInterface),
        RepositoryID("IDL:omg.org/CORBA/AttributeDef:1.0"),
    ]
	public interface AttributeDef: Ch.Elca.Iiop.Idl.IIdlEntity, Contained {
		/// <summary>
		/// Here too the TypeCode is read-only and follows type_def, and only type_def and mode can
		/// be set.
		/// </summary>
		[FromIdlName("type")]
		TypeCode type { [FromIdlName("_get_type")] get; } 
		[FromIdlName("type_def")]
		IDLType type_def { [FromIdlName("_get_type_def")] get; [FromIdlName("_set_type_def")] set; } 
		[FromIdlName("mode")]
		AttributeMode mode { [FromIdlName("_get_mode")] get; [FromIdlName("_set_mode")] set; } 
	}
}
namespace omg.org.CORBA {
	/// <summary>
	/// IdlEnum makes the members go on the wire as their ordinal values, so ATTR_NORMAL is 0 and
	/// ATTR_READONLY is 1. Reordering or inserting members would break agreement with peers.
	/// </summary>
	[Serializable(),
    IdlEnum(),
    RepositoryID("IDL:omg.org/CORBA/AttributeMode:1.0"),
	]
	public enum AttributeMode: int {
		ATTR_NORMAL,
		ATTR_READONLY,
	}
}
namespace omg.org.CORBA {
	[InterfaceType(IdlTypeInterface.AbstractInterface),
        RepositoryID("IDL:omg.org/CORBA/ConstantDef:1.0"),
    ]
	public interface ConstantDef: Ch.Elca.Iiop.Idl.IIdlEntity, Contained {
		[FromIdlName("type")]
		TypeCode type { [FromIdlName("_get_type")] get; } 
		[FromIdlName("type_def")]
		IDLType type_def { [FromIdlName("_get_type_def")] get; [FromIdlName("_set_type_def")] set; } 
		/// <summary>
		/// The constant's value is marshalled as a CORBA any, so it carries its own TypeCode along
		/// with the object.
		/// </summary>
		[FromIdlName("value"), ObjectIdlType(IdlTypeObject.Any)]
		object value { [FromIdlName("_get_value")][return: ObjectIdlType(IdlTypeObject.Any)]get; [FromIdlName("_set_value")][param: ObjectIdlType(IdlTypeObject.Any)]set; } 
	}
}
namespace omg.org.CORBA {
	[InterfaceType(IdlTypeInterface.AbstractInterface),
        RepositoryID("IDL:omg.org/CORBA/Contained:1.0"),
    ]
	public interface Contained: Ch.Elca.Iiop.Idl.IIdlEntity, IRObject {
		/// <summary>
		/// StringValue with WideChar(false) sends a plain narrow IDL string rather than a boxed
		/// value. Such a string cannot carry null, unlike the boxed strings in VendorsManager.
		/// </summary>
		[FromIdlName("id")]
		[StringValue(), WideChar(false)]
		string id { [FromIdlName("_get_id")] [return: StringValue(), WideChar(false)] get; [FromIdlName("_set_id")][param: StringValue(), WideChar(false)] set; } 
		[FromIdlName("name")]
		[StringValue(), WideChar(false)]
		string name { [FromIdlName("_get_name")] [return: StringValue(), WideChar(false)] get; [FromIdlName("_set_name")][param: StringValue(), WideChar(false)] set; } 
		[FromIdlName("version")]
		[StringValue(), WideChar(false)]
		string version { [FromIdlName("_get_version")] [return: StringValue(), WideChar(false)] get; [FromIdlName("_set_version")][param: StringValue(), WideChar(false)] set; } 
		/// <summary>
		/// The enclosing container, the absolute name and the owning repository are read-only. A
		/// contained definition changes container only through move.
		/// </summary>
		[FromIdlName("defined_in")]
		Container defined_in { [FromIdlName("_get_defined_in")] get; } 
		[FromIdlName("absolute_name")]
		[StringValue(), WideChar(false)]
		string absolute_name { [FromIdlName("_get_absolute_name")] [return: StringValue(), WideChar(false)] get; } 
		[FromIdlName("containing_repository")]
		Repository containing_repository { [FromIdlName("_get_containing_repository")] get; } 
		/// <summary>
		/// The Description type sits in the Contained_package namespace, which is where IIOP.NET
		/// places IDL types nested inside the Contained interface.
		/// </summary>
		[FromIdlName("describe")]
		omg.org.CORBA.Contained_package.Description describe();
		/// <summary>
		/// move takes the new container together with a new name and version, so a single call
		/// relocates and renames the definition.
		/// </summary>
		[FromIdlName("move")]
		void move(Container new_container, [StringValue(), WideChar(false)] string new_name, [StringValue(), WideChar(false)] string new_version);
	}
}
namespace omg.org.CORBA {
	[InterfaceType(IdlTypeInterface.AbstractInterface),
        RepositoryID("IDL:omg.org/CORBA/Container:1.0"),
    ]
	public interface Container: Ch.Elca.Iiop.Idl.IIdlEntity, IRObject {
		[FromIdlName("lookup")]
		Contained lookup([StringValue(), WideChar(false)] string search_name);
		/// <summary>
		/// IdlSequence(0L) marks an unbounded sequence. limit_type filters the results by
		/// definition kind, and exclude_inherited leaves out definitions that come from base
		/// interfaces.
		/// </summary>
		[FromIdlName("contents")]
		[return: IdlSequence(0L)]
		Contained[] contents(DefinitionKind limit_type, bool exclude_inherited);
		/// <summary>
		/// levels_to_search limits how many nested container levels the name search descends, and
		/// -1 means no limit.
		/// </summary>
		[FromIdlName("lookup_name")]
		[return: IdlSequence(0L)]
		Contained[] lookup_name([StringValue(), WideChar(false)] string search_name, int levels_to_search, DefinitionKind limit_type, bool exclude_inherited);
		/// <summary>
		/// max_returned_objs caps how many descriptions come back, and -1 returns all of them.
		/// </summary>
		[FromIdlName("describe_contents")]
		[return: IdlSequence(0L)]
		omg.org.CORBA.Container_package.Description[] describe_contents(DefinitionKind limit_type, bool exclude_inherited, int max_returned_objs);
		/// <summary>
		/// Each create_ operation takes the repository id, the simple name and the version of the
		/// new definition as narrow strings, then any kind-specific arguments, and returns the new
		/// definition.
		/// </summary>
		[FromIdlName("create_module")]
		ModuleDef create_module([StringValue(), WideChar(false)] string id, [StringValue(), WideChar(false)] string name, [StringValue(), WideChar(false)] string version);
		[FromIdlName("create_constant")]
		ConstantDef create_constant([StringValue(), WideChar(false)] string id, [StringValue(), WideChar(false)] string name, [StringValue(), WideChar(false)] string version, IDLType type, [ObjectIdlType(IdlTypeObject.Any)] object value);
		[FromIdlName("create_struct")]
		StructDef create_struct([StringValue(), WideChar(false)] string id, [StringValue(), WideChar(false)] string name, [StringValue(), WideChar(false)] string version, [IdlSequence(0L)] StructMember[] members);
		[FromIdlName("create_union")]
		UnionDef create_union([StringValue(), WideChar(false)] string id, [StringValue(), WideChar(false)] string name, [StringValue(), WideChar(false)] string version, IDLType discriminator_type, [IdlSequence(0L)] UnionMember[] members);
		[FromIdlName("create_enum")]
		EnumDef create_enum([StringValue(), WideChar(false)] string id, [StringValue(), WideChar(false)] string name, [StringValue(), WideChar(false)] string version, [StringValue(), IdlSequence(0L), WideChar(false)] string[] members);
		[FromIdlName("create_alias")]
		AliasDef create_alias([StringValue(), WideChar(false)] string id, [StringValue(), WideChar(false)] string name, [StringValue(), WideChar(false)] string version, IDLType original_type);
		[FromIdlName("create_exception")]
		ExceptionDef create_exception([StringValue(), WideChar(false)] string id, [StringValue(), WideChar(false)] string name, [StringValue(), WideChar(false)] string version, [IdlSequence(0L)] StructMember[] members);
		[FromIdlName("create_interface")]
		InterfaceDef create_interface([StringValue(), WideChar(false)] string id, [StringValue(), WideChar(false)] string name, [StringValue(), WideChar(false)] string version, bool is_abstract, [IdlSequence(0L)] InterfaceDef[] base_interfaces);
		/// <summary>
		/// A value definition needs the most arguments: its custom and abstract flags, a single
		/// concrete base with its safe-base flag, sequences of abstract bases and supported
		/// interfaces, and its initializers.
		/// </summary>
		[FromIdlName("create_value")]
		ValueDef create_value([StringValue(), WideChar(false)] string id, [StringValue(), WideChar(false)] string name, [StringValue(), WideChar(false)] string version, bool is_custom, bool is_abstract, byte flags, ValueDef base_value, bool has_safe_base, [IdlSequence(0L)] ValueDef[] abstract_base_values, [IdlSequence(0L)] InterfaceDef[] supported_interfaces, [IdlSequence(0L)] Initializer[] initializers);
		[FromIdlName("create_value_box")]
		ValueBoxDef create_value_box([StringValue(), WideChar(false)] string id, [StringValue(), WideChar(false)] string name, [StringValue(), WideChar(false)] string version, IDLType original_type_def);
		[FromIdlName("create_native")]
		NativeDef create_native([StringValue(), WideChar(false)] string id, [StringValue(), WideChar(false)] string name, [StringValue(), WideChar(false)] string version);
	}
}
namespace omg.org.CORBA {
	[RepositoryID("IDL:omg.org/CORBA/EnumDef:1.0"),
    InterfaceType(IdlTypeInterface.AbstractInterface),
	]
	public interface EnumDef: Ch.Elca.Iiop.Idl.IIdlEntity, TypedefDef {
		/// <summary>
		/// The enum member names are an unbounded sequence of narrow strings, and their order sets
		/// each member's ordinal.
		/// </summary>
		[FromIdlName("members")]
		[StringValue(), IdlSequence(0L), WideChar(false)]
		string[] members { [FromIdlName("_get_members")] [return: StringValue(), IdlSequence(0L), WideChar(false)]get; [FromIdlName("_set_members")][param: StringValue(), IdlSequence(0L), WideChar(false)]set; } 
	}
}
namespace omg.org.CORBA {
	[RepositoryID("IDL:omg.org/CORBA/ExceptionDef:1.0"),
    InterfaceType(IdlTypeInterface.AbstractInterface),
	]
	public interface ExceptionDef: Ch.Elca.Iiop.Idl.IIdlEntity, Contained, Container {
		[FromIdlName("type")]
		TypeCode type { [FromIdlName("_get_type")] get; } 
		/// <summary>
		/// Like the TypeCode of the other definitions, type is read-only here, while the member
		/// list can be replaced through its setter.
		/// </summary>
		[FromIdlName("members"), IdlSequence(0L)]
		StructMember[] members { [FromIdlName("_get_members")] [return: IdlSequence(0L)] get; [FromIdlName("_set_members")][param: IdlSequence(0L)]set; } 
	}
}
