using System;
using System.Collections;
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;

namespace SpaceTimeMain
{
	class UtilityCalculator
	{
        public UtilityCalculator()
        {
        }

        /// <summary>
        /// Gives each order change the vendor optimizer made its utility: the new order's less the old one's, where an
        /// order is worth its event's score for the ordered count plus its cost as the vendors' cost function rates it.
        /// Considers the first numToConsider changes (0 = all) and prints their total, for checking the performance.
        /// </summary>
        public static void StartUtilityCalc(SpaceTimeDataAdapterImpl dAdapt, int numToConsider)
        {
            OrdersManagerImpl om = (OrdersManagerImpl)dAdapt.GetOrdersManager();
            // Changes are gathered as placements, then modifications, then cancellations, so
            // numToConsider takes the first N in that order.
            ArrayList changes = new ArrayList();
            for (int i = 0; i < om.PlacementsCount(); i++)
                changes.Add(om.PlacementAt(i));
            for (int i = 0; i < om.ModificationsCount(); i++)
                changes.Add(om.ModificationAt(i));
            for (int i = 0; i < om.CancellationsCount(); i++)
                changes.Add(om.CancellationAt(i));

            double total = 0;
            int considered = 0;
            foreach (OrderChangeImpl change in changes)
            {
                if (numToConsider != 0 && considered == numToConsider)
                    break;
                // A null old or new order scores 0, so a change with only one side counts just
                // that side's worth, added or subtracted.
                change.Utility = orderUtility(dAdapt, change.GetNewOrder()) - orderUtility(dAdapt, change.GetOldOrder());
                total += change.Utility;
                considered++;
            }
            Console.WriteLine("Utility of the " + considered + " order changes: " + total);
        }

        private static double orderUtility(SpaceTimeDataAdapterImpl dAdapt, Order order)
        {
            if (order == null)
                return 0;
            VendorsManagerImpl vm = (VendorsManagerImpl)dAdapt.GetVendorsManager();
            double utility = 0;
            for (int i = 0; i < vm.ResourceFunctionCount(); i++)
            {
                ResourceFunction fn = vm.ResourceFunctionAt(i);
                // Every score function matching both event and service adds its value at the
                // ordered count. Null or empty functions add nothing.
                if (fn.EventId == order.EventId && fn.Service == order.Service && fn.ScorePlf != null && fn.ScorePlf.Size() > 0)
                    utility += fn.ScorePlf.GetYatX(order.Count);
            }
            if (vm.GetCostFunction() != null && vm.GetCostFunction().Size() > 0)
                utility += vm.GetCostFunctionWeight() * vm.GetCostFunction().GetYatX(order.Cost);
            return utility;
        }
	}
}
