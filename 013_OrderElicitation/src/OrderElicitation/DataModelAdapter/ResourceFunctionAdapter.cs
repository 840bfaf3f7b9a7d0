/*
 * Presents a data-model ResourceFunction as a ResourceFunctionInfo. EventId and Service are
 * forwarded directly. ScorePlf and CostPlf build a fresh CertainPlfAdapter on every read, so a
 * null curve throws at that read.
 */
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;

using OrderElicitation;
using ResourceFunctionInfo = OrderElicitation.ResourceFunctionInfo;
using CertainPlfInfo = OrderElicitation.CertainPlfInfo;

namespace OrderElicitation.DataModelAdapter
{
	public class ResourceFunctionAdapter : ResourceFunctionInfo
	{
		private ResourceFunction fn;
		public ResourceFunctionAdapter(ResourceFunction fn)
		{
			this.fn = fn;
		}
		public CertainPlfInfo ScorePlf
		{
			get
			{
				return new CertainPlfAdapter(fn.ScorePlf);
			}
		}
		public CertainPlfInfo CostPlf
		{
			get
			{
				return new CertainPlfAdapter(fn.CostPlf);
			}
		}
		public string EventId
		{
			get
			{
				return fn.EventId;
			}
		}
		public string Service
		{
			get
			{
				return fn.Service;
			}
		}
			
	}
}
