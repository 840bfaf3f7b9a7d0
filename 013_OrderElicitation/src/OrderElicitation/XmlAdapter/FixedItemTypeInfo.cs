/*
 * Answers item-type tree and service-support questions from two XML strings held in the class. The
 * first is a hierarchy of itemType elements linked by isa. The second is a list of concrete items,
 * each naming its type in an isa attribute. Parent and child lookups query both documents, types
 * before items. Service support first checks the services that the VendorsInfo lists for an item,
 * then inherits servicePred values down the type chain from the root, so each step of a lookup can
 * call getParentType and RootItemType. Parent and service answers are memoised per instance in two
 * hashtables that nothing here clears.
 */
using System;
using System.Xml;
using System.Collections;

namespace OrderElicitation.XmlAdapter
{
	public class FixedItemTypeInfo : ItemTypeInfo 
	{
		/// <summary>
		/// Root element of the parsed hierStr document, holding the itemType elements.
		/// </summary>
		private XmlElement itemTypeHierEl;
		/// <summary>
		/// Root of the parsed itemsStr document, whose item elements carry isa as an attribute and
		/// id as a child element; the XPath queries below rely on that split.
		/// </summary>
		private XmlElement itemsEl;
		/// <summary>
		/// Source of the vendor-side item records consulted first by supportsService.
		/// </summary>
		private VendorsInfo vi;

		/// <summary>
		/// Maps a type or item id to its isa value, filled on first lookup.
		/// </summary>
		private Hashtable parentCache = new Hashtable();
		/// <summary>
		/// Maps keys from getSvcPredKey to the value found by walking the type chain; answers taken
		/// from an item's own service list are not stored here.
		/// </summary>
		private Hashtable svcPredCache = new Hashtable();

		/// <summary>
		/// Parses the two static strings into separate documents when the instance is built, so
		/// later edits to hierStr or itemsStr affect only instances created afterwards.
		/// </summary>
		public FixedItemTypeInfo(VendorsInfo vi) 
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(hierStr);
			itemTypeHierEl = doc.DocumentElement;
			doc = new XmlDocument();
			doc.LoadXml(itemsStr);
			itemsEl = doc.DocumentElement;

			this.vi = vi;
		}

		/// <summary>
		/// Copies the item's services into a list so supportsService can test membership with
		/// Contains, which compares strings by value.
		/// </summary>
		private ArrayList getServicesForItem(ResourceItemInfo ri)
		{
			ArrayList ret = new ArrayList();
			for(int i=0; i<ri.ServicesCount; i++) {
				ret.Add(ri.serviceAt(i));
			}
			return ret;
		}

		public string RootItemType 
		{
			get
			{
				// Matches the itemType whose isa attribute is missing or empty, since not(@isa !=
				// '') is true in both cases; with hierStr that is 'item'. The query runs again on
				// every call, including once per level of getServicePredsForItemType.
				string expr =	".//itemType[not(@isa != '')]/@id";
				return itemTypeHierEl.SelectSingleNode(expr).InnerText;
			}
		}

		public string getParentType(string childType)
		{			
			// Cache hit from an earlier lookup of this exact id.
			string ret = (string) parentCache[childType];
			if(ret != null) { return ret; }
			
			ret = null;
			// Types are looked up in the hierarchy first; for example 'breakfast' gives 'meal'
			// here.
			string expr = ".//itemType[@id='" + childType + "']/@isa";
			XmlNode isaNode = itemTypeHierEl.SelectSingleNode(expr);
			if(isaNode != null)
				ret = isaNode.InnerText;
			else {			
				// Not a type, so the id is treated as a concrete item and its isa comes from the
				// items list; for example 'wirelessMic' gives 'microphone'. The predicate compares
				// the item's id child element, not an attribute.
				expr = ".//item[id='" + childType + "']/@isa";
				ret = itemsEl.SelectSingleNode(expr).InnerText;
			}
			parentCache[childType] = ret;
			return ret;
		}

		/// <summary>
		/// Returns direct children only: types from the hierarchy first, then matching items.
		/// Nothing is cached. For example 'microphone' has no child types and four items, giving
		/// wirelessMic, lavalierMic, podiumMic, panelMic; an item id, which nothing names as isa,
		/// gives an empty array.
		/// </summary>
		public string[] getChildTypes(string parentType)
		{
			string expr = ".//itemType[@isa='" + parentType + "']/@id";
			XmlNodeList itemTypes = itemTypeHierEl.SelectNodes(expr);
			expr = ".//item[@isa='" + parentType + "']/id";
			XmlNodeList itemsList = itemsEl.SelectNodes(expr);

			// Sized for both result sets; after the first loop i equals itemTypes.Count, so the
			// second loop writes right after the types.
			string[] ret = new string[itemTypes.Count + itemsList.Count];
			int i=0;
			for(; i<itemTypes.Count; i++) {
				ret[i] = itemTypes.Item(i).InnerText;
			}
			for(int j=0; j<itemsList.Count; j++) {
				ret[i+j] = itemsList.Item(j).InnerText;
			}
			return ret;
		}

