/*
 * Wraps an Item array as a CORBA boxed value under the seq1_item repository id, which is the id
 * UncertaintyDistributionData puts on its item array. GetValue returns the stored array, and both
 * type helpers report Item[].
 */
namespace SpaceTime.DataModel
{
	using System;
	using Ch.Elca.Iiop.Idl;
	
	
	[Serializable()]
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/seq1_item:1.0")]
	public class seq1_item : Ch.Elca.Iiop.Idl.BoxedValueBase, IIdlEntity
	{
		[IdlSequenceAttribute(0L)]
		private SpaceTime.DataModel.Item[] m_val;
		
		public override object GetValue()
		{
			return this.m_val;
		}
		
		public static object GetBoxedType()
		{
			return typeof(SpaceTime.DataModel.Item[]);
		}
		
		public static object[] GetBoxedTypeAttributes()
		{
			// The field name passed to GetField must match the declaration of m_val exactly, or
			// the lookup returns null and the call fails.
			return typeof(seq1_item).GetField("m_val", (System.Reflection.BindingFlags.NonPublic | (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))).GetCustomAttributes(true);
		}
		
		public static object GetFirstNonBoxedType()
		{
			return typeof(SpaceTime.DataModel.Item[]);
		}
		
		public static string GetFirstNonBoxedTypeName()
		{
			return "SpaceTime.DataModel.Item[]";
		}
		
		/// <summary>
		/// This leaves m_val null, so GetValue returns null on an instance built this way.
		/// </summary>
		public seq1_item()
		{
		}
		
		public seq1_item(SpaceTime.DataModel.Item[] a)
		{
			if ((a == null))
			{
				throw new System.ArgumentException("boxed-value-constr: arg may not be null");
			}
			this.m_val = a;
		}
	}
}
