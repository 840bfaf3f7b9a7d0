/*
 * Wraps a float array as a CORBA boxed value under the seq1_float repository id, the id that
 * UncertainPlf puts on its m__probs field. GetFirstNonBoxedTypeName returns System.Single[], the
 * CLR name of float[], which matches the type returned by both GetBoxedType and
 * GetFirstNonBoxedType.
 */
namespace org.omg.BoxedArray._System
{
	using System;
	using Ch.Elca.Iiop.Idl;
	using SpaceTime.DataModel;
	
	
	[Serializable()]
	[RepositoryIDAttribute("IDL:org/omg/BoxedArray/_System/seq1_float:1.0")]
	public class seq1_float : Ch.Elca.Iiop.Idl.BoxedValueBase, IIdlEntity
	{
		[IdlSequenceAttribute(0L)]
		private float[] m_val;
		
		public override object GetValue()
		{
			return this.m_val;
		}
		
		public static object GetBoxedType()
		{
			return typeof(float[]);
		}
		
		public static object[] GetBoxedTypeAttributes()
		{
			return typeof(seq1_float).GetField("m_val", (System.Reflection.BindingFlags.NonPublic | (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))).GetCustomAttributes(true);
		}
		
		public static object GetFirstNonBoxedType()
		{
			return typeof(float[]);
		}
		
		public static string GetFirstNonBoxedTypeName()
		{
			return "System.Single[]";
		}
		
		public seq1_float()
		{
		}
		
		/// <summary>
		/// A null argument throws ArgumentException. An empty array is accepted and stored as the
		/// same reference.
		/// </summary>
		public seq1_float(float[] a)
		{
			if ((a == null))
			{
				throw new System.ArgumentException("boxed-value-constr: arg may not be null");
			}
			this.m_val = a;
		}
	}
}
