using System;

namespace SpaceTime.DataModel.VendorOrders
{
	/// <summary>
	/// Summary description for Tuple.
	/// </summary>
	[Serializable()]
	public class TupleImpl : SpaceTime.DataModel.VendorOrders.Tuple
	{
		/// <summary>
		/// Adds no state; fields such as itemId and cost come from Tuple.
		/// </summary>
		public TupleImpl()
		{
		}
	}
}
