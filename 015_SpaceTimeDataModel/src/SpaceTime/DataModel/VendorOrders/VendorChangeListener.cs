/*
 * Callback contract through which objects report that their data changed.
 */
namespace SpaceTime.DataModel.VendorOrders
{
	public interface VendorChangeListener
	{
		void NotifyChange();
	}
}
