/*
 * Serves vendor, item, cost and resource-function data from XML elements. Item-type questions go
 * to a FixedItemTypeInfo, which calls back into this object's getResourceItem. Item,
 * vendor-element and cost lookups are cached in hashtables keyed by id or 'vendor/item', filled on
 * first use. Main loads the vendors-and-items and resource-function documents named by its first
 * two arguments. It then builds the question sets of the vendor and service-type elicitors and
 * writes them to the paths in the third and fourth arguments.
 */
using System;
using System.Xml;
using System.Collections;

namespace OrderElicitation.XmlAdapter
{
    public class Vendors : VendorsInfo, ItemTypeInfo
	{
		private XmlElement vendorsEl;
		private XmlElement itemsEl;
		private ItemTypeInfo iti;
		private XmlElement rf;
		private string totalInitialCost = "0";
		private CertainPlfInfo costFn;

		private Hashtable itemElts = new Hashtable();
		private Hashtable vendorElts = new Hashtable();
		private Hashtable items = new Hashtable();
		private Hashtable costs = new Hashtable();

		public Vendors(XmlElement vendorsEl, 
			XmlElement itemsEl,
			XmlElement itemTypeHierEl,
			XmlElement rf)
		{
			this.vendorsEl = vendorsEl;
			this.itemsEl = itemsEl;
			this.rf = rf;
			// The cost function starts with the single point (0,0); while
			// useDecreasingCostHappiness is false, no further points are added.
			this.costFn = new TransientCertainPlf();
			((TransientCertainPlf) costFn).addPoint(0.0, 0.0);
			// Adds 1000 points at x = 10000*i with y = 1 - exp(-0.01*i), rising from 0 toward 1;
			// e.g. i=100 gives x=1,000,000 and y≈0.632. The i=0 point repeats (0,0).
			if(useDecreasingCostHappiness) {
				for(int i=0; i<1000; i++) {
					double x = i * 1.00;
					double y = 1.0 - Math.Exp(-0.010 * x);
					((TransientCertainPlf) costFn).addPoint(
						10000.0 * x, y);
				}
			}

			// Built last, after the fields that getResourceItem uses are set, because
			// FixedItemTypeInfo keeps this instance as its VendorsInfo.
			iti = new FixedItemTypeInfo(this);
		}


		public static void Main(string[] args)
		{
			XmlDocument vendorsAndItemsDoc = new XmlDocument();
			// A null resolver stops the loader from fetching external resources, such as DTDs,
			// that the input refers to.
			vendorsAndItemsDoc.XmlResolver = null;
			vendorsAndItemsDoc.Load(args[0]);
			string expr = "/vendorsAndItems/vendorsList";
			XmlElement vendorsEl = (XmlElement) 
				vendorsAndItemsDoc.SelectSingleNode(expr);
			expr = "/vendorsAndItems/itemsList";
			XmlElement itemsEl = (XmlElement)
				vendorsAndItemsDoc.SelectSingleNode(expr);
			expr = "/vendorsAndItems/itemTypeHierarchy";
			XmlElement itemTypeHierEl = (XmlElement)
				vendorsAndItemsDoc.SelectSingleNode(expr);
			XmlDocument rfDoc = new XmlDocument();
			rfDoc.XmlResolver = null;
			rfDoc.Load(args[1]);
			XmlElement rf = rfDoc.DocumentElement;
			Vendors vendors = new Vendors(vendorsEl, 
				itemsEl, itemTypeHierEl, rf);

			VendorElicitor ve = new VendorElicitor();
			ServiceTypeElicitor ste = new ServiceTypeElicitor();
			OrderElicitor[] orderElicitors = 
				{ve, ste};
			ElicitationCollator ec = new ElicitationCollator(
				orderElicitors);

			// Arguments: 0 is the vendors-and-items file, 1 the resource-function file, 2 and 3
			// the output paths for the two question files.
			OrderElicitationUtils.writeQuestionFile(ve, vendors, args[2]);
			OrderElicitationUtils.writeQuestionFile(ste, vendors, args[3]);

			// Ends the process with status 0 once both question files are written.
			Environment.Exit(0);

			XmlDocument dynDoc = 
				ec.getQuestions(vendors, 50);

			STEGUI.ServiceTypeElicitorGUI gui 
				= new STEGUI.ServiceTypeElicitorGUI();
			gui.load(dynDoc);
			Console.Error.WriteLine("START");
			System.Windows.Forms.Application.Run(gui);
			Console.Error.WriteLine("FINISH");

			XmlTextWriter xtw = new XmlTextWriter("OUT",
				System.Text.Encoding.UTF8);
			xtw.Formatting = System.Xml.Formatting.Indented;
			dynDoc.Save(xtw);
			xtw.Close();
		}

		public string TotalInitialCost
		{
			get { return totalInitialCost; }
		}

		/// <summary>
		/// Creates new ResourceFunction objects, parsing every function element under rf again, on
		/// each read.
		/// </summary>
		public ResourceFunctionInfo[] ResourceFunctions
		{
			get
			{
				string expr = ".//function";
				XmlNodeList funcs = rf.SelectNodes(expr);
				ResourceFunctionInfo[] ret 
					= new ResourceFunctionInfo[funcs.Count];
				for(int i=0; i<funcs.Count; i++) {
					ret[i] = new ResourceFunction(
						(XmlElement) funcs.Item(i));
				}
				return ret;
			}
		}

