/*
 * Declares an abstract CORBA value type whose state describes a room request: an event id and a
 * configuration as nullable boxed strings, a long duration, low and high capacity bounds, a gain
 * and a CertainPlf start preference. It declares no accessors, so only subclasses can read these
 * protected fields.
 */
namespace SpaceTime.DataModel
{
	using System;
	using Ch.Elca.Iiop.Idl;
	
	
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/RoomRequest:1.0")]
	[ImplClassAttribute("SpaceTime.DataModel.RoomRequestImpl")]
	[Serializable()]
	public abstract class RoomRequest : IIdlEntity
	{
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		protected string m__eventId;
		
		protected long m__duration;
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		protected string m__configuration;
		
		protected int m__capacity_low;
		
		protected int m__capacity_high;
		
		protected double m__gain;
		
		protected SpaceTime.DataModel.CertainPlf m__startPref;
	}
}
