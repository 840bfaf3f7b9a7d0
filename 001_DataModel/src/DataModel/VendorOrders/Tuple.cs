/*
 * Declares a CORBA value type that pairs an item id with a cost, both kept as public boxed wide
 * strings. Either may be null, and the cost is text rather than a number.
 */
namespace SpaceTime.DataModel.VendorOrders
{
	using System;
	using Ch.Elca.Iiop.Idl;
	using omg.org.CORBA;
	
	
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/VendorOrders/Tuple:1.0")]
	[ImplClassAttribute("SpaceTime.DataModel.VendorOrders.TupleImpl")]
	[Serializable()]
	public abstract class Tuple : IIdlEntity
	{
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		public string itemId;
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		public string cost;
	}
}
