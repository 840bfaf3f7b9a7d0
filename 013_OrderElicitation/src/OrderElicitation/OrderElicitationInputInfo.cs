/*
 * Declares read-only views of order input that VendorsInfo ties together. Through VendorsInfo, a
 * caller looks up resource items and vendors by id, costs per vendor and item, the items per
 * service and the resource functions, each pairing a score and a cost CertainPlfInfo for one event
 * and service.
 */
namespace OrderElicitation
{
    public enum YesNoMaybeSometimesUnknown
    {
        Yes,
        No,
        Maybe,
        Sometimes,
        Unknown
    }

    
    public interface ResourceItemInfo
    {
        string Id { get;}
        string Name {get;}
        int CostType { get; }
        int ServicesCount { get; }
        /// <summary>
        /// Pairs with ServicesCount, which gives how many services this method can be asked for by
        /// index.
        /// </summary>
        string serviceAt(int i);
        

    }
    public interface VendorInfo
    {
        string Id { get; }
        string Label { get; }

    }
    public interface ResourceFunctionInfo
    {

        CertainPlfInfo ScorePlf { get; }
        CertainPlfInfo CostPlf { get; }
        
        string EventId { get; }
        string Service { get; }
    }

    
    public interface VendorsInfo
    {
        double CostFunctionWeight { get; }
        CertainPlfInfo CostFunction { get; }
        string TotalInitialCost { get; }
        double getLowestCost(string itemName);
        /// <summary>
        /// Returns the cost as text, while getLowestCost returns a double.
        /// </summary>
        string getCost(string vendorName, string itemName);
        string[] getItemsForService(string serviceName);
        string[] getResourceItemIds();
        string[] getVendorIds();
        ResourceItemInfo getResourceItem(string itemName);
        VendorInfo getVendor(string vendorName);
        bool hasCompleteVendorList();
        ResourceFunctionInfo[] ResourceFunctions { get; }
    }
}
