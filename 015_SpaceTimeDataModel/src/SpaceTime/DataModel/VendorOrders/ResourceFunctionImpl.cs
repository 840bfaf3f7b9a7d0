using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel.VendorOrders
{
	/// <summary>
	/// The score and the cost of a service for an event, as functions of the number of items.
	/// </summary>
	[Serializable()]
	public class ResourceFunctionImpl : ResourceFunction
	{
		/// <summary>
		/// Either PLF may be null when its element is absent from the resource functions file.
		/// SaveResourceFn then leaves it out.
		/// </summary>
		public ResourceFunctionImpl(string eventId, string service, CertainPlf score, CertainPlf cost)
		{
			m__eventId = eventId;
			m__service = service;
			m__scorePlf = score;
			m__costPlf = cost;
		}

		public override string EventId
		{
			get { return m__eventId; }
		}

		public override string Service
		{
			get { return m__service; }
		}

		public override CertainPlf ScorePlf
		{
			get { return m__scorePlf; }
		}

		public override CertainPlf CostPlf
		{
			get { return m__costPlf; }
		}
	}
}
