/*
 * Presents the data model's VendorsManager as both VendorsInfo and ItemTypeInfo for the elicitors.
 * The constructor takes the manager and a starting cost from the data adapter, then builds a
 * FixedItemTypeInfo around this object, and every item-type query is delegated to it. Vendor,
 * item, cost and resource-function queries go to the manager, and each result is wrapped in a
 * fresh adapter. getLowestCost falls back to scanning every vendor's quoted cost when the manager
 * reports no lowest cost.
 */
using System;
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;

using OrderElicitation;
using CertainPlfInfo = OrderElicitation.CertainPlfInfo;

namespace OrderElicitation.DataModelAdapter
{
	public class VendorsManagerAdapter : VendorsInfo, ItemTypeInfo
	{
		private VendorsManager vm;
		private ItemTypeInfo iti;
		public string RootItemType
		{
			get
			{
				return iti.RootItemType;
			}
		}
		public string getParentType(string childType)
		{
			return iti.getParentType(childType);
		}
		public string[] getChildTypes(string parentType)
		{
			return iti.getChildTypes(parentType);
		}
		public YesNoMaybeSometimesUnknown supportsService(string itemType, string serviceType)
		{
			return iti.supportsService(itemType, serviceType);
		}
		public void supportsService(string itemType, string serviceType, YesNoMaybeSometimesUnknown val)
		{
			iti.supportsService(itemType, serviceType, val);
		}
		public string StartingCost
		{
			get
			{
				return startingCost;
			}
		}
		public string TotalInitialCost
		{
			get
			{
				return StartingCost;
			}
		}
		private string startingCost = "0";
		public VendorsManagerAdapter(SpaceTimeDataAdapter dAdapt)
		{
			vm = dAdapt.GetVendorsManager();
			vm.GetCostFunction();
			// Read once here from the totalInitialCost money property of the "grass" node and kept
			// as text. StartingCost and TotalInitialCost both return this same string.
			startingCost = dAdapt.GetNodeById("grass").GetProperty("totalInitialCost").MoneyValue.ToString();
			double costWeight = vm.GetCostFunctionWeight();
			iti = new XmlAdapter.FixedItemTypeInfo(this);
		}
		public ResourceFunctionInfo[] ResourceFunctions
		{
			get
			{
				// Each read builds a new array of new adapters, one per manager resource function,
				// in the manager's index order.
				ResourceFunctionInfo[] retVal = new ResourceFunctionInfo[vm.ResourceFunctionCount()];
				for ( int i = 0; i < vm.ResourceFunctionCount(); i++ )
				{
					retVal[i] = new ResourceFunctionAdapter(vm.ResourceFunctionAt(i));
				}
				return retVal;
			}
		}
		public CertainPlfInfo CostFunction
		{
			get
			{
				return new CertainPlfAdapter(vm.GetCostFunction());
			}
		}
		public double CostFunctionWeight
		{
			get
			{
				return vm.GetCostFunctionWeight();
			}
		}
		public string[] getItemsForService(string serviceName)
		{
			return vm.GetItemsForService(serviceName);
		}
		public string[] getResourceItemIds()
		{
			return vm.GetAllResourceItemIds();
		}
		public string[] getVendorIds()
		{
			return vm.GetAllVendorIds();
		}
		public OrderElicitation.ResourceItemInfo getResourceItem(string itemName)
		{
			// A missing item yields null rather than an adapter wrapping null.
			ResourceItem item = vm.GetResourceItem(itemName);
			if ( item == null ) 
			{
				return null;
			}
			return new ResourceItemAdapter(item);
		}
		public OrderElicitation.VendorInfo getVendor(string vendorName)
		{
			return new VendorAdapter(vm.GetVendor(vendorName));
		}
		public bool hasCompleteVendorList()
		{
			return vm.IsVendorListComplete();
		}
		public double getLowestCost(string itemName)
		{
			string lowCost = vm.GetLowestCost(itemName);
			
			// When the manager has no lowest cost, the minimum parseable vendor cost is used. For
			// example, costs "12", "n/a" and "7" give 7. Text that fails to parse is skipped,
			// other parse errors such as a null cost are logged, and NaN is returned if nothing
			// parses.
			if ( lowCost == null )
			{
				double bestCost = Double.PositiveInfinity;
				foreach ( string vendorName in getVendorIds() )
				{
					string vendorCost = getCost(vendorName, itemName);
					try
					{
						bestCost = Math.Min(bestCost, Double.Parse(vendorCost));
					}
					catch ( System.FormatException )
					{ 
						// ignore
					}
					catch ( Exception ex )
					{
						System.Console.Error.WriteLine("PROB: " + ex);
					}
				}
				if ( bestCost < Double.PositiveInfinity )
				{
					return bestCost;
				}
				return Double.NaN;
			}
			return Double.Parse(lowCost);
		}
		public string getCost(string vendorName, string itemName)
		{
			return vm.GetCost(vendorName, itemName);
		}
	}
}
