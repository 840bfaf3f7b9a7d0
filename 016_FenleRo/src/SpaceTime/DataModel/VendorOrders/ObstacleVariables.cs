namespace SpaceTime.DataModel.VendorOrders
{
	/// <summary>
	/// How an item is paid for: ResourceItem.CostType 0 per hour, 1 per item (VendorOrdersLoader: item-hour, item).
	/// </summary>
	public class ObstacleVariables
	{
		/// <summary>
		/// These numbers match the values of ResourceItem.CostType, so renumbering them changes how
		/// stored items are read.
		/// </summary>
		public enum CostType { PER_HOUR = 0, PER_UNIT = 1 }
	}
}
