/*
 * Wraps a Change array as a CORBA boxed value so that a whole list of changes can be sent as one
 * value that may be null. GetValue returns the stored array. The static helpers describe the box:
 * GetBoxedType and GetFirstNonBoxedType both give Change[], because the elements need no further
 * unboxing.
 */
namespace SpaceTime.DataModel
{
	using System;
	using Ch.Elca.Iiop.Idl;
	
	
	[Serializable()]
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/seq1_change:1.0")]
	public class seq1_change : Ch.Elca.Iiop.Idl.BoxedValueBase, IIdlEntity
	{
		[IdlSequenceAttribute(0L)]
		private SpaceTime.DataModel.Change[] m_val;
		
		public override object GetValue()
		{
			return this.m_val;
		}
		
		public static object GetBoxedType()
		{
			return typeof(SpaceTime.DataModel.Change[]);
		}
		
		/// <summary>
		/// This reads the attributes of m_val by reflection, so renaming that field makes GetField
		/// return null and this call throw NullReferenceException.
		/// </summary>
		public static object[] GetBoxedTypeAttributes()
		{
			return typeof(seq1_change).GetField("m_val", (System.Reflection.BindingFlags.NonPublic | (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))).GetCustomAttributes(true);
		}
		
		public static object GetFirstNonBoxedType()
		{
			return typeof(SpaceTime.DataModel.Change[]);
		}
		
		public static string GetFirstNonBoxedTypeName()
		{
			return "SpaceTime.DataModel.Change[]";
		}
		
		public seq1_change()
		{
		}
		
		public seq1_change(SpaceTime.DataModel.Change[] a)
		{
			if ((a == null))
			{
				throw new System.ArgumentException("boxed-value-constr: arg may not be null");
			}
			this.m_val = a;
		}
	}
}
