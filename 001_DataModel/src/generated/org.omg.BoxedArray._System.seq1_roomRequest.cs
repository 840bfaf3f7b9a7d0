/*
 * Wraps a RoomRequest array as a CORBA boxed value, so a whole list of requests can be sent as one
 * value that may be null. The static helpers report RoomRequest[] as both the boxed type and the
 * first non-boxed type.
 */
namespace org.omg.BoxedArray._System
{
	using System;
	using Ch.Elca.Iiop.Idl;
	using SpaceTime.DataModel;
	
	
	[Serializable()]
	[RepositoryIDAttribute("IDL:org/omg/BoxedArray/_System/seq1_roomRequest:1.0")]
	public class seq1_roomRequest : Ch.Elca.Iiop.Idl.BoxedValueBase, IIdlEntity
	{
		[IdlSequenceAttribute(0L)]
		private SpaceTime.DataModel.RoomRequest[] m_val;
		
		public override object GetValue()
		{
			return this.m_val;
		}
		
		public static object GetBoxedType()
		{
			return typeof(SpaceTime.DataModel.RoomRequest[]);
		}
		
		/// <summary>
		/// GetField needs NonPublic together with Instance to find the private instance field
		/// m_val; without NonPublic the field is not matched, GetField returns null, and this line
		/// throws.
		/// </summary>
		public static object[] GetBoxedTypeAttributes()
		{
			return typeof(seq1_roomRequest).GetField("m_val", (System.Reflection.BindingFlags.NonPublic | (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))).GetCustomAttributes(true);
		}
		
		public static object GetFirstNonBoxedType()
		{
			return typeof(SpaceTime.DataModel.RoomRequest[]);
		}
		
		public static string GetFirstNonBoxedTypeName()
		{
			return "SpaceTime.DataModel.RoomRequest[]";
		}
		
		public seq1_roomRequest()
		{
		}
		
		public seq1_roomRequest(SpaceTime.DataModel.RoomRequest[] a)
		{
			if ((a == null))
			{
				throw new System.ArgumentException("boxed-value-constr: arg may not be null");
			}
			this.m_val = a;
		}
	}
}
