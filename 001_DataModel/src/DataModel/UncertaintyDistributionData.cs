/*
 * Declares an abstract CORBA value type whose only state is an Item array, boxed as seq1_item so
 * it may be null on the wire. Every operation is abstract and left to the implementation class:
 * Size and GetItem for access by index, IsSingular, and summaries that return a range string, an
 * average, a minimum and a maximum.
 */
namespace SpaceTime.DataModel
{
	using System;
	using Ch.Elca.Iiop.Idl;
	
	
	[ImplClassAttribute("SpaceTime.DataModel.UncertaintyDistributionDataImpl")]
	[Serializable()]
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/UncertaintyDistributionData:1.0")]
	public abstract class UncertaintyDistributionData : IIdlEntity
	{
		
		[BoxedValueAttribute("IDL:SpaceTime/DataModel/seq1_item:1.0")]
		protected SpaceTime.DataModel.Item[] m__items;
		
		[FromIdlNameAttribute("Size")]
		public abstract int Size();
		
		[FromIdlNameAttribute("IsSingular")]
		public abstract bool IsSingular();
		
		[FromIdlNameAttribute("GetItem")]
		public abstract SpaceTime.DataModel.Item GetItem(int index);
		
		[FromIdlNameAttribute("GetRangeString")]
		[return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		public abstract string GetRangeString();
		
		[FromIdlNameAttribute("GetAverage")]
		public abstract float GetAverage();
		
		[FromIdlNameAttribute("GetMin")]
		public abstract float GetMin();
		
		[FromIdlNameAttribute("GetMax")]
		public abstract float GetMax();
	}
}