		private XmlElement getVendorEl(string vendorName)
		{
			XmlElement ret = 
				(XmlElement) vendorElts[vendorName];
			// Missing vendors are stored as null and so are searched again on the next call.
			if(ret != null) {
				return ret;
			}

			string expr = ".//vendor[id='" + vendorName + "']";
			ret = (XmlElement) 
				vendorsEl.SelectSingleNode(expr);
			vendorElts[vendorName] = ret;
			return ret;
		}

		private XmlElement getItemEl(string itemName)
		{
			XmlElement ret = (XmlElement) itemElts[itemName];
			if(ret != null) {
				return ret;
			}

			string expr = ".//item[id='" + itemName + "']";
			ret = (XmlElement) 
				itemsEl.SelectSingleNode(expr);
			itemElts[itemName] = ret;
			return ret;

		}

		public ResourceItemInfo getResourceItem(string itemName)
		{
			Console.Error.WriteLine("GETRI: " + itemName);
			ResourceItemInfo ret = 
				(ResourceItemInfo) items[itemName];
			if(ret != null) { return ret; }
			
			XmlElement itemEl = getItemEl(itemName);
			// Ids absent from itemsEl give null, which FixedItemTypeInfo.supportsService treats as
			// a type name.
			if(itemEl==null) {
				return null;
			}
			ret = new ResourceItem(itemEl);
			items[itemName] = ret;
			return ret;
		}

		public VendorInfo getVendor(string vendorName)
		{
			// Builds a new Vendor on each call from the cached element.
			return new Vendor(getVendorEl(vendorName));
		}

		public double getLowestCost(string itemName)
		{
			double min = double.PositiveInfinity;
			string[] venIds = getVendorIds();
			foreach(string ven in venIds) {
				string costString = getCost(ven, itemName);
				// Costs that do not parse, such as the 'indefinite' from getCost, are skipped, and
				// if no vendor has a numeric cost the result stays PositiveInfinity. E.g. costs
				// '12.5', 'indefinite' and '9' give 9.
				try {
					double cost = Double.Parse(costString);
					min = Math.Min(min, cost);
				} catch(Exception) { }
			}
			return min;
		}

		private string getCostKey(string vendorName, string itemName)
		{
			return vendorName + "/" + itemName;
		}

		public string getCost(string vendorName, string itemName)
		{
			// Cache hit for this vendor/item pair; the 'indefinite' answer is never stored, so it
			// is worked out again each time.
			string ret = (string) costs[getCostKey(vendorName, itemName)];
			if(ret != null) { return ret; }

			XmlElement vendorEl = getVendorEl(vendorName);
			string expr = "items/item[id='" + itemName + "']";
			XmlElement itemEl = (XmlElement)
				vendorEl.SelectSingleNode(expr);
			expr = "cost";
			if(itemEl == null) { return "indefinite"; }	// the vendor lists no such item
			ret = itemEl.SelectSingleNode(expr).InnerText;
			costs[getCostKey(vendorName, itemName)] = ret;
			return ret;
		}

		public string[] getItemsForService(string serviceName)
		{
			// Selects direct item children of itemsEl with at least one service child equal to the
			// name, since = against a node set is true if any node matches.
			string expr = "item[services/service = '" 
				+ serviceName + "']/id";
			XmlNodeList items = itemsEl.SelectNodes(expr);
			string[] ret = new string[items.Count];
			for(int i=0; i<items.Count; i++) {
				ret[i] = ((XmlElement) items.Item(i)).InnerText;
			}
			return ret;
		}

		public string[] getResourceItemIds()
		{			
			string expr = "item/id";
			XmlNodeList items = itemsEl.SelectNodes(expr);
			string[] ret = new string[items.Count];
			for(int i=0; i<items.Count; i++) {
				ret[i] = ((XmlElement) items.Item(i)).InnerText;
			}
			return ret;
		}

		public string[] getVendorIds()
		{
			string expr = "vendor/id";
			XmlNodeList vendors = vendorsEl.SelectNodes(expr);
			string[] ret = new string[vendors.Count];
			for(int i=0; i<vendors.Count; i++) {
				ret[i] = ((XmlElement) vendors.Item(i)).InnerText;
			}
			return ret;
		}

		public bool hasCompleteVendorList()
		{
			// GetAttribute gives an empty string when complete is absent, so a missing attribute
			// means false; the comparison ignores case.
			if(vendorsEl.GetAttribute("complete").ToLower().Equals(
				"true")) {
				return true;
			}
			return false;
		}

		public double CostFunctionWeight
		{
			get { return 1.0; }
		}

		public CertainPlfInfo CostFunction
		{
			get { return costFn; }
		}

		/// <summary>
		/// These item-type members pass each call straight through to iti.
		/// </summary>
		public string RootItemType
		{
			get { return iti.RootItemType; }
		}

		public string getParentType(string childType)
		{
			return iti.getParentType(childType);
		}

		public string[] getChildTypes(string parentType)
		{
			return iti.getChildTypes(parentType);
		}

		public YesNoMaybeSometimesUnknown 
			supportsService(string itemType, string serviceType)
		{
			return iti.supportsService(itemType, serviceType);
		}

		public void supportsService(string itemType, string serviceType,
			YesNoMaybeSometimesUnknown val)
		{
			iti.supportsService(itemType, serviceType, val);
		}

		private ArrayList getServicesForItem(ResourceItemInfo ri)
		{
			ArrayList ret = new ArrayList();
			for(int i=0; i<ri.ServicesCount; i++) {
				ret.Add(ri.serviceAt(i));
			}
			return ret;
		}
	
		/// <summary>
		/// Switches on the 1000-point cost curve in the constructor; it is read once per
		/// construction.
		/// </summary>
		private static bool useDecreasingCostHappiness = false;
	}
}
