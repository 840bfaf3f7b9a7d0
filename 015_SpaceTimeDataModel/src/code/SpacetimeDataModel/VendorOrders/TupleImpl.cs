using System;

namespace SpaceTime.DataModel.VendorOrders
{
	/// <summary>
	/// Summary description for Tuple.
	/// </summary>
	public class TupleImpl : SpaceTime.DataModel.VendorOrders.Tuple
	{
		public TupleImpl()
		{
		}
	}
}
