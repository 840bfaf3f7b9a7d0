/*
 * Declares an abstract CORBA value type whose marshalled state is an uncertainty float plus low,
 * high and nominal strings. Each string is a boxed wide string, so it may be null on the wire.
 * Callers read the state only through abstract getters, so the concrete class named in
 * ImplClassAttribute must supply their bodies.
 */
namespace SpaceTime.DataModel
{
	using System;
	using Ch.Elca.Iiop.Idl;
	
	
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/Item:1.0")]
	[ImplClassAttribute("SpaceTime.DataModel.ItemImpl")]
	[Serializable()]
	public abstract class Item : IIdlEntity
	{
		
		protected float m__uncertainty;
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		protected string m__low;
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		protected string m__high;
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		protected string m__nominal;
		
		[FromIdlNameAttribute("Uncertainty")]
		public abstract float Uncertainty
		{
			// The _get_ prefix follows the CORBA mapping of a read-only IDL attribute to a getter
			// operation, and the other three getters use the same pattern.
			[FromIdlNameAttribute("_get_Uncertainty")]
			get;
		}
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		[FromIdlNameAttribute("Low")]
		public abstract string Low
		{
			[FromIdlNameAttribute("_get_Low")]
			[return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
			get;
		}
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		[FromIdlNameAttribute("High")]
		public abstract string High
		{
			[FromIdlNameAttribute("_get_High")]
			[return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
			get;
		}
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		[FromIdlNameAttribute("Nominal")]
		public abstract string Nominal
		{
			[FromIdlNameAttribute("_get_Nominal")]
			[return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
			get;
		}
	}
}