		/// <summary>
		/// Builds the svcPredCache key, e.g. itemType 'vase' and service 's' give 'vase/s'.
		/// </summary>
		private string getSvcPredKey(string itemType, string serviceType)
		{
			return itemType + "/" + serviceType;
		}

		/// <summary>
		/// Resolves support in three steps. An item whose VendorsInfo record lists the service is
		/// Yes at once. Otherwise the lookup moves to that item's parent type, or stays on itemType
		/// when VendorsInfo has no such item, and takes the service's inherited predicate value. A
		/// service with no predicate anywhere on the chain gives Maybe.
		/// </summary>
		public YesNoMaybeSometimesUnknown 
			supportsService(string itemType, string serviceType)
		{
			// Only chain-walk results are cached; a Yes from the item's own list is worked out
			// again on each call.
			string cacheKey = getSvcPredKey(itemType, serviceType);
			if(svcPredCache.ContainsKey(cacheKey)) {
				return (YesNoMaybeSometimesUnknown) 
					svcPredCache[cacheKey];
			}

			// see if this item overrides
			string key = itemType;
			// Ids not listed by VendorsInfo come back null and leave key as itemType, which is how
			// type names such as 'meal' are handled.
			ResourceItemInfo ri = vi.getResourceItem(itemType);
			if(ri!=null) {
				ArrayList servs = getServicesForItem(ri);
				if(servs.Contains(serviceType)) {
					return YesNoMaybeSometimesUnknown.Yes;
				}

				// An item's own servicePred entries are not searched; its services list stands in
				// for them and its parent type supplies the rest, e.g. 'wirelessMic' becomes
				// 'microphone'.
				key = getParentType(itemType);
			}

			// Fresh table of service name to value for the whole chain from the root down to key.
			Hashtable cache = getServicePredsForItemType(key);
			YesNoMaybeSometimesUnknown ret;
			if(cache.Contains(serviceType)) {
				ret = (YesNoMaybeSometimesUnknown) cache[serviceType];
			} else {
				// No servicePred for this service anywhere on the chain; with the embedded
				// hierStr, which has no servicePred elements, every chain lookup ends here.
				ret = YesNoMaybeSometimesUnknown.Maybe;
			}
			svcPredCache[cacheKey] = ret;
			return ret;
		}

		public void supportsService(string itemType, string serviceType,
			YesNoMaybeSometimesUnknown val)
		{
		}

		/// <summary>
		/// Builds the inherited predicate table recursively. The root gets an empty table; each
		/// lower level takes its parent's table, turns Sometimes into Maybe, then applies its own
		/// servicePred entries. Each call returns a new table, so callers may change it. E.g. for
		/// 'laptop' the chain is item, avItem, computer, laptop, and a Sometimes set on computer
		/// reaches laptop as Maybe.
		/// </summary>
		private Hashtable getServicePredsForItemType(string itemType)
		{
			// Stops the recursion at the root, which contributes no predicates.
			if(itemType.Equals(RootItemType)) {
				return new Hashtable();
			}
			string parentType = getParentType(itemType);

			// get set of hashes from my parents
			string expr = ".//itemType[@id='" + itemType + 
				"']/servicePred";
			XmlNodeList preds = itemTypeHierEl.SelectNodes(expr);

			Hashtable ret = getServicePredsForItemType(parentType);
			// Iterates a copy of the keys because assigning into a Hashtable while enumerating its
			// Keys invalidates the enumerator. The downgrade runs once per level, so a
			// grandparent's Sometimes is already Maybe when it arrives here.
			foreach(string service in new ArrayList(ret.Keys)) {
				if(((YesNoMaybeSometimesUnknown) ret[service])
					==YesNoMaybeSometimesUnknown.Sometimes) 
				{
					ret[service] = 
						YesNoMaybeSometimesUnknown.Maybe;
				}
			}
			// Own predicates are applied after the downgrade, so a type that states Sometimes
			// itself keeps it, and any value it gives overrides the inherited one.
			for(int i=0; i<preds.Count; i++) {
				XmlElement pred = (XmlElement) preds.Item(i);
				// Each servicePred names its service in the serviceName attribute and holds the
				// value name as text.
				string svcKey = pred.GetAttribute("serviceName");
				string predString = pred.InnerText;
				// Parsed ignoring case, so 'yes' and 'Yes' both give Yes; text naming no member
				// makes Enum.Parse throw ArgumentException.
				YesNoMaybeSometimesUnknown svcVal = 
					(YesNoMaybeSometimesUnknown) 
					Enum.Parse(typeof(YesNoMaybeSometimesUnknown), 
					predString, true);
				ret[svcKey] = svcVal;
			}
			return ret;
		}


