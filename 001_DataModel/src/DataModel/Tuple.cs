/*
 * Declares a CORBA value type that holds one point as the public double fields xVal and yVal.
 */
namespace SpaceTime.DataModel
{
	using System;
	using Ch.Elca.Iiop.Idl;
	
	
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/Tuple:1.0")]
	[ImplClassAttribute("SpaceTime.DataModel.TupleImpl")]
	[Serializable()]
	public abstract class Tuple : IIdlEntity
	{
		
		public double xVal;
		
		public double yVal;
	}
}
