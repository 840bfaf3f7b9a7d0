// Stand-in for IIOP.NET's Ch.Elca.Iiop.Idl (IIOP.NET is in no package registry): only the attributes and types
// that SpaceTime's generated IDL files name. The attributes carry their values and nothing reads them.
using System;

namespace Ch.Elca.Iiop.Idl
{
	public interface IIdlEntity
	{
	}

	public enum IdlTypeInterface { AbstractInterface, ConcreteInterface }

	public enum IdlTypeObject { Any }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class FromIdlNameAttribute : Attribute
	{
		public string IdlName;
		public FromIdlNameAttribute(string idlName) { IdlName = idlName; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class BoxedValueAttribute : Attribute
	{
		public string RepositoryId;
		public BoxedValueAttribute(string repositoryId) { RepositoryId = repositoryId; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ThrowsIdlExceptionAttribute : Attribute
	{
		public Type ExceptionType;
		public ThrowsIdlExceptionAttribute(Type exceptionType) { ExceptionType = exceptionType; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class RepositoryIDAttribute : Attribute
	{
		public string Id;
		public RepositoryIDAttribute(string id) { Id = id; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class ImplClassAttribute : Attribute
	{
		public string ImplClass;
		public ImplClassAttribute(string implClass) { ImplClass = implClass; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class InterfaceTypeAttribute : Attribute
	{
		public IdlTypeInterface Type;
		public InterfaceTypeAttribute(IdlTypeInterface type) { Type = type; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class IdlEnumAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public class IdlStructAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public class StringValueAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class WideCharAttribute : Attribute
	{
		public bool IsAllowed;
		public WideCharAttribute(bool isAllowed) { IsAllowed = isAllowed; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class IdlSequenceAttribute : Attribute
	{
		public long Bound;
		public IdlSequenceAttribute(long bound) { Bound = bound; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ObjectIdlTypeAttribute : Attribute
	{
		public IdlTypeObject Type;
		public ObjectIdlTypeAttribute(IdlTypeObject type) { Type = type; }
	}

	// A value box: the generated sequence classes hold their array and hand it out here.
	[Serializable]
	public abstract class BoxedValueBase
	{
		public abstract object GetValue();
	}

	public class BoxedArrayHelper
	{
		// boxes each element of arrayToBox into the element type of valueBoxType's boxed array type
		public static object BoxOneDimArray(Type valueBoxType, object arrayToBox)
		{
			Type boxedArray = (Type)valueBoxType.GetMethod("GetBoxedType").Invoke(null, null);
			Array source = (Array)arrayToBox;
			Array result = Array.CreateInstance(boxedArray.GetElementType(), source.Length);
			for (int i = 0; i < source.Length; i++)
				result.SetValue(Activator.CreateInstance(boxedArray.GetElementType(), new object[] { source.GetValue(i) }), i);
			return result;
		}
	}
}

namespace Ch.Elca.Iiop
{
	// a user exception raised by a remote call
	public class GenericUserException : Exception
	{
	}
}
