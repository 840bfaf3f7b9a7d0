/*
 * Wraps an array of the VendorOrders Tuple type, not the DataModel Tuple, as a CORBA boxed value.
 * The two types share a simple name, so every reference here is fully qualified. GetValue returns
 * the stored array, and both type helpers report VendorOrders.Tuple[].
 */
namespace org.omg.BoxedArray._System
{
	using System;
	using Ch.Elca.Iiop.Idl;
	using SpaceTime.DataModel.VendorOrders;
	
	
	[Serializable()]
	[RepositoryIDAttribute("IDL:org/omg/BoxedArray/_System/seq1_tuple:1.0")]
	public class seq1_tuple : Ch.Elca.Iiop.Idl.BoxedValueBase, IIdlEntity
	{
		[IdlSequenceAttribute(0L)]
		private SpaceTime.DataModel.VendorOrders.Tuple[] m_val;
		
		public override object GetValue()
		{
			return this.m_val;
		}
		
		public static object GetBoxedType()
		{
			return typeof(SpaceTime.DataModel.VendorOrders.Tuple[]);
		}
		
		public static object[] GetBoxedTypeAttributes()
		{
			return typeof(seq1_tuple).GetField("m_val", (System.Reflection.BindingFlags.NonPublic | (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))).GetCustomAttributes(true);
		}
		
		public static object GetFirstNonBoxedType()
		{
			return typeof(SpaceTime.DataModel.VendorOrders.Tuple[]);
		}
		
		public static string GetFirstNonBoxedTypeName()
		{
			return "SpaceTime.DataModel.VendorOrders.Tuple[]";
		}
		
		public seq1_tuple()
		{
		}
		
		/// <summary>
		/// This stores the array reference as given, so later writes to its elements show through
		/// GetValue. A null argument throws ArgumentException and leaves no field set.
		/// </summary>
		public seq1_tuple(SpaceTime.DataModel.VendorOrders.Tuple[] a)
		{
			if ((a == null))
			{
				throw new System.ArgumentException("boxed-value-constr: arg may not be null");
			}
			this.m_val = a;
		}
	}
}
