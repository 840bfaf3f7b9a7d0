namespace SpaceTime.DataModel
{
	/// <summary>Represents an event in SpaceTime world state.
	/// This class does not observe distributed behavior.</summary>
	public class SpaceTimeEventImpl: SpaceTimeEvent
	{
		/// <summary>
		/// Carries no fields and, unlike the other types here, does not derive from
		/// MarshalByRefObject.
		/// </summary>
		public SpaceTimeEventImpl() {}	
	}
}
