/*
 * Wraps an array of WStringValue boxes under the repository id that RoomReservation and
 * ResourceItem put on their string-array fields. The string[] constructor boxes each element
 * through BoxedArrayHelper, so callers can pass ordinary strings, and GetFirstNonBoxedType reports
 * string[] as the unboxed view.
 */
namespace org.omg.BoxedArray._System
{
	using System;
	using Ch.Elca.Iiop.Idl;
	using SpaceTime.DataModel;
	
	
	[Serializable()]
	[RepositoryIDAttribute("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
	public class seq1_wstring : Ch.Elca.Iiop.Idl.BoxedValueBase, IIdlEntity
	{
		/// <summary>
		/// Inside org.omg.BoxedArray._System, a bare omg would bind to the enclosing org.omg
		/// namespace, so global:: is needed to reach omg.org.CORBA.
		/// </summary>
		[IdlSequenceAttribute(0L)]
		private global::omg.org.CORBA.WStringValue[] m_val;
		
		public override object GetValue()
		{
			return this.m_val;
		}
		
		public static object GetBoxedType()
		{
			return typeof(global::omg.org.CORBA.WStringValue[]);
		}
		
		public static object[] GetBoxedTypeAttributes()
		{
			return typeof(seq1_wstring).GetField("m_val", (System.Reflection.BindingFlags.NonPublic | (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))).GetCustomAttributes(true);
		}
		
		/// <summary>
		/// This boxes each string through BoxOneDimArray and casts the result to WStringValue[]. A
		/// null argument throws ArgumentException before any boxing happens.
		/// </summary>
		public seq1_wstring(string[] a)
		{
			if ((a == null))
			{
				throw new System.ArgumentException("boxed-value-constr: arg may not be null");
			}
			object tmp = Ch.Elca.Iiop.Idl.BoxedArrayHelper.BoxOneDimArray(this.GetType(), a);
			this.m_val = ((global::omg.org.CORBA.WStringValue[])(tmp));
		}
		
		public static object GetFirstNonBoxedType()
		{
			return typeof(string[]);
		}
		
		public static string GetFirstNonBoxedTypeName()
		{
			return "System.String[]";
		}
		
		public seq1_wstring()
		{
		}
		
		public seq1_wstring(global::omg.org.CORBA.WStringValue[] a)
		{
			if ((a == null))
			{
				throw new System.ArgumentException("boxed-value-constr: arg may not be null");
			}
			this.m_val = a;
		}
	}
}
