using System;
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;

namespace SpaceTimeMain
{
	/// <summary>
	/// Summary description for OrderDifference.
	/// </summary>
	public class OrderDifference
	{
		public static void startOrderDiff(SpaceTimeDataAdapterImpl dAdapt)
		{
			OrdersManagerImpl omanager = (OrdersManagerImpl)(dAdapt.GetOrdersManager());
			long[] curOrd = omanager.GetAllConfirmedOrderIds();
			long[] workingOrds = omanager.GetAllOrderIds();

			int sizeCur = curOrd.Length;
			int sizeWork = workingOrds.Length;

			OrderImpl[] currentOrders = new OrderImpl[sizeCur];
			OrderImpl[] workingOrders = new OrderImpl[sizeWork];
			
			//clear the changes buffer
			omanager.ClearOrderChanges();

			for(int i = 0; i < sizeCur; i++)
			{
				currentOrders[i] = (OrderImpl)omanager.GetConfirmedOrder(curOrd[i]);
			}
			for(int i = 0; i < sizeWork; i++)
			{
				workingOrders[i] = (OrderImpl)omanager.GetOrder(workingOrds[i]);
			}


			// For each working order, exact matches are tried before event/service matches, and a
			// confirmed order taken by one working order is unavailable to later ones.
			for(int i = 0; i < sizeWork; i++)
			{
				bool found = false;
				//first try to find an identical order
				for(int j = 0; j < sizeCur; j++)
				{
					if(equalOrder(workingOrders[i], currentOrders[j]))
					{
						//remove both orders from list
						currentOrders[j] = currentOrders[sizeCur - 1];
						currentOrders[sizeCur - 1] = null;	
						sizeCur--;
						found = true;
						break;
					}
				}
				//if no identical order is found, see if an order
				//with a different cost can be found, in this case
				//do not remove the other order
				if(!found)
				{
					for(int j = 0; j < sizeCur; j++)
					{
						// Only EventId and Service are compared here, and with exact case.
						if(workingOrders[i].EventId == currentOrders[j].EventId &&
							workingOrders[i].Service == currentOrders[j].Service)
						{
							//if a duplicate order is found, mark the old one deleted and add
							//the new one to order changes.
							OrderBaseImpl oldAsBase = new OrderBaseImpl(currentOrders[j].EventId,currentOrders[j].Service);
							OrderBaseImpl newAsBase = new OrderBaseImpl(workingOrders[i].EventId, workingOrders[i].Service);
							OrderChange orderChange = omanager.CreateOrderChange(0,oldAsBase,newAsBase);
							omanager.AddModification(orderChange);
							//remove the order from list
							currentOrders[j] = currentOrders[sizeCur - 1];
							currentOrders[sizeCur - 1] = null;	
							sizeCur--;
							found = true;
							break;
						}
					}
				}
				//if no match is found, add the order to placement changes list
				if(!found)
				{
					OrderBaseImpl newOrderAsBase = new OrderBaseImpl(workingOrders[i].EventId, workingOrders[i].Service);
					OrderChange oChange = omanager.CreateOrderChange(0,null,newOrderAsBase);
					omanager.AddPlacement(oChange);
				}
			}
			//if there are unmatched confirmed orders, add them to cancellations list
			for(int i = 0; i < sizeCur; i++)
			{
				OrderBaseImpl oldOrderAsBase = new OrderBaseImpl(currentOrders[i].EventId, currentOrders[i].Service);
				OrderChange oChange = omanager.CreateOrderChange(0,oldOrderAsBase,null);
				omanager.AddCancellation(oChange);
			}
		}
		
		public static bool equalOrder(OrderImpl order1, OrderImpl order2)
		{
			bool equal = true;
			// Strings compare ignoring case via ToLower, and a null field throws
			// NullReferenceException. Every field is checked, and any difference gives false.
			if(order1.EventId.ToLower() != order2.EventId.ToLower())
				equal = false;
			if(order1.ItemId.ToLower() != order2.ItemId.ToLower())
				equal = false;
			if(order1.RoomId.ToLower() != order2.RoomId.ToLower())
				equal = false;
			if(order1.Service.ToLower() != order2.Service.ToLower())
				equal = false;
			if(order1.StartTime != order2.StartTime)
				equal = false;
			if(order1.Cost != order2.Cost)
				equal = false;
			if(order1.Count != order2.Count)
				equal = false;
			if(order1.Duration != order2.Duration)
				equal = false;
			if(order1.VendorId.ToLower() != order2.VendorId.ToLower())
				equal = false;
			return equal;
		}
	}
}
