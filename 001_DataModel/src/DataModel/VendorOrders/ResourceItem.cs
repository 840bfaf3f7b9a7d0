/*
 * Declares an abstract CORBA value type for a vendor resource: an id and a name as nullable boxed
 * strings, an integer cost type, and a list of service names. Id, Name and CostType are read
 * through abstract getters. The service list is read by index through ServicesCount and ServiceAt,
 * and the implementation class supplies all of these.
 */
namespace SpaceTime.DataModel.VendorOrders
{
	using System;
	using Ch.Elca.Iiop.Idl;
	using omg.org.CORBA;
	
	
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/VendorOrders/ResourceItem:1.0")]
	[ImplClassAttribute("SpaceTime.DataModel.VendorOrders.ResourceItemImpl")]
	[Serializable()]
	public abstract class ResourceItem : IIdlEntity
	{
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		protected string m__id;
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		protected string m__name;
		
		protected int m__costType;
		
		/// <summary>
		/// This field uses the same repository id as the seq1_wstring class, so the services travel
		/// as a boxed sequence of boxed wide strings, and the array itself may be null.
		/// </summary>
		[BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")]
		protected string[] m__services;
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		[FromIdlNameAttribute("Id")]
		public abstract string Id
		{
			[FromIdlNameAttribute("_get_Id")]
			[return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
			get;
		}
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		[FromIdlNameAttribute("Name")]
		public abstract string Name
		{
			[FromIdlNameAttribute("_get_Name")]
			[return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
			get;
		}
		
		[FromIdlNameAttribute("CostType")]
		public abstract int CostType
		{
			[FromIdlNameAttribute("_get_CostType")]
			get;
		}
		
		[FromIdlNameAttribute("ServicesCount")]
		public abstract int ServicesCount();
		
		[FromIdlNameAttribute("ServiceAt")]
		[return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		public abstract string ServiceAt(int index);
	}
}
