using System;
using System.Collections;

using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;

namespace SpaceTimeMain
{
	/// <summary>
	/// This class will make an order for resource item changes using vendors in SPACETIME, and including
	/// all of the preorders that were made in an order list..
	/// </summary>
	class VendorChooser
	{
		/// <summary>
		/// Pick the cheapest vendor for each item available, factoring in the cost of setup. Must pick vendor, item, and numer of items.
		/// </summary>
		public static void startVendorChooser (SpaceTimeDataAdapterImpl da)
		{
			VendorsManager willy = da.GetVendorsManager ();
			OrdersManager orderList = da.GetOrdersManager ();
			// Existing orders are dropped first, so each run rebuilds the order list only from the
			// preorders.
			orderList.ClearOrders();
			string[] wilma = willy.GetAllVendorIds ();
			System.Collections.ArrayList forWillma = new System.Collections.ArrayList ();
			for (int j = 0; j < wilma.Length; j++)
			{
				forWillma.Add (wilma [j]);
			}

			// we want to look through all the preorders and build an order list of vendors to contact.
			for (int preOrderCount = orderList.PreOrdersCount(), i = 0; i < preOrderCount; i++)
			{
				PreOrder mugsy = (PreOrder) orderList.PreOrderAt(i);

				// get the count from the current preOrder, which will be Orders.
				int armpit = mugsy.Count;
				// Sentinel meaning no offer yet. A total at or above it can never win and counts
				// as no vendor found.
				int lowestPrice = 999999999;
				string jng = "";
				string itemid = "";

				// this is the prestigious service that we need answered
				string service = mugsy.Service;
				string eid = mugsy.EventId;

				// find the assignTo or fixTo edge to get the start and duration
				SpaceTimeEdge jthree = da.GetNodeById(mugsy.EventId).GetEdge ("assignTo");
				// fixTo is read only when the event has no assignTo edge. Start and duration below
				// follow the same assigned-then-fixed order.
				if (jthree == null)
				{
					jthree = da.GetNodeById(mugsy.EventId).GetEdge("fixTo");
				}
				string john = jthree.Target;

				SpaceTimeProperty jp = jthree.GetProperty ("assignedStart");
				if (jp == null)
				{
					jp = jthree.GetProperty("fixedStart");
				}
				int ti = jp.IntValue;
				jp = jthree.GetProperty ("assignedDuration");
				if (jp == null)
				{
					jp = jthree.GetProperty("fixedDuration");
				}
				int dur = jp.IntValue;

				// go through all the remaining vendors and check what they have and how much it costs
				for (int x = 0; x < forWillma.Count; x++)
				{
					Vendor vendor = willy.GetVendor ((string) forWillma[x]);

					// this is an array of tuples containing items and costs
					SpaceTime.DataModel.VendorOrders.Tuple[] items = vendor.AllItemsAndCosts ();

					// go through every one of these
					for (int i1 = 0; i1 < items.Length; i1++)
					{
						ResourceItem item = willy.GetResourceItem (items [i1].itemId);
						bool hadIt = false;

						if (item != null)
						{
							for (int i2 = item.ServicesCount(), i3 = 0; i3 < i2; i3++) 
							{
								// hadIt makes an item count once even if it lists the service more
								// than once.
								if (!hadIt && item.ServiceAt (i3) == service)
								{
									// if we have the right service in the vendor's product
									hadIt = true;
									// string needs to be the cost
									string st = items [i1].cost.ToLower();

									// if it's indefinite, skip it
									if (st.ToLower () != "indefinite"
										&& st.ToLower () != "absent"
										&& st.ToLower () != "unknown")
									{
										// Any cost string other than the three skipped words must
										// parse as a number.
										double dblst = Double.Parse(st);

										// multiply the cost by the count to get the total cost
										dblst *= (double) armpit;

										// check for costs in hours and converts those as well based on duration
										if (item.CostType == 0)
										{
											// Cost type 0 is priced per 3600 units of duration.
											// Cost 20, count 3 and duration 5400 give 20 × 3 × 1.5
											// = 90.
											dblst *= (double) dur / 3600.0d;
										}

										// and now it's a lowest bid
										if (dblst < (double) lowestPrice)
										{
											// Strict less-than means a tie keeps the vendor and
											// item found first.
											jng = vendor.Id;
											itemid = item.Id;
											// The total is truncated to an int, so 89.7 is stored
											// as 89.
											lowestPrice = (int) dblst;
										}
									}
								}
							}
						}
					}
				}
				if (lowestPrice < 999999999)
				{
					// now lowestPrice has been set to the best winner.  Heh.
					// add this order to our list
					orderList.AddOrder(new OrderImpl (eid, service, armpit, jng, itemid, lowestPrice, john, (long)ti, dur));
				}
				else
				{
					// Returns at the first preorder with no priced vendor. Orders already added
					// for earlier preorders stay, and later preorders get none.
					Console.WriteLine ("Error: no suitable vendor found");
					return;
				}
			}
		}
	}
}
