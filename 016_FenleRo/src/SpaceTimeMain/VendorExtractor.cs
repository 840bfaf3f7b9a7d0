using System;
using System.IO;
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;

namespace SpaceTimeMain
{
    /// <summary>
    /// Fills vendor item costs and lowest market prices from the recorded orders.
    /// </summary>
    class VendorExtractor
    {
        public VendorExtractor()
        {
        }

        /// <summary>
        /// Derives each vendor's item unit cost from every order. With newData true, any differing
        /// cost is overwritten. Otherwise only "indefinite" or "unknown" costs are filled in.
        /// </summary>
        public static void doExtraction(SpaceTimeDataAdapterImpl dAdapt, bool newData)
        {
            VendorsManager venMan = dAdapt.GetVendorsManager();
            OrdersManager ordMan = dAdapt.GetOrdersManager();
            long[] orders = ordMan.GetAllOrderIds();

            for (int i = 0; i < orders.Length; i++)
            {
                Order das = ordMan.GetOrder(orders[i]);
                string vendorId = das.VendorId;
                string itemId = das.ItemId;
                long cost = das.Cost;

                // Orders whose vendor or item id is null or "unknown" in any letter case are
                // skipped.
                if ((vendorId != null) && (itemId != null) && (!vendorId.ToLower().Equals("unknown")) && (!itemId.ToLower().Equals("unknown")))
                {
                    Vendor v = venMan.GetVendor(vendorId);

                    //if not exists, then add vendor to the system
                    if (v == null)
                    {
                        string[] onev = { itemId };
                        string[] onecost = { Convert.ToString(cost) };
                        // The new vendor's name is its id, and it starts with the order's total
                        // cost as text, not the per-unit value worked out below.
                        venMan.AddVendor(vendorId, vendorId, onev, onecost);
                        v = venMan.GetVendor(vendorId);
                    }

                    //update item cost of item of certain vendor
                    string unitCostOrder = null;
                    ResourceItem sitem = venMan.GetResourceItem(itemId);

                    //if cost is 0, then no need to update the cost of the item because we'll have to devide by 0.
                    if ((cost != 0) && (sitem != null))
                    {
                        long itemCostType = sitem.CostType;
                        long itemCount = das.Count;
                        // Integer division turns the duration into whole hours; under 3600 it
                        // gives 0, and the cost is then not divided by duration at all. For
                        // example, cost 1000, duration 7200 and count 5 give 1000 / 2 / 5 = 100.
                        long duration = das.Duration / 3600;

                        //if per unit provided, then directly calculate the unit cost
                        if (itemCostType == (int)ObstacleVariables.CostType.PER_UNIT)
                        {
                            // With a per-unit cost type and a count of zero, no unit cost is
                            // derived and the null branch below runs.
                            if (itemCount != 0)
                                unitCostOrder = Convert.ToString(cost / itemCount);
                        }
                        else
                        {
                            // All divisions here are on longs and truncate toward zero, so the
                            // stored unit cost drops any fraction.
                            long orderCost = cost;
                            if (duration != 0)
                                orderCost = cost / duration;

                            if (itemCount != 0)
                                orderCost /= itemCount;

                            unitCostOrder = Convert.ToString(orderCost);
                        }
                    }

                    //get the current cost of the item at vendor
                    String costAtVendor = v.GetItemCost(itemId);
                    // The unit cost is null when the order cost is 0, the item is not a known
                    // resource item, or a per-unit order has a zero count.
                    if (newData)
                    {
                        //if null cost, then it means the order cost is 0, therefore update the cost at vendor to unknown
                        //because, unless duration of -1 provided, we cannot say if the vendor offers the item or not
                        //if the item cost availability before the update is unknown, then don't update it
                        if (unitCostOrder == null)
                        {
                            //we won't update the item if it's an absent item, because we already know some information about it
                            if (costAtVendor.ToLower().Equals("indefinite") || costAtVendor.ToLower().Equals("absent"))
                            {
                                v.SetItemCost(itemId, "Unknown");
                            }
                        }

                        //means the new order cost differs than what the vendor has
                        else if (!costAtVendor.ToLower().Equals(unitCostOrder))
                        {
                            v.SetItemCost(itemId, unitCostOrder);
                            updateLowestPrice(venMan, itemId, unitCostOrder);
                        }
                    }

                    //if new data was not provided, then update unknown fields only
                    else
                    {
                        if (unitCostOrder == null)
                        {
                            if (costAtVendor.ToLower().Equals("indefinite"))
                            {
                                v.SetItemCost(itemId, "Unknown");
                            }
                        }

                        //means vendor found to offer the item which formerly was unknown to.
                        else if (costAtVendor.ToLower().Equals("indefinite") || (costAtVendor.ToLower().Equals("unknown")))
                        {
                            v.SetItemCost(itemId, unitCostOrder);
                            updateLowestPrice(venMan, itemId, unitCostOrder);
                        }
                    }


                }
            }
        }

