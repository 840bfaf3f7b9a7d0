/*
 * Declares an abstract CORBA value type that holds a float array and a YUncertainPlf array. The
 * arrays are boxed under the seq1_float and seq1_yplf repository ids, so either may be null. Size,
 * GetItem and GetItemProb are declared for index-based reading and left to the implementation
 * class.
 */
namespace SpaceTime.DataModel
{
	using System;
	using Ch.Elca.Iiop.Idl;
	
	
	[ImplClassAttribute("SpaceTime.DataModel.UncertainPlfImpl")]
	[Serializable()]
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/UncertainPlf:1.0")]
	public abstract class UncertainPlf : IIdlEntity
	{
		
		[BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_float:1.0")]
		protected float[] m__probs;
		
		[BoxedValueAttribute("IDL:SpaceTime/DataModel/seq1_yplf:1.0")]
		protected SpaceTime.DataModel.YUncertainPlf[] m__plfs;
		
		[FromIdlNameAttribute("Size")]
		public abstract int Size();
		
		[FromIdlNameAttribute("GetItem")]
		public abstract SpaceTime.DataModel.YUncertainPlf GetItem(int index);
		
		[FromIdlNameAttribute("GetItemProb")]
		public abstract float GetItemProb(int index);
	}
}
