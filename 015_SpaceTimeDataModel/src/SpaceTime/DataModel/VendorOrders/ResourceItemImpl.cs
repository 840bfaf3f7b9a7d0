using System;
using System.Collections;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel.VendorOrders
{
	/// <summary>
	/// An item a vendor can supply, with its cost type (0 per hour, 1 per item) and the services it serves.
	/// </summary>
	[Serializable()]
	public class ResourceItemImpl : ResourceItem
	{
		public ResourceItemImpl(string id, string label, int costType, ArrayList services)
		{
			m__id = id;
			m__name = label;
			m__costType = costType;
			// Every element of services must be a string, or ToArray throws InvalidCastException.
			// A null list throws as well.
			m__services = (string[])services.ToArray(typeof(string));
		}

		public override string Id
		{
			get { return m__id; }
		}

		public override string Name
		{
			get { return m__name; }
		}

		public override int CostType
		{
			get { return m__costType; }
		}

		public override int ServicesCount()
		{
			return m__services.Length;
		}

		public override string ServiceAt(int index)
		{
			return m__services[index];
		}

		public bool SupportsService(string service)
		{
			// The match is exact and case-sensitive; an unknown service gives false.
			return Array.IndexOf(m__services, service) >= 0;
		}
	}
}
