/*
 * Wraps a data-model ResourceItem as a ResourceItemInfo, forwarding its id, name, cost type,
 * service count and indexed service lookup directly, with no conversion or caching.
 */
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;

using OrderElicitation;
using ResourceItemInfo = OrderElicitation.ResourceItemInfo;

namespace OrderElicitation.DataModelAdapter
{
	public class ResourceItemAdapter : ResourceItemInfo
	{
		private ResourceItem item;
		public ResourceItemAdapter(ResourceItem item)
		{
			this.item = item;
		}
		public string Id
		{
			get
			{
				return item.Id;
			}
		}
		public string Name
		{
			get
			{
				return item.Name;
			}
		}
		public int CostType
		{
			get
			{
				return item.CostType;
			}
		}
		public int ServicesCount
		{
			get
			{
				return item.ServicesCount();
			}
		}
		public string serviceAt(int i)
		{
			return item.ServiceAt(i);
		}
	}
}
