/*
 * Declares an abstract CORBA value type for a vendor pre-order: an event id and a service name as
 * nullable boxed wide strings, plus an integer count. Each field has a read-only abstract getter
 * mapped to its IDL attribute, so the implementation class supplies the values.
 */
namespace SpaceTime.DataModel.VendorOrders
{
	using System;
	using Ch.Elca.Iiop.Idl;
	using omg.org.CORBA;
	
	
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/VendorOrders/PreOrder:1.0")]
	[ImplClassAttribute("SpaceTime.DataModel.VendorOrders.PreOrderImpl")]
	[Serializable()]
	public abstract class PreOrder : IIdlEntity
	{
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		protected string m__eventId;
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		protected string m__service;
		
		/// <summary>
		/// Count is a plain int rather than a box, so it has a value on the wire even when unset,
		/// which is zero by C# default.
		/// </summary>
		protected int m__count;
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		[FromIdlNameAttribute("EventId")]
		public abstract string EventId
		{
			[FromIdlNameAttribute("_get_EventId")]
			[return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
			get;
		}
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		[FromIdlNameAttribute("Service")]
		public abstract string Service
		{
			[FromIdlNameAttribute("_get_Service")]
			[return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
			get;
		}
		
		[FromIdlNameAttribute("Count")]
		public abstract int Count
		{
			[FromIdlNameAttribute("_get_Count")]
			get;
		}
	}
}
