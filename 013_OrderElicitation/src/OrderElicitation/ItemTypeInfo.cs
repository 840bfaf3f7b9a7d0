/*
 * Queries an item-type tree: its root, parents, children and per-type service support, plus a
 * setter for that support.
 */
namespace OrderElicitation
{
    public interface ItemTypeInfo
	{
		string RootItemType { get; }
		string getParentType(string childType);
		string[] getChildTypes(string parentType);
		YesNoMaybeSometimesUnknown 
			supportsService(string itemType, string serviceType);
		void supportsService(string itemType, string serviceType,
			YesNoMaybeSometimesUnknown val);
	}
}
