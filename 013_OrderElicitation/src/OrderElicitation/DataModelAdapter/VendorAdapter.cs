/*
 * Forwards a data-model Vendor's Id and Label through VendorInfo, which the question-text helpers
 * use to display vendors.
 */
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;

using OrderElicitation;
using VendorInfo = OrderElicitation.VendorInfo;

namespace OrderElicitation.DataModelAdapter
{
	public class VendorAdapter : VendorInfo
	{
		private Vendor vendor;
		public VendorAdapter(Vendor vendor)
		{
			this.vendor = vendor;
		}
		public string Id 
		{
			get
			{
				return vendor.Id;
			}
		}
		public string Label
		{
			get
			{
				return vendor.Label;
			}
		}
	}
}
