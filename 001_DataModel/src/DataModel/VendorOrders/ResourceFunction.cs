/*
 * Declares an abstract CORBA value type that ties an event id and a service, both nullable boxed
 * strings, to two CertainPlf values, one for score and one for cost. Four read-only abstract
 * getters expose this state, each mapped to an IDL attribute through FromIdlNameAttribute. The
 * class named in ImplClassAttribute supplies their bodies.
 */
namespace SpaceTime.DataModel.VendorOrders
{
	using System;
	using Ch.Elca.Iiop.Idl;
	using omg.org.CORBA;
	
	
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/VendorOrders/ResourceFunction:1.0")]
	[ImplClassAttribute("SpaceTime.DataModel.VendorOrders.ResourceFunctionImpl")]
	[Serializable()]
	public abstract class ResourceFunction : IIdlEntity
	{
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		protected string m__eventId;
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		protected string m__service;
		
		/// <summary>
		/// Unlike the strings, the two CertainPlf fields carry no BoxedValueAttribute, so they
		/// marshal as CertainPlf values rather than inside a box.
		/// </summary>
		protected SpaceTime.DataModel.CertainPlf m__scorePlf;
		
		protected SpaceTime.DataModel.CertainPlf m__costPlf;
		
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
		
		[FromIdlNameAttribute("ScorePlf")]
		public abstract SpaceTime.DataModel.CertainPlf ScorePlf
		{
			[FromIdlNameAttribute("_get_ScorePlf")]
			get;
		}
		
		[FromIdlNameAttribute("CostPlf")]
		public abstract SpaceTime.DataModel.CertainPlf CostPlf
		{
			[FromIdlNameAttribute("_get_CostPlf")]
			get;
		}
	}
}
