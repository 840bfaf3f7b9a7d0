/*
 * Wraps a YUncertainPlf array as a CORBA boxed value under the seq1_yplf repository id used by the
 * plf array in UncertainPlf. GetValue returns the array, and the static helpers report
 * YUncertainPlf[] as both the boxed type and the first non-boxed type.
 */
namespace SpaceTime.DataModel
{
	using System;
	using Ch.Elca.Iiop.Idl;
	
	
	[Serializable()]
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/seq1_yplf:1.0")]
	public class seq1_yplf : Ch.Elca.Iiop.Idl.BoxedValueBase, IIdlEntity
	{
		[IdlSequenceAttribute(0L)]
		private SpaceTime.DataModel.YUncertainPlf[] m_val;
		
		public override object GetValue()
		{
			return this.m_val;
		}
		
		public static object GetBoxedType()
		{
			return typeof(SpaceTime.DataModel.YUncertainPlf[]);
		}
		
		public static object[] GetBoxedTypeAttributes()
		{
			// DeclaredOnly limits the lookup to fields declared on seq1_yplf itself, so the search
			// skips fields of BoxedValueBase.
			return typeof(seq1_yplf).GetField("m_val", (System.Reflection.BindingFlags.NonPublic | (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))).GetCustomAttributes(true);
		}
		
		public static object GetFirstNonBoxedType()
		{
			return typeof(SpaceTime.DataModel.YUncertainPlf[]);
		}
		
		public static string GetFirstNonBoxedTypeName()
		{
			return "SpaceTime.DataModel.YUncertainPlf[]";
		}
		
		public seq1_yplf()
		{
		}
		
		/// <summary>
		/// A null argument throws ArgumentException rather than ArgumentNullException. Any other
		/// array, including an empty one, is stored by reference without a copy.
		/// </summary>
		public seq1_yplf(SpaceTime.DataModel.YUncertainPlf[] a)
		{
			if ((a == null))
			{
				throw new System.ArgumentException("boxed-value-constr: arg may not be null");
			}
			this.m_val = a;
		}
	}
}
