/*
 * Declares an abstract CORBA value type for a reservation: start and end times as doubles, a room
 * id, and named numeric properties kept as a name array and a separate value array. Readers use
 * abstract getters and the indexed operations PropertiesCount, PropertyNameAt and PropertyValueAt,
 * and the implementation class must define all of them.
 */
namespace SpaceTime.DataModel
{
	using System;
	using Ch.Elca.Iiop.Idl;
	
	
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/RoomReservation:1.0")]
	[ImplClassAttribute("SpaceTime.DataModel.RoomReservationImpl")]
	[Serializable()]
	public abstract class RoomReservation : IIdlEntity
	{
		
		protected double m__startTime;
		
		protected double m__endTime;
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		protected string m__roomId;
		
		/// <summary>
		/// Both property arrays are boxed sequences, so each may be null on the wire; the names
		/// array uses the same repository id as the seq1_wstring box class.
		/// </summary>
		[BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
		protected string[] m__propNames;
		
		[BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_double:1.0")]
		protected double[] m__propValues;
		
		[FromIdlNameAttribute("StartTime")]
		public abstract double StartTime
		{
			[FromIdlNameAttribute("_get_StartTime")]
			get;
		}
		
		[FromIdlNameAttribute("EndTime")]
		public abstract double EndTime
		{
			[FromIdlNameAttribute("_get_EndTime")]
			get;
		}
		
		[FromIdlNameAttribute("RoomId")]
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		public abstract string RoomId
		{
			[FromIdlNameAttribute("_get_RoomId")]
			[return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
			get;
		}
		
		[FromIdlNameAttribute("PropertiesCount")]
		public abstract int PropertiesCount();
		
		[FromIdlNameAttribute("PropertyNameAt")]
		[return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		public abstract string PropertyNameAt(int index);
		
		[FromIdlNameAttribute("PropertyValueAt")]
		public abstract double PropertyValueAt(int index);
	}
}
