/*
 * Wraps an array of CORBA WStringValue boxes, which forms a sequence of nullable wide strings.
 * Unlike the single-level boxes, the stored type differs from the type callers see unboxed: m_val
 * holds WStringValue[], while GetFirstNonBoxedType reports plain string[].
 */
namespace SpaceTime.DataModel
{
	using System;
	using Ch.Elca.Iiop.Idl;
	using omg.org.CORBA;
	
	
	[Serializable()]
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/seq2_wstring:1.0")]
	public class seq2_wstring : Ch.Elca.Iiop.Idl.BoxedValueBase, IIdlEntity
	{
		[IdlSequenceAttribute(0L)]
		private omg.org.CORBA.WStringValue[] m_val;
		
		public override object GetValue()
		{
			return this.m_val;
		}
		
		public static object GetBoxedType()
		{
			return typeof(omg.org.CORBA.WStringValue[]);
		}
		
		public static object[] GetBoxedTypeAttributes()
		{
			return typeof(seq2_wstring).GetField("m_val", (System.Reflection.BindingFlags.NonPublic | (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))).GetCustomAttributes(true);
		}
		
		/// <summary>
		/// This turns a plain string array into WStringValue[] through
		/// BoxedArrayHelper.BoxOneDimArray, passing the runtime type of this box. A null argument
		/// throws ArgumentException before any boxing happens.
		/// </summary>
		public seq2_wstring(string[] a)
		{
			if ((a == null))
			{
				throw new System.ArgumentException("boxed-value-constr: arg may not be null");
			}
			object tmp = Ch.Elca.Iiop.Idl.BoxedArrayHelper.BoxOneDimArray(this.GetType(), a);
			this.m_val = ((omg.org.CORBA.WStringValue[])(tmp));
		}
		
		public static object GetFirstNonBoxedType()
		{
			return typeof(string[]);
		}
		
		public static string GetFirstNonBoxedTypeName()
		{
			return "System.String[]";
		}
		
		public seq2_wstring()
		{
		}
		
		/// <summary>
		/// This takes elements that are already boxed and stores the array exactly as given.
		/// </summary>
		public seq2_wstring(omg.org.CORBA.WStringValue[] a)
		{
			if ((a == null))
			{
				throw new System.ArgumentException("boxed-value-constr: arg may not be null");
			}
			this.m_val = a;
		}
	}
}
