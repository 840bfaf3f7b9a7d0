/*
 * Declares a CORBA value type that pairs a source id with an integer change type, both held in
 * public fields; the id travels as a boxed wide string and so may be null.
 */
namespace SpaceTime.DataModel
{
	using System;
	using Ch.Elca.Iiop.Idl;
	using omg.org.CORBA;
	
	
	[RepositoryIDAttribute("IDL:SpaceTime/DataModel/Change:1.0")]
	[ImplClassAttribute("SpaceTime.DataModel.ChangeImpl")]
	[Serializable()]
	public abstract class Change : IIdlEntity
	{
		
		[BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
		public string _sourceId;
		
		public int _changeType;
	}
}
