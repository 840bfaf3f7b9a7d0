// Stand-in for IIOP.NET's predefined omg.org.CORBA types (IIOP.NET is in no package registry): the wide-string
// value box, and the interface-repository types that SpaceTime's IDL descriptions name (names only).
using System;

namespace omg.org.CORBA
{
	[Serializable]
	public class WStringValue : Ch.Elca.Iiop.Idl.BoxedValueBase
	{
		private string m_val;
		public WStringValue(string val) { m_val = val; }
		public override object GetValue() { return m_val; }
	}

	public interface IRObject { }
	public interface IDLType : IRObject { }
	public interface TypedefDef : IDLType { }
	public interface Repository : IRObject { }
	public interface ModuleDef : IRObject { }
	public interface StructDef : TypedefDef { }
	public interface UnionDef : TypedefDef { }
	public interface InterfaceDef : IDLType { }
	public interface ValueDef : IDLType { }
	public interface ValueBoxDef : TypedefDef { }
	public interface NativeDef : TypedefDef { }
	public class TypeCode { }
	public enum DefinitionKind { dk_none, dk_all }
	public enum ParameterMode { PARAM_IN, PARAM_OUT, PARAM_INOUT }
	public enum OperationMode { OP_NORMAL, OP_ONEWAY }
	public struct StructMember { }
	public struct ValueMember { }
}