		/// <summary>
		/// Fixed type tree: every itemType but the root names its parent in isa, and ids are
		/// unique, so the id-based lookups find a single node.
		/// </summary>
		public static string hierStr =  @"
  <itemTypeHierarchy>
    <itemType id='item'/>
    <itemType id='foodItem' isa='item'/>
    <itemType id='meal' isa='foodItem'/>
    <itemType id='breakfast' isa='meal'/>
    <itemType id='lunch' isa='meal'/>
    <itemType id='dinner' isa='meal'/>
    <itemType id='snack' isa='foodItem'/>
    <itemType id='floralItem' isa='item'/>
    <itemType id='vase' isa='floralItem'/>
    <itemType id='crystalVase' isa='vase'/>
    <itemType id='plainVase' isa='vase'/>
    <itemType id='decorativePlant' isa='floralItem'/>
    <itemType id='centerpiece' isa='floralItem'/>
    <itemType id='guard' isa='item'/>
    <itemType id='avItem' isa='item'/>
    <itemType id='microphone' isa='avItem'/>
    <itemType id='projector' isa='avItem'/>
    <itemType id='computer' isa='avItem'/>
    <itemType id='laptop' isa='computer'/>
    <itemType id='telecomItem' isa='avItem'/>
    <itemType id='videoPlayer' isa='avItem'/>
    <itemType id='audioPlayer' isa='avItem'/>
  </itemTypeHierarchy>
";
		/// <summary>
		/// Concrete items attached to types of hierStr through isa; these ids are what
		/// getParentType resolves when a name is not a type.
		/// </summary>
		public static string itemsStr = @"
<itemsList>
  <item isa='audioPlayer'><id>cdPlayer</id></item>
  <item isa='videoPlayer'><id>tvVCRDVD</id></item>
  <item isa='videoPlayer'><id>TV</id></item>
  <item isa='avItem'><id>flipCharts</id></item>
  <item isa='avItem'><id>easel</id></item>
  <item isa='telecomItem'><id>phones</id></item>
  <item isa='telecomItem'><id>faxMachine</id></item>
  <item isa='avItem'><id>computerConnection</id></item>
  <item isa='microphone'><id>wirelessMic</id></item>
  <item isa='microphone'><id>lavalierMic</id></item>
  <item isa='microphone'><id>podiumMic</id></item>
  <item isa='microphone'><id>panelMic</id></item>
  <item isa='avItem'><id>podium</id></item>
  <item isa='avItem'><id>lecturn</id></item>
  <item isa='avItem'><id>videoTaping</id></item>
  <item isa='avItem'><id>laserPointer</id></item>
  <item isa='projector'><id>videoProjector</id></item>
  <item isa='projector'><id>computerProjector</id></item>
  <item isa='projector'><id>slideProjector</id></item>
  <item isa='projector'><id>overheadProjector</id></item>
  <item isa='laptop'><id>pcLaptop</id></item>
  <item isa='laptop'><id>appleLaptop</id></item>
  <item isa='breakfast'><id>smallBuffetBreakfastAtkins</id></item>
  <item isa='breakfast'><id>smallBuffetBreakfastKosher</id></item>
  <item isa='breakfast'><id>smallBuffetBreakfastRegular</id></item>
  <item isa='breakfast'><id>smallBuffetBreakfastVegetarian</id></item>
  <item isa='breakfast'><id>smallBuffetBreakfastVegan</id></item>
  <item isa='breakfast'><id>largeBuffetBreakfastAtkins</id></item>
  <item isa='breakfast'><id>largeBuffetBreakfastKosher</id></item>
  <item isa='breakfast'><id>largeBuffetBreakfastRegular</id></item>
  <item isa='breakfast'><id>largeBuffetBreakfastVegetarian</id></item>
  <item isa='breakfast'><id>largeBuffetBreakfastVegan</id></item>
  <item isa='breakfast'><id>continentalAtkins</id></item>
  <item isa='breakfast'><id>continentalKosher</id></item>
  <item isa='breakfast'><id>continentalRegular</id></item>
  <item isa='breakfast'><id>continentalVegetarian</id></item>
  <item isa='breakfast'><id>continentalVegan</id></item>
  <item isa='lunch'><id>smallBuffetLunchAtkins</id></item>
  <item isa='lunch'><id>smallBuffetLunchKosher</id></item>
  <item isa='lunch'><id>smallBuffetLunchRegular</id></item>
  <item isa='lunch'><id>smallBuffetLunchVegetarian</id></item>
  <item isa='lunch'><id>smallBuffetLunchVegan</id></item>
  <item isa='lunch'><id>largeBuffetLunchAtkins</id></item>
  <item isa='lunch'><id>largeBuffetLunchKosher</id></item>
  <item isa='lunch'><id>largeBuffetLunchRegular</id></item>
  <item isa='lunch'><id>largeBuffetLunchVegetarian</id></item>
  <item isa='lunch'><id>largeBuffetLunchVegan</id></item>
  <item isa='lunch'><id>soupSandwichAtkins</id></item>
  <item isa='lunch'><id>soupSandwichKosher</id></item>
  <item isa='lunch'><id>soupSandwichRegular</id></item>
  <item isa='lunch'><id>soupSandwichVegetarian</id></item>
  <item isa='lunch'><id>soupSandwichVegan</id></item>
  <item isa='lunch'><id>boxLunchAtkins</id></item>
  <item isa='lunch'><id>boxLunchKosher</id></item>
  <item isa='lunch'><id>boxLunchRegular</id></item>
  <item isa='lunch'><id>boxLunchVegetarian</id></item>
  <item isa='lunch'><id>boxLunchVegan</id></item>
  <item isa='lunch'><id>lightBanquetLunchAtkins</id></item>
  <item isa='lunch'><id>lightBanquetLunchKosher</id></item>
  <item isa='lunch'><id>lightBanquetLunchRegular</id></item>
  <item isa='lunch'><id>lightBanquetLunchVegetarian</id></item>
  <item isa='lunch'><id>lightBanquetLunchVegan</id></item>
  <item isa='lunch'><id>mediumBanquetLunchAtkins</id></item>
  <item isa='lunch'><id>mediumBanquetLunchKosher</id></item>
  <item isa='lunch'><id>mediumBanquetLunchRegular</id></item>
  <item isa='lunch'><id>mediumBanquetLunchVegetarian</id></item>
  <item isa='lunch'><id>mediumBanquetLunchVegan</id></item>
  <item isa='lunch'><id>fancyBanquetLunchAtkins</id></item>
  <item isa='lunch'><id>fancyBanquetLunchKosher</id></item>
  <item isa='lunch'><id>fancyBanquetLunchRegular</id></item>
  <item isa='lunch'><id>fancyBanquetLunchVegetarian</id></item>
  <item isa='lunch'><id>fancyBanquetLunchVegan</id></item>
  <item isa='lunch'><id>mediumBanquetLunchAtkinsAlcohol</id></item>
  <item isa='lunch'><id>mediumBanquetLunchKosherAlcohol</id></item>
  <item isa='lunch'><id>mediumBanquetLunchRegularAlcohol</id></item>
  <item isa='lunch'><id>mediumBanquetLunchVegetarianAlcohol</id></item>
  <item isa='lunch'><id>mediumBanquetLunchVeganAlcohol</id></item>
  <item isa='lunch'><id>fancyBanquetLunchAtkinsAlcohol</id></item>
  <item isa='lunch'><id>fancyBanquetLunchKosherAlcohol</id></item>
  <item isa='lunch'><id>fancyBanquetLunchRegularAlcohol</id></item>
  <item isa='lunch'><id>fancyBanquetLunchVegetarianAlcohol</id></item>
  <item isa='lunch'><id>fancyBanquetLunchVeganAlcohol</id></item>
  <item isa='dinner'><id>receptionAtkins</id></item>
  <item isa='dinner'><id>receptionKosher</id></item>
  <item isa='dinner'><id>receptionRegular</id></item>
  <item isa='dinner'><id>receptionVegetarian</id></item>
  <item isa='dinner'><id>receptionVegan</id></item>
  <item isa='dinner'><id>lightBanquetDinnerAtkins</id></item>
  <item isa='dinner'><id>lightBanquetDinnerKosher</id></item>
  <item isa='dinner'><id>lightBanquetDinnerRegular</id></item>
  <item isa='dinner'><id>lightBanquetDinnerVegetarian</id></item>
  <item isa='dinner'><id>lightBanquetDinnerVegan</id></item>
  <item isa='dinner'><id>mediumBanquetDinnerAtkins</id></item>
  <item isa='dinner'><id>mediumBanquetDinnerKosher</id></item>
  <item isa='dinner'><id>mediumBanquetDinnerRegular</id></item>
  <item isa='dinner'><id>mediumBanquetDinnerVegetarian</id></item>
  <item isa='dinner'><id>mediumBanquetDinnerVegan</id></item>
  <item isa='dinner'><id>fancyBanquetDinnerAtkins</id></item>
  <item isa='dinner'><id>fancyBanquetDinnerKosher</id></item>
  <item isa='dinner'><id>fancyBanquetDinnerRegular</id></item>
  <item isa='dinner'><id>fancyBanquetDinnerVegetarian</id></item>
  <item isa='dinner'><id>fancyBanquetDinnerVegan</id></item>
  <item isa='dinner'><id>mediumBanquetDinnerAtkinsAlcohol</id></item>
  <item isa='dinner'><id>mediumBanquetDinnerKosherAlcohol</id></item>
  <item isa='dinner'><id>mediumBanquetDinnerRegularAlcohol</id></item>
  <item isa='dinner'><id>mediumBanquetDinnerVegetarianAlcohol</id></item>
  <item isa='dinner'><id>mediumBanquetDinnerVeganAlcohol</id></item>
  <item isa='dinner'><id>fancyBanquetDinnerAtkinsAlcohol</id></item>
  <item isa='dinner'><id>fancyBanquetDinnerKosherAlcohol</id></item>
  <item isa='dinner'><id>fancyBanquetDinnerRegularAlcohol</id></item>
  <item isa='dinner'><id>fancyBanquetDinnerVegetarianAlcohol</id></item>
  <item isa='dinner'><id>fancyBanquetDinnerVeganAlcohol</id></item>
  <item isa='snack'><id>cheeseFruitAtkins</id></item>
  <item isa='snack'><id>cheeseFruitKosher</id></item>
  <item isa='snack'><id>cheeseFruitRegular</id></item>
  <item isa='snack'><id>cheeseFruitVegetarian</id></item>
  <item isa='snack'><id>cheeseFruitVegan</id></item>
  <item isa='foodItem'><id>pizzaPartyAtkins</id></item>
  <item isa='foodItem'><id>pizzaPartyKosher</id></item>
  <item isa='foodItem'><id>pizzaPartyRegular</id></item>
  <item isa='foodItem'><id>pizzaPartyVegetarian</id></item>
  <item isa='foodItem'><id>pizzaPartyVegan</id></item>
  <item isa='snack'><id>giftBasketAtkins</id></item>
  <item isa='snack'><id>giftBasketKosher</id></item>
  <item isa='snack'><id>giftBasketRegular</id></item>
  <item isa='snack'><id>giftBasketVegetarian</id></item>
  <item isa='snack'><id>giftBasketVegan</id></item>
  <item isa='snack'><id>drinksPastryAtkins</id></item>
  <item isa='snack'><id>drinksPastryKosher</id></item>
  <item isa='snack'><id>drinksPastryRegular</id></item>
  <item isa='snack'><id>drinksPastryVegetarian</id></item>
  <item isa='snack'><id>drinksPastryVegan</id></item>
  <item isa='plainVase'><id>plainVaseSmall</id></item>
  <item isa='plainVase'><id>plainVaseMedium</id></item>
  <item isa='plainVase'><id>plainVaseLarge</id></item>
  <item isa='crystalVase'><id>crystalVaseSmall</id></item>
  <item isa='crystalVase'><id>crystalVaseMedium</id></item>
  <item isa='crystalVase'><id>crystalVaseLarge</id></item>
  <item isa='centerpiece'><id>centerpieceSmall</id></item>
  <item isa='centerpiece'><id>centerpieceMedium</id></item>
  <item isa='centerpiece'><id>centerpieceLarge</id></item>
  <item isa='decorativePlant'><id>decorativePlantSmall</id></item>
  <item isa='decorativePlant'><id>decorativePlantMedium</id></item>
  <item isa='decorativePlant'><id>decorativePlantLarge</id></item>
  <item isa='guard'><id>plainClothes</id></item>
  <item isa='guard'><id>uniformed</id></item>
</itemsList>
";

	}
}
