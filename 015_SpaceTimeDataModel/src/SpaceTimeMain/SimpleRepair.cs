using System;
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;

namespace SpaceTimeMain
{
	/// <summary>
	/// Fills in the unknown fields of confirmed (simple) orders: the counterpart of MultiToSimpleOrder.repairMulti.
	/// The service comes from an item that serves only one; in the current world the room, start time and
	/// duration come from the event's assignment.
	/// </summary>
	internal class SimpleRepair
	{
		/// <summary>
		/// A parameter of -1 repairs every confirmed order; any other value repairs only the order
		/// with that id.
		/// </summary>
		public static void repairSimple(SpaceTimeDataAdapterImpl dAdapt, bool isCurrentWorld, long parameter)
		{
			OrdersManagerImpl om = (OrdersManagerImpl) dAdapt.GetOrdersManager();
			VendorsManagerImpl vm = (VendorsManagerImpl) dAdapt.GetVendorsManager();
			if (om == null || vm == null)
				return;	// the managers are still being loaded
			// An id with no confirmed order is skipped, as is an order with a null id or one equal
			// to "unknown" in any letter case.
			long[] ids = (parameter != -1) ? new long[] { parameter } : om.GetAllConfirmedOrderIds();
			foreach (long id in ids)
			{
				OrderImpl order = (OrderImpl) om.GetConfirmedOrder(id);
				if (order == null)
					continue;
				// The service is filled in only when the item offers exactly one service, so the
				// choice cannot be ambiguous.
				ResourceItem item = isUnknown(order.ItemId) ? null : vm.GetResourceItem(order.ItemId);
				if (isUnknown(order.Service) && item != null && item.ServicesCount() == 1)
					order.SetService(item.ServiceAt(0));

				SpaceTimeNode evt = isUnknown(order.EventId) ? null : dAdapt.GetNodeById(order.EventId);
				// Room, start and duration are copied only in the current world, from an event
				// that has an assignTo or fixTo edge and whose room is not "grass".
				if (!isCurrentWorld || evt == null || (evt.GetEdge("assignTo") == null && evt.GetEdge("fixTo") == null)
					|| MultiToSimpleOrder.getEventRoom(dAdapt, order.EventId) == "grass")
					continue;
				if (isUnknown(order.RoomId))
					order.SetRoomId(MultiToSimpleOrder.getEventRoom(dAdapt, order.EventId));
				// -1 marks an unknown duration or start time.
				if (order.Duration == -1)
					order.SetDuration(MultiToSimpleOrder.getEventDuration(dAdapt, order.EventId));
				if (order.StartTime == -1)
					order.SetStartTime(MultiToSimpleOrder.getEventStart(dAdapt, order.EventId));
			}
		}

		private static bool isUnknown(string value)
		{
			return value == null || value.ToLower() == "unknown";
		}
	}
}