        /// <summary>
        /// The lowest price is only replaced when none is set, when it is "unknown", or when the
        /// new cost is strictly lower. Otherwise both strings must parse as long.
        /// </summary>
        private static void updateLowestPrice(VendorsManager venMan, string itemId, string unitCostOrder)
        {
            //update the lowest market price of the item
            string currLowestPrice = venMan.GetLowestCost(itemId);
            if (currLowestPrice == null || currLowestPrice.ToLower().Equals("unknown") || ((long.Parse(unitCostOrder) < long.Parse(currLowestPrice))))
            {
                venMan.SetLowestCost(itemId, unitCostOrder);
            }
        }

        /// <summary>
        /// Writes vendors, items and orders as plain text, creating the file or overwriting it if
        /// it exists.
        /// </summary>
        private static void showDataModelContent(SpaceTimeDataAdapterImpl dAdapt, string fileName)
        {
            StreamWriter sw = File.CreateText(fileName);

            VendorsManager venMan = dAdapt.GetVendorsManager();
            OrdersManager ordMan = dAdapt.GetOrdersManager();

            string[] vendors = venMan.GetAllVendorIds();
            sw.WriteLine("Vendor List:");
            sw.WriteLine();
            for (int i = 0; i < vendors.Length; i++)
            {
                sw.WriteLine("  " + vendors[i]);
                sw.WriteLine("  items:");

                SpaceTime.DataModel.VendorOrders.Tuple[] items = venMan.GetVendor(vendors[i]).AllItemsAndCosts();
                for (int j = 0; j < items.Length; j++)
                {
                    sw.WriteLine("    " + items[j].itemId + ": " + items[j].cost);
                }
            }

            string[] itemIds = venMan.GetAllResourceItemIds();
            sw.WriteLine();
            sw.WriteLine("Item List:");
            sw.WriteLine();
            for (int i = 0; i < itemIds.Length; i++)
            {
                sw.WriteLine("  " + itemIds[i]);
                SpaceTime.DataModel.VendorOrders.ResourceItem si = venMan.GetResourceItem(itemIds[i]);

                //item name
                sw.WriteLine("    Name     : " + si.Name);
                //item id
                sw.WriteLine("    Id       : " + si.Id);
                //cost type of the item: per duration / per unit
                sw.WriteLine("    CostType : " + si.CostType);

                //all services the item contributes to
                sw.WriteLine("    Services :");
                int numServs = si.ServicesCount();
                for (int j = 0; j < numServs; j++)
                {
                    sw.WriteLine("      " + si.ServiceAt(j));
                }
            }

            sw.WriteLine();
            sw.WriteLine("Order List:");
            sw.WriteLine();
            long[] orders = ordMan.GetAllOrderIds();
            for (int i = 0; i < orders.Length; i++)
            {
                Order das = ordMan.GetOrder(orders[i]);
                // The number shown is the order's position in the list, not its id.
                sw.WriteLine("  Order #{0}:", i);

                //id of vendor to whom the order belongs
                sw.WriteLine("    VendorId   : " + das.VendorId);
                //id of the item which the order is about
                sw.WriteLine("    ItemId     : " + das.ItemId);
                //total cost of the order
                sw.WriteLine("    Total Cost : " + das.Cost);
                //quantity of the item in the order
                sw.WriteLine("    Item Count : " + das.Count);
                //total duration of the order
                sw.WriteLine("    Duration   : " + das.Duration);
            }

            sw.Close();
        }
    }
}
