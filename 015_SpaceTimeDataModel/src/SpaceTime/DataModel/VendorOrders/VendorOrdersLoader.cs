using System;
using System.Xml;
using System.Collections;
using SpaceTime.DataModel;

namespace SpaceTime.DataModel.VendorOrders {

	/// <summary>
	/// An instance of this class loads vendor and order data from xml files.
	/// </summary>
	public class VendorOrdersLoader
	{
		private OrdersManagerImpl _ordersManager;
		private VendorsManagerImpl _vendorsManager;
		private Parameters _params;
		
		/// <summary>
		/// One flag per required file, indexed by the constants below. Multiorders and best orders
		/// have no slot and are never checked.
		/// </summary>
		private bool[] _loadStatus = new bool[7];

		private static readonly string XMLELEM_FILES = "files";
		private static readonly string XMLELEM_FILE = "file";
		
		private static readonly string XMLELEM_COST_FUNCTION = "costFunction";
		private static readonly string XMLELEM_PLF = "plf";
		private static readonly string XMLELEM_RULELIST = "ruleList";

		private static readonly string XMLELEM_VENDORS_LIST = "vendorsList";
		private static readonly string XMLELEM_ITEMS_LIST = "itemsList";
		private static readonly string XMLELEM_ID = "id";
		private static readonly string XMLELEM_COST = "cost";
		private static readonly string XMLELEM_LABEL = "label";
		private static readonly string XMLELEM_ITEMS = "items";
		private static readonly string XMLELEM_ITEM = "item";
		private static readonly string XMLELEM_VENDOR = "vendor";
		private static readonly string XMLELEM_COST_TYPE = "costType";
		private static readonly string XMLELEM_SERVICES = "services";
		private static readonly string XMLELEM_SERVICE = "service";

		private static readonly string XMLELEM_PREORDERS = "preOrders";
		private static readonly string XMLELEM_PREORDER = "preOrder";
		private static readonly string XMLELEM_EVENTID = "eventID";
		private static readonly string XMLELEM_ITEMCOUNT = "itemCount";

		private static readonly string XMLELEM_MULTIORDERS = "multiOrders";
		private static readonly string XMLELEM_ORDER = "order";
		private static readonly string XMLELEM_ORDERS = "orders";
		private static readonly string XMLELEM_VENDORID = "vendorID";
		private static readonly string XMLELEM_EXTERNID = "externalID";
		private static readonly string XMLELEM_ITEMID = "itemID";
		private static readonly string XMLELEM_ROOMID = "roomID";
		private static readonly string XMLELEM_START_TIME = "startTime";
		private static readonly string XMLELEM_DURATION = "duration";

		private static readonly string XMLELEM_ORDER_CHANGES = "orderChanges";
		private static readonly string XMLELEM_PLACEMENTS = "placements";
		private static readonly string XMLELEM_CANCELLATIONS = "cancellations";
		private static readonly string XMLELEM_MODIFICATIONS = "modifications";
		private static readonly string XMLELEM_PLACEMENT = "placement";
		private static readonly string XMLELEM_CANCELLATION = "cancellation";
		private static readonly string XMLELEM_MODIFICATION = "modification";
		private static readonly string XMLELEM_OLDORDER = "oldOrder";
		private static readonly string XMLELEM_NEWORDER = "newOrder";

		private static readonly string XMLELEM_LOWEST_COSTS = "lowestCosts";
		private static readonly string XMLELEM_LOWEST_COST = "lowestCost";

		private static readonly string XMLELEM_FUNCTIONS = "functions";
		private static readonly string XMLELEM_FUNCTION = "function";
		private static readonly string XMLELEM_SCOREPLF = "scorePlf";
		private static readonly string XMLELEM_COSTPLF = "costPlf";
		private static readonly string XMLELEM_URL = "url";
		
		private static readonly string XMLATTR_ID = "id";
		private static readonly string XMLATTR_WEIGHT = "weight";
		private static readonly string XMLATTR_PRIORITY = "priority";
		private static readonly string XMLATTR_COMPLETE = "complete";
		private static readonly string XMLATTR_UTILITY = "utility";

		/// <summary>
		/// Stored in ResourceItem.CostType; "item-hour" maps to 0 and "item" to 1.
		/// </summary>
		public static readonly int COSTTYPE_ITEMHOUR = 0;
		public static readonly int COSTTYPE_ITEM = 1;
		private static readonly string ITEMHOUR = "item-hour";
		private static readonly string ITEM = "item";

		/// <summary>
		/// These index both FILE_IDS and _loadStatus, so all three must stay in the same order.
		/// </summary>
		private static readonly int COST_FUNCTION = 0;
		private static readonly int VENDORS_LIST = 1;
		private static readonly int LOWEST_COST = 2;
		private static readonly int RESOURCE_FN = 3;
		private static readonly int PREORDER = 4;
		private static readonly int ORDER = 5;
		private static readonly int ORDER_CHANGES = 6;
		/// <summary>
		/// The id attributes in the file list must match these strings exactly, case included.
		/// </summary>
		private static readonly string[] FILE_IDS = new string[] {"costFunction", "vendorsList", "lowestCost", "resourceFn", "preOrder", "order", "orderChanges"};


		
		/// <summary>
		/// The constructor that takes as parameters the XML file
		/// with the list of the vendor and order data files and
		/// the SpaceTimeDataAdapter object.
		/// </summary>
		/// <param name="vendorFiles">The path to the XML file.</param>
		/// <param name="dAdapt">The SpacTimeDataAdapter object.</param>
		public VendorOrdersLoader(string vendorFiles, SpaceTimeDataAdapter dAdapt) {
			_params = dAdapt.GetParameters();
			
			// Both managers exist before any file loads, so every LoadFile call fills the same
			// pair.
			_ordersManager = new OrdersManagerImpl(dAdapt);
			_vendorsManager = new VendorsManagerImpl(dAdapt);
			
			try {
				XmlTextReader reader = OpenReader(vendorFiles);
				XmlDocument dataFilesDoc = new XmlDocument();
				dataFilesDoc.Load(reader);
				
				XmlNode filesNode = dataFilesDoc.SelectSingleNode(XMLELEM_FILES);
				// Only file children are read. Each needs an id attribute, and its text is a path
				// under WorkingPath/db.
				foreach (XmlNode fileNode in filesNode.ChildNodes) {
					if (XMLELEM_FILE.Equals(fileNode.Name)) {
						string id = fileNode.Attributes.GetNamedItem(XMLATTR_ID).Value;
						string filename = dAdapt.WorkingPath+"/db/"+fileNode.InnerText;
						// Files load in listed order. Order changes resolve their ids against
						// orders already loaded, so listing them after the order files avoids
						// lookups that must wait until later.
						LoadFile(id, filename);
					}
				}
				
				// Throws if a required file was missing or failed. The catch below also swallows
				// this, so the caller always gets a loader.
				CheckLoadStatus();
			} catch (Exception e) {
				// The message appears only in debug mode; the managers keep whatever did load.
				if (_params.debugModeOn)
					Console.WriteLine("Warning loading vendor orders main config file: "+e.Message);
			}
		}
		
		/// <summary>
		/// Once the load from the XML file has finished, this
		/// method is used to extract the VendorsManager instance
		/// that contains all loaded data with respect to the
		/// vendor data files.
		/// </summary>
		/// <returns>The VendorsManager object.</returns>
		public VendorsManager PopVendorsManager() {
			// Call once per loader: the field is cleared here, so a second call fails.
			// Initialization is finished only when the manager is handed out.
			VendorsManager vm = (VendorsManager) _vendorsManager;
			_vendorsManager = null;
			((VendorsManagerImpl) vm).InitializationFinished();
			return vm;
		}
		
		/// <summary>
		/// Once the load from the XML file has finished, this
		/// method is used to extract the OrdersManager instance
		/// that contains all loaded data with respect to the
		/// order data files.
		/// </summary>
		/// <returns>The OrdersManager object.</returns>
		public OrdersManager PopOrdersManager() {
			// After this, order changes mark the adapter for backup, and added multiorders are
			// converted at once.
			OrdersManager om = (OrdersManager) _ordersManager;
			_ordersManager = null;
			((OrdersManagerImpl) om).InitializationFinished();
			return om;
		}
		
		/// <summary>
		/// Creates an XML reader for the given file that does not
		/// resolve external resources.
		/// </summary>
		/// <param name="path">The path to the XML file.</param>
		/// <returns>The XmlTextReader object.</returns>
		private static XmlTextReader OpenReader(string path) {
			XmlTextReader reader = new XmlTextReader(path);
			// With no resolver, external DTDs and entities are not fetched.
			reader.XmlResolver = null;
			return reader;
		}
		
		/// <summary>
		/// This method loads data from a particular
		/// vendor or order data file.
		/// </summary>
		/// <param name="id">ID string of the file.</param>
		/// <param name="filename">The relative path to the XML data file.</param>
		private void LoadFile(string id, string filename) {
			try {
				XmlTextReader reader = OpenReader(filename);
				XmlDocument doc = new XmlDocument();
				doc.Load(reader);
				
				// The id is compared case-sensitively. An unknown id still parses the file but
				// loads nothing.
				if (FILE_IDS[COST_FUNCTION].Equals(id)) {
					LoadCostFunction(doc);
				}
				
				if (FILE_IDS[VENDORS_LIST].Equals(id)) {
					LoadVendorsList(doc);
				}
				
				if (FILE_IDS[LOWEST_COST].Equals(id)) {
					LoadLowestCost(doc);
				}
				
				if (FILE_IDS[RESOURCE_FN].Equals(id)) {
					LoadResourceFn(doc);
				}
				
				if (FILE_IDS[PREORDER].Equals(id)) {
					LoadPreorder(doc);
				}
				
				if (FILE_IDS[ORDER].Equals(id)) {
					LoadOrder(doc, true);
				}
				
				if (FILE_IDS[ORDER_CHANGES].Equals(id)) {
					LoadOrderChanges(doc);
				}
				
				reader.Close();
				
			} catch (Exception e) {
				// A file that cannot be opened or parsed is reported here, and its load flag stays
				// false.
				Console.WriteLine("Error loading file "+filename+":\n"+e.Message);
			}	
		}
		
		/// <summary>
		/// This method is used to check if all required data
		/// files have been successfully loaded. If not, an
		/// exception is thrown.
		/// </summary>
		private void CheckLoadStatus() {
			string unloaded = "";
			// Example: missing preOrder and order files give "preOrder,order," with the trailing
			// comma kept.
			for (int i=0; i<_loadStatus.Length; i++)
				if (!_loadStatus[i])
					unloaded += FILE_IDS[i]+",";
			
			if (!unloaded.Equals(""))
				throw new Exception("The following config files were not loaded: "+unloaded);
		}
		
		/// <summary>
		/// Entry method used to serialize the system in the save directory of
		/// the current user path.
		/// </summary>
		/// <param name="vm">The VendorsManager object that will be serialized.</param>
		/// <param name="om">The OrdersManager object that will be serialized.</param>
		/// <param name="workingDir">The path to the user working directory.</param>
		public static void Backup(VendorsManager vm, OrdersManager om, string workingDir) {
			// These names must match the ones read by the VendorOrdersLoader(SpaceTimeDataAdapter)
			// constructor. An exception from one Save stops the later files, leaving a mix of new
			// and earlier backups.
			SaveCostFunction(vm).Save(workingDir+"/save/costFunction.ord");
			SaveVendorsList(vm).Save(workingDir+"/save/vendors.ord");
			SaveLowestCosts(vm).Save(workingDir+"/save/lowestCosts.ord");
			SaveResourceFn(vm).Save(workingDir+"/save/resourceFn.ord");
			SavePreorder(om).Save(workingDir+"/save/preOrder.ord");
			// Confirmed orders go to simpleOrders.ord and proposed orders to bestOrders.ord.
			// Derived orders go to neither.
			SaveOrder(om, true).Save(workingDir+"/save/simpleOrders.ord");
			SaveOrder(om, false).Save(workingDir+"/save/bestOrders.ord");
			SaveOrderChanges(om).Save(workingDir+"/save/orderChanges.ord");
			SaveMultiOrder(om).Save(workingDir+"/save/multiOrders.ord");
		}

		/// <summary>
		/// Entry method used to serialize the vendors manager in the database directory of
		/// the current user path.
		/// </summary>
		/// <param name="vm">The VendorsManager object that will be serialized.</param>
		/// <param name="om">The OrdersManager object that will be serialized.</param>
		/// <param name="workingDir">The path to the user working directory.</param>
		public static void Publish(VendorsManager vm, OrdersManager om, string workingDir) {
			// Only the vendors and items list is written, and it goes to db rather than save.
			SaveVendorsList(vm).Save(workingDir+"/db/vendors.ord");
		}


		/// <summary>
		/// Loads from an XML backup file the vendor and order 
		/// system state.
		/// </summary>
		/// <param name="dAdapt">The SpaceTimeDataAdapter object, used to load some server parameters.</param>
		public VendorOrdersLoader(SpaceTimeDataAdapter dAdapt) {
			// Unlike the file-list constructor, a missing or malformed backup file throws out of
			// here. Only errors inside each Load method are caught, and load status is not
			// checked.
			_params = dAdapt.GetParameters();
			
			_ordersManager = new OrdersManagerImpl(dAdapt);
			_vendorsManager = new VendorsManagerImpl(dAdapt);
			
			string userPath = dAdapt.WorkingPath;
			XmlDocument doc = new XmlDocument();
			XmlTextReader reader = OpenReader(userPath+"/save/costFunction.ord");
			doc.Load(reader);
			LoadCostFunction(doc);
			reader.Close();
			
			doc = new XmlDocument();
			reader = OpenReader(userPath+"/save/vendors.ord");
			doc.Load(reader);
			LoadVendorsList(doc);
			reader.Close();
			
			doc = new XmlDocument();
			reader = OpenReader(userPath+"/save/lowestCosts.ord");
			doc.Load(reader);
			LoadLowestCost(doc);
			reader.Close();
			
			doc = new XmlDocument();
			reader = OpenReader(userPath+"/save/resourceFn.ord");
			doc.Load(reader);
			LoadResourceFn(doc);
			reader.Close();
			
			doc = new XmlDocument();
			reader = OpenReader(userPath+"/save/preOrder.ord");
			doc.Load(reader);
			LoadPreorder(doc);
			reader.Close();
			
		   	doc = new XmlDocument();
			reader = OpenReader(userPath+"/save/simpleOrders.ord");
			doc.Load(reader);
			// Each confirmed order triggers a repair and cost updates as it is added.
			LoadOrder(doc, true);
			reader.Close();
			
			doc = new XmlDocument();
			reader = OpenReader(userPath+"/save/bestOrders.ord");
			doc.Load(reader);
			LoadOrder(doc, false);
			reader.Close();
			
			// Orders are loaded before order changes, so each change can resolve its order ids
			// when it is created.
			doc = new XmlDocument();
			reader = OpenReader(userPath+"/save/orderChanges.ord");
			doc.Load(reader);
			LoadOrderChanges(doc);
			reader.Close();

			// Multiorders are only stored here because loading is not finished; their conversion
			// waits for ConvertMultiorder.
			doc = new XmlDocument();
			reader = OpenReader(userPath+"/save/multiOrders.ord");
			doc.Load(reader);
			LoadMultiOrder(doc);
			reader.Close();
		}
		
		/// <summary>
		/// This method loads the cost function of the vendor
		/// universe from an XML element.
		/// </summary>
		/// <param name="doc">The XmlDocument object that contains the data.</param>
		private void LoadCostFunction(XmlDocument doc) {
			try {
				// A missing costFunction element still counts as loaded. A present one must carry
				// a weight attribute.
				XmlNode costFunctionNode = doc.SelectSingleNode(XMLELEM_COST_FUNCTION);
				if (costFunctionNode != null) {
					_vendorsManager.SetCostFunctionWeight(Double.Parse(costFunctionNode.Attributes.GetNamedItem(XMLATTR_WEIGHT).Value));
					foreach(XmlNode node in costFunctionNode.ChildNodes) {
						if (XMLELEM_PLF.Equals(node.Name)) {
							_vendorsManager.SetCostFunctionPriority(Int32.Parse(node.Attributes.GetNamedItem(XMLATTR_PRIORITY).Value));
							// The priority attribute is required on the plf element. A second plf
							// replaces the first.
							_vendorsManager.SetCostFunction(SpaceTimeDataAdapterImpl.LoadCertainPlf(node));
						}
						else if (XMLELEM_RULELIST.Equals(node.Name)) {
							// The rule list node is kept as it is, and SaveCostFunction copies it
							// back into the saved file.
							_vendorsManager.CostFunctionRules = node;
						}
					}
				}
				_loadStatus[COST_FUNCTION] = true;
			} catch (Exception e) {
				Console.Error.WriteLine("Error loading cost function file: "+e.Message);
			}
		}
		
		/// <summary>
		/// Saves the vendors manager cost function into an
		/// XmlDocument.
		/// </summary>
		/// <param name="vm"> The VendorsManager object to serialize.</param>
		/// <returns>The XML document containing all cost function information.</returns>
		private static XmlDocument SaveCostFunction(VendorsManager vm) {
			XmlDocument doc = new XmlDocument();
			XmlElement costFunctionNode = doc.CreateElement(XMLELEM_COST_FUNCTION);
			if (vm.GetCostFunction() != null) {
				SetXmlNodeAttribute(costFunctionNode, XMLATTR_WEIGHT, vm.GetCostFunctionWeight().ToString());
				XmlElement plfNode = SpaceTimeDataAdapterImpl.CreateLinearFunctionElement(vm.GetCostFunction(), doc);
				SetXmlNodeAttribute(plfNode, XMLATTR_PRIORITY, vm.GetCostFunctionPriority().ToString());
				costFunctionNode.AppendChild(plfNode);
				if (((VendorsManagerImpl) vm).CostFunctionRules != null) {
					XmlNode nodeRules = doc.ImportNode(((VendorsManagerImpl) vm).CostFunctionRules, true);
					costFunctionNode.AppendChild(nodeRules);
				}
			}
			doc.AppendChild(costFunctionNode);
			return doc;
		}
		
		/// <summary>
		/// Loads from an XML element the vendors and resources.
		/// </summary>
		/// <param name="doc">The XmlDocument with all serialized data.</param>
		private void LoadVendorsList(XmlDocument doc) {
			try {
				// LastChild is the root element even when the file starts with an XML declaration.
				// That root must contain both vendorsList and itemsList.
				XmlNode vendorsListNode = doc.LastChild.SelectSingleNode(XMLELEM_VENDORS_LIST);
				XmlNode itemsListNode = doc.LastChild.SelectSingleNode(XMLELEM_ITEMS_LIST);
				// The complete attribute is optional; without it the manager's default stays.
				if (vendorsListNode.Attributes.GetNamedItem(XMLATTR_COMPLETE) != null)
					_vendorsManager.SetVendorListComplete(Boolean.Parse(vendorsListNode.Attributes.GetNamedItem(XMLATTR_COMPLETE).Value));
				foreach (XmlNode vendorNode in vendorsListNode.ChildNodes) {
					string id = null;
					string label = null;
					ArrayList itemsIds = new ArrayList();
					ArrayList costs = new ArrayList();
					// A missing id or label stays null, and costs are kept as strings.
					foreach (XmlNode node in vendorNode.ChildNodes) {
						if (XMLELEM_ID.Equals(node.Name))
							id = node.InnerText.Trim();
						else if (XMLELEM_LABEL.Equals(node.Name))
							label = node.InnerText.Trim();
						else if (XMLELEM_ITEMS.Equals(node.Name)) {
							foreach (XmlNode itemNode in node.ChildNodes) {
								// Each item needs id and cost children. A missing one throws and
								// stops the rest of the file.
								itemsIds.Add(itemNode.SelectSingleNode(XMLELEM_ID).InnerText.Trim());
								costs.Add(itemNode.SelectSingleNode(XMLELEM_COST).InnerText.Trim());
							}
						}
					}
					VendorImpl v = new VendorImpl(id, label, itemsIds, costs);
					_vendorsManager.AddVendor(v);
				}
				foreach (XmlNode itemNode in itemsListNode.ChildNodes) {
					string id = null;
					string label = null;
					int costType = 0;
					ArrayList services = new ArrayList();
					foreach (XmlNode node in itemNode.ChildNodes) {
						if (XMLELEM_ID.Equals(node.Name))
							id = node.InnerText.Trim();
						else if (XMLELEM_LABEL.Equals(node.Name))
							label = node.InnerText.Trim();
						else if (XMLELEM_COST_TYPE.Equals(node.Name)) {
							string costTypeString = node.InnerText.Trim();
							// A costType other than "item-hour" means per item. Without the
							// element, the item stays per hour (0).
							costType = ITEMHOUR.Equals(costTypeString)?COSTTYPE_ITEMHOUR:COSTTYPE_ITEM;
						} else if (XMLELEM_SERVICES.Equals(node.Name)) {
							foreach (XmlNode serviceNode in node.ChildNodes) {
								if (XMLELEM_SERVICE.Equals(serviceNode.Name))
									services.Add(serviceNode.InnerText.Trim());
							}
						}
					}
					ResourceItemImpl ri = new ResourceItemImpl(id, label, costType, services);
					_vendorsManager.AddResourceItem(ri);
				}
				// The flag is set only if everything parsed. Vendors and items added before a
				// failure stay.
				_loadStatus[VENDORS_LIST] = true;
			} catch (Exception e) {
				Console.Error.WriteLine("Error loading vendors file: "+e.Message);
			}
		}

		/// <summary>
		/// Saves the vendors manager vendors and resources into an
		/// XmlDocument.
		/// </summary>
		/// <param name="vm"> The VendorsManager object to serialize.</param>
		/// <returns>The XML document containing all vendor information.</returns>
		private static XmlDocument SaveVendorsList(VendorsManager vm) {
			XmlDocument doc = new XmlDocument();
			// The root name is not checked on load, because LoadVendorsList reads LastChild.
			XmlElement vendorsListAndItemsListNode = doc.CreateElement("vendorsAndItems");
			XmlElement vendorsListNode = doc.CreateElement(XMLELEM_VENDORS_LIST);
			SetXmlNodeAttribute(vendorsListNode, XMLATTR_COMPLETE, vm.IsVendorListComplete().ToString());
			string[] ids = vm.GetAllVendorIds();
			foreach(string vId in ids) {
				Vendor v = vm.GetVendor(vId);
				XmlElement vendorNode = doc.CreateElement(XMLELEM_VENDOR);
				SetChildNode(vendorNode, XMLELEM_ID, vId);
				SetChildNode(vendorNode, XMLELEM_LABEL, v.Label);
				XmlElement itemsListNode = doc.CreateElement(XMLELEM_ITEMS);
				Tuple[] itemsIds = v.AllItemsAndCosts();
				foreach(Tuple item in itemsIds) {
					XmlElement itemNode = doc.CreateElement(XMLELEM_ITEM);
					SetChildNode(itemNode, XMLELEM_ID, item.itemId);
					SetChildNode(itemNode, XMLELEM_COST, item.cost);
					itemsListNode.AppendChild(itemNode);
				}
				vendorNode.AppendChild(itemsListNode);
				vendorsListNode.AppendChild(vendorNode);
			}
			vendorsListAndItemsListNode.AppendChild(vendorsListNode);
			{
				XmlElement itemsListNode = doc.CreateElement(XMLELEM_ITEMS_LIST);
				{
					string[] idsI = vm.GetAllResourceItemIds();
					foreach(string iId in idsI) {
						ResourceItem ri = vm.GetResourceItem(iId);
						XmlElement itemNode = doc.CreateElement(XMLELEM_ITEM);
						SetChildNode(itemNode, XMLELEM_ID, iId);
						SetChildNode(itemNode, XMLELEM_LABEL, ri.Name);
						XmlElement servicesNode = doc.CreateElement(XMLELEM_SERVICES);
						for(int c=0; c<ri.ServicesCount();c++) {
							SetChildNode(servicesNode, XMLELEM_SERVICE, ri.ServiceAt(c));
						}
						itemNode.AppendChild(servicesNode);
						// This is the inverse of the mapping in LoadVendorsList.
						string cTypeString = ri.CostType==COSTTYPE_ITEMHOUR?ITEMHOUR:ITEM;
						SetChildNode(itemNode, XMLELEM_COST_TYPE, cTypeString);
						itemsListNode.AppendChild(itemNode);
					}
					vendorsListAndItemsListNode.AppendChild(itemsListNode);
					doc.AppendChild(vendorsListAndItemsListNode);
					return doc;
				}
			}
		}

		/// <summary>
		/// Loads from an XML element the lowest costs for
		/// each item in the vendor universe.
		/// </summary>
		/// <param name="doc">The XmlDocument with all serialized data.</param>
		private void LoadLowestCost(XmlDocument doc) {
			try {
				// The root must be lowestCosts. Without it the loop throws and the flag stays
				// false.
				XmlNode lowestCostNode = doc.SelectSingleNode(XMLELEM_LOWEST_COSTS);
				foreach (XmlNode node in lowestCostNode.ChildNodes) {
					string itemId = null;
					string cost = null;
					foreach (XmlNode cnode in node.ChildNodes) {
						if (XMLELEM_ITEMID.Equals(cnode.Name))
							itemId = cnode.InnerText.Trim();
						else if (XMLELEM_COST.Equals(cnode.Name))
							cost = cnode.InnerText.Trim();
					}
					// A missing itemID or cost child is passed on as null.
					_vendorsManager.AddLowestCost(itemId, cost);
				}
				_loadStatus[LOWEST_COST] = true;
			} catch (Exception e) {
				Console.Error.WriteLine("Error loading lowest costs file: "+e.Message);
			}
		}

		/// <summary>
		/// Saves the vendors manager lowest cost into an
		/// XmlDocument.
		/// </summary>
		/// <param name="vm"> The VendorsManager object to serialize.</param>
		/// <returns>The XML document.</returns>
		private static XmlDocument SaveLowestCosts(VendorsManager vm) {
			XmlDocument doc = new XmlDocument();
			XmlElement costsListNode = doc.CreateElement(XMLELEM_LOWEST_COSTS);
			Hashtable hash = ((VendorsManagerImpl) vm).GetLowestCosts();
			foreach (string itemId in hash.Keys) {
				XmlElement itemNode = doc.CreateElement(XMLELEM_LOWEST_COST);
				SetChildNode(itemNode, XMLELEM_ITEMID, itemId);
				// Values must be strings, or the cast throws.
				SetChildNode(itemNode, XMLELEM_COST, (string) hash[itemId]);
				costsListNode.AppendChild(itemNode);
			}
			doc.AppendChild(costsListNode);
			return doc;
		}

		/// <summary>
		/// Loads from an XML element the list of resource functions.
		/// </summary>
		/// <param name="doc">The XmlDocument with all serialized data.</param>
		private void LoadResourceFn(XmlDocument doc) {
			try {
				XmlNode resFNNode = doc.SelectSingleNode(XMLELEM_FUNCTIONS);
				foreach (XmlNode fnNode in resFNNode.ChildNodes) {
					string eventId = null;
					string service = null;
					CertainPlf scorePlf = null, costPlf = null;
					foreach (XmlNode node in fnNode.ChildNodes) {
						if (XMLELEM_EVENTID.Equals(node.Name))
							eventId = node.InnerText.Trim();
						else if (XMLELEM_SERVICE.Equals(node.Name))
							service = node.InnerText.Trim();
						else if (XMLELEM_SCOREPLF.Equals(node.Name))
							scorePlf = SpaceTimeDataAdapterImpl.LoadCertainPlf(node.SelectSingleNode(XMLELEM_PLF));
						else if (XMLELEM_COSTPLF.Equals(node.Name))
							costPlf = SpaceTimeDataAdapterImpl.LoadCertainPlf(node.SelectSingleNode(XMLELEM_PLF));
					}
					ResourceFunctionImpl rf = new ResourceFunctionImpl(eventId, service, scorePlf, costPlf);
					_vendorsManager.AddResourceFunction(rf);
				}
				_loadStatus[RESOURCE_FN] = true;
			} catch (Exception e) {
				Console.Error.WriteLine("Error resource functions file: "+e.Message);
			}
		}

		/// <summary>
		/// Saves the vendors manager resource functions into an
		/// XmlDocument.
		/// </summary>
		/// <param name="vm"> The VendorsManager object to serialize.</param>
		/// <returns>The XML document.</returns>
		private static XmlDocument SaveResourceFn(VendorsManager vm) {
			XmlDocument doc = new XmlDocument();
			XmlElement functionsNode = doc.CreateElement(XMLELEM_FUNCTIONS);
			// Writes the shape LoadResourceFn reads; a null PLF is left out and read back as null.
			for (int i=0; i<vm.ResourceFunctionCount(); i++) {
				ResourceFunction rf = vm.ResourceFunctionAt(i);
				XmlElement fnNode = doc.CreateElement(XMLELEM_FUNCTION);
				SetChildNode(fnNode, XMLELEM_EVENTID, rf.EventId);
				SetChildNode(fnNode, XMLELEM_SERVICE, rf.Service);
				if (rf.ScorePlf != null) {
					XmlElement scorePlfNode = doc.CreateElement(XMLELEM_SCOREPLF);
					scorePlfNode.AppendChild(SpaceTimeDataAdapterImpl.CreateLinearFunctionElement(rf.ScorePlf, doc));
					fnNode.AppendChild(scorePlfNode);
				}
				if (rf.CostPlf != null) {
					XmlElement costPlfNode = doc.CreateElement(XMLELEM_COSTPLF);
					costPlfNode.AppendChild(SpaceTimeDataAdapterImpl.CreateLinearFunctionElement(rf.CostPlf, doc));
					fnNode.AppendChild(costPlfNode);
				}
				functionsNode.AppendChild(fnNode);
			}
			doc.AppendChild(functionsNode);
			return doc;
		}
		
		/// <summary>
		/// Loads from an XML element the prorders info.
		/// </summary>
		/// <param name="doc">The XmlDocument with all serialized data.</param>
		private void LoadPreorder(XmlDocument doc) {
			try {
				XmlNode preOrdersNode = doc.SelectSingleNode(XMLELEM_PREORDERS);
				foreach (XmlNode node in preOrdersNode.ChildNodes) {
					string eventId = null;
					string service = null;
					int count = 0;
					foreach (XmlNode cnode in node.ChildNodes) {
						if (XMLELEM_EVENTID.Equals(cnode.Name))
							eventId = cnode.InnerText.Trim();
						else if (XMLELEM_SERVICE.Equals(cnode.Name))
							service = cnode.InnerText.Trim();
						else if (XMLELEM_ITEMCOUNT.Equals(cnode.Name))
							count = Int32.Parse(cnode.InnerText.Trim());
					}
					PreOrderImpl po = new PreOrderImpl(eventId, service, count);
					// While loading, adding pre-orders does not flag a backup.
					_ordersManager.AddPreOrder(po);
				}
				_loadStatus[PREORDER] = true;
			} catch (Exception e) {
				Console.Error.WriteLine("Error loading preorders file: "+e.Message);
			}
		}
		
		/// <summary>
		/// Saves the orders manager pre-orders into an
		/// XmlDocument.
		/// </summary>
		/// <param name="om"> The OrdersManager object to serialize.</param>
		/// <returns>The XML document.</returns>
		private static XmlDocument SavePreorder(OrdersManager om) {
			XmlDocument doc = new XmlDocument();
			XmlElement preordersNode = doc.CreateElement(XMLELEM_PREORDERS);
			for (int i=0; i<om.PreOrdersCount(); i++) {
				PreOrder po = om.PreOrderAt(i);
				XmlElement poNode = doc.CreateElement(XMLELEM_PREORDER);
				SetChildNode(poNode, XMLELEM_EVENTID, po.EventId);
				SetChildNode(poNode, XMLELEM_SERVICE, po.Service);
				SetChildNode(poNode, XMLELEM_ITEMCOUNT, po.Count.ToString());
				preordersNode.AppendChild(poNode);
			}
			doc.AppendChild(preordersNode);
			return doc;
		}

		/// <summary>
		/// Loads from an XML element the confirmed or not orders.
		/// </summary>
		/// <param name="doc">The XmlDocument with all serialized data.</param>
		/// <param name="confirmedOrders">Indicates if the order file is the file of confirmed
		/// orders or the best orders file.</param>
		private void LoadOrder(XmlDocument doc, bool confirmedOrders) {
			try {
				XmlNode ordersNode = doc.SelectSingleNode(XMLELEM_ORDERS);
				foreach (XmlNode node in ordersNode.ChildNodes) {
					string eventId = null;
					string service = null;
					int count = 0;
					string vendorId = null;
					string itemId = null;
					int ocost = 0;
					string room = null;
					long startTime = 0;
					int duration = 0;
					string externId = null;
					string url = null;
					
					foreach (XmlNode cnode in node.ChildNodes) {
						if (XMLELEM_EVENTID.Equals(cnode.Name))
							eventId = cnode.InnerText.Trim();
						else if (XMLELEM_SERVICE.Equals(cnode.Name))
							service = cnode.InnerText.Trim();
						else if (XMLELEM_ITEMCOUNT.Equals(cnode.Name))
							count = Int32.Parse(cnode.InnerText.Trim());
						else if (XMLELEM_VENDORID.Equals(cnode.Name))
							vendorId = cnode.InnerText.Trim();
						else if (XMLELEM_ITEMID.Equals(cnode.Name))
							itemId = cnode.InnerText.Trim();
						else if (XMLELEM_COST.Equals(cnode.Name)) {
							try {
								// Only the cost is forgiving: a bad value becomes 0 and the order
								// is kept. Any other bad number stops the file, keeping the orders
								// already added.
								ocost = Int32.Parse(cnode.InnerText.Trim());
							} catch (Exception) {
								Console.WriteLine("Error parsing order cost, value unknown, setting to 0");
							}
						}
						else if (XMLELEM_ROOMID.Equals(cnode.Name))
							room = cnode.InnerText.Trim();
						else if (XMLELEM_START_TIME.Equals(cnode.Name))
							startTime = Int64.Parse(cnode.InnerText.Trim());
						else if (XMLELEM_DURATION.Equals(cnode.Name))
							duration = Int32.Parse(cnode.InnerText.Trim());
						else if (XMLELEM_EXTERNID.Equals(cnode.Name))
							externId = cnode.InnerText.Trim();
						else if (XMLELEM_URL.Equals(cnode.Name))
							url = cnode.InnerText.Trim();
					}
					
					OrderImpl order = new OrderImpl(eventId, service, count, vendorId, itemId, ocost, room, startTime, duration, externId, url);
					// Either way a new id is assigned, so ids differ from the previous session.
					if (confirmedOrders)
						_ordersManager.AddConfirmedOrder(order);
					else
						_ordersManager.AddOrder(order);
				}
				// The best orders file has no load flag.
				if (confirmedOrders)
					_loadStatus[ORDER] = true;

			} catch (Exception e) {
				Console.Error.WriteLine("Error loading orders file: "+e.Message);
			}
		}
		
		/// <summary>
		/// Saves the orders manager orders or best-orders into an
		/// XmlDocument.
		/// </summary>
		/// <param name="om"> The OrdersManager object to serialize.</param>
		/// <param name="confirmedOrders">Indicates if the order file is the file of confirmed
		/// orders or the best orders file.</param>
		/// <returns>The XML document.</returns>
		private static XmlDocument SaveOrder(OrdersManager om, bool confirmedOrders) {
			XmlDocument doc = new XmlDocument();
			XmlElement ordersNode = doc.CreateElement(XMLELEM_ORDERS);
			long[] ids = confirmedOrders?om.GetAllConfirmedOrderIds():om.GetAllOrderIds();
			foreach (long id in ids) {
				Order order = confirmedOrders?om.GetConfirmedOrder(id):om.GetOrder(id);
				// Derived orders are skipped because they belong to a multiorder.
				if (!((OrderImpl) order).IsDerived) {
					XmlElement orderNode = doc.CreateElement(XMLELEM_ORDER);
					SetChildNode(orderNode, XMLELEM_EVENTID, order.EventId);
					SetChildNode(orderNode, XMLELEM_SERVICE, order.Service);
					SetChildNode(orderNode, XMLELEM_ITEMCOUNT, order.Count.ToString());
					SetChildNode(orderNode, XMLELEM_VENDORID, order.VendorId);
					SetChildNode(orderNode, XMLELEM_ITEMID, order.ItemId);
					SetChildNode(orderNode, XMLELEM_COST, order.Cost.ToString());
					SetChildNode(orderNode, XMLELEM_ROOMID, order.RoomId);
					SetChildNode(orderNode, XMLELEM_START_TIME, order.StartTime.ToString());
					SetChildNode(orderNode, XMLELEM_DURATION, order.Duration.ToString());
					SetChildNode(orderNode, XMLELEM_EXTERNID, order.ExternalId);
					// SetChildNode leaves out null values, and LoadOrder reads them back as null.
					SetChildNode(orderNode, XMLELEM_URL, order.URL);
					ordersNode.AppendChild(orderNode);
				}
			}
			doc.AppendChild(ordersNode);
			return doc;
		}
		
		/// <summary>
		/// Loads from an XML element the multi-orders.
		/// </summary>
		/// <param name="doc">The XmlDocument with all serialized data.</param>
		private void LoadMultiOrder(XmlDocument doc) {
			try {
				// Each multiorder carries its units under an orders element, each unit with
				// service, itemCount and itemID children.
				XmlNode multiordersNode = doc.SelectSingleNode(XMLELEM_MULTIORDERS);
				foreach (XmlNode node in multiordersNode.ChildNodes) {
					string eventId = null;
					string vendorId = null;
					int cost = 0;
					string room = null;
					long startTime = 0;
					int duration = 0;
					string externId = null;
					string url = null;
					ArrayList services = new ArrayList();
					ArrayList counts = new ArrayList();
					ArrayList itemIds = new ArrayList();
					
					foreach (XmlNode cnode in node.ChildNodes) {
						if (XMLELEM_EVENTID.Equals(cnode.Name))
							eventId = cnode.InnerText.Trim();
						else if (XMLELEM_VENDORID.Equals(cnode.Name))
							vendorId = cnode.InnerText.Trim();
						else if (XMLELEM_COST.Equals(cnode.Name))
							cost = Int32.Parse(cnode.InnerText.Trim());
						else if (XMLELEM_ROOMID.Equals(cnode.Name))
							room = cnode.InnerText.Trim();
						else if (XMLELEM_START_TIME.Equals(cnode.Name))
							startTime = Int64.Parse(cnode.InnerText.Trim());
						else if (XMLELEM_DURATION.Equals(cnode.Name))
							duration = Int32.Parse(cnode.InnerText.Trim());
						else if (XMLELEM_EXTERNID.Equals(cnode.Name))
							externId = cnode.InnerText.Trim();
						else if (XMLELEM_URL.Equals(cnode.Name))
							url = cnode.InnerText.Trim();
						else if (XMLELEM_ORDERS.Equals(cnode.Name)) {
							foreach (XmlNode unodes in cnode.ChildNodes) {
								// Unit text is not trimmed here, unlike the other fields.
								string service = unodes.SelectSingleNode(XMLELEM_SERVICE).InnerText;
								services.Add(service);
								// A missing child throws and stops the remaining multiorders.
								int count = Int32.Parse(unodes.SelectSingleNode(XMLELEM_ITEMCOUNT).InnerText);
								counts.Add(count);
								string itemId = unodes.SelectSingleNode(XMLELEM_ITEMID).InnerText;
								itemIds.Add(itemId);
							}
						}
					}

					Multiorder multiorder = _ordersManager.CreateMultiorder(eventId, vendorId, cost, room, startTime, duration, externId, url);
					// services, itemIds and counts are filled together, so index i is the same
					// unit in all three.
					for (int i=0; i<services.Count; i++) {
						MultiorderUnit unit = new MultiorderUnitImpl((string) services[i], (string) itemIds[i], (int) counts[i]);
						multiorder.AddUnit(unit);
					}
					_ordersManager.AddMultiorder(multiorder);
				}
			} catch (Exception e) {
				Console.Error.WriteLine("Error loading multiorders file: "+e.Message);
			}
		}

		/// <summary>
		/// Saves the orders manager multiorders into an
		/// XmlDocument.
		/// </summary>
		/// <param name="om"> The OrdersManager object to serialize.</param>
		/// <returns>The XML document.</returns>
		private static XmlDocument SaveMultiOrder(OrdersManager om) {
			XmlDocument doc = new XmlDocument();
			XmlElement multiordersNode = doc.CreateElement(XMLELEM_MULTIORDERS);
			
			long[] ids = om.GetAllMultiorderIds();
			foreach (long id in ids) {
				Multiorder order =  om.GetMultiorder(id);
				// Each multiorder uses the order element name, with its units in a nested orders
				// element.
				XmlElement orderNode = doc.CreateElement(XMLELEM_ORDER);
				SetChildNode(orderNode, XMLELEM_EVENTID, order.EventId);
				SetChildNode(orderNode, XMLELEM_VENDORID, order.VendorId);
				SetChildNode(orderNode, XMLELEM_COST, order.Cost.ToString());
				SetChildNode(orderNode, XMLELEM_ROOMID, order.RoomId);
				SetChildNode(orderNode, XMLELEM_START_TIME, order.StartTime.ToString());
				SetChildNode(orderNode, XMLELEM_DURATION, order.Duration.ToString());
				SetChildNode(orderNode, XMLELEM_EXTERNID, order.ExternalId);
				SetChildNode(orderNode, XMLELEM_URL, order.URL);
				XmlElement unitsNode = doc.CreateElement(XMLELEM_ORDERS);
				for (int i=0; i<order.Size(); i++) {
					MultiorderUnit unit = order.GetUnitAt(i);
					XmlElement unitNode = doc.CreateElement(XMLELEM_ORDER);
					SetChildNode(unitNode, XMLELEM_SERVICE, unit.Service);
					SetChildNode(unitNode, XMLELEM_ITEMCOUNT, unit.ItemCount.ToString());
					SetChildNode(unitNode, XMLELEM_ITEMID, unit.ItemId);
					unitsNode.AppendChild(unitNode);
				}
				orderNode.AppendChild(unitsNode);
				multiordersNode.AppendChild(orderNode);
			}
			doc.AppendChild(multiordersNode);
			return doc;
		}

		/// <summary>
		/// Loads from an XML element the order changes.
		/// </summary>
		/// <param name="doc">The XmlDocument with all serialized data.</param>
		private void LoadOrderChanges(XmlDocument doc) {
			try {
				XmlNode orderChangesNode = doc.SelectSingleNode(XMLELEM_ORDER_CHANGES);
				// A missing orderChanges element, or any missing section, is accepted and the file
				// still counts as loaded.
				if (orderChangesNode != null) {
					XmlNode placementsNode = orderChangesNode.SelectSingleNode(XMLELEM_PLACEMENTS);
					XmlNode cancellationsNode = orderChangesNode.SelectSingleNode(XMLELEM_CANCELLATIONS);
					XmlNode modificationsNode = orderChangesNode.SelectSingleNode(XMLELEM_MODIFICATIONS);

					if (placementsNode != null) {
						foreach (XmlNode node in placementsNode.ChildNodes) {
							OrderBase newOrder = LoadOrderBase(node);
							double utility = 0.0;
							if (node.Attributes.GetNamedItem(XMLATTR_UTILITY) != null)
								utility = Double.Parse(node.Attributes.GetNamedItem(XMLATTR_UTILITY).Value);
							// Placements carry only a new order and cancellations only an old one.
							_ordersManager.AddPlacement(new OrderChangeImpl(_ordersManager, utility, null, newOrder));
						}
					}
					
					if (cancellationsNode != null) {
						foreach (XmlNode node in cancellationsNode.ChildNodes) {
							OrderBase oldOrder = LoadOrderBase(node);
							double utility = 0.0;
							if (node.Attributes.GetNamedItem(XMLATTR_UTILITY) != null)
								utility = Double.Parse(node.Attributes.GetNamedItem(XMLATTR_UTILITY).Value);
							_ordersManager.AddCancellation(new OrderChangeImpl(_ordersManager, utility, oldOrder, null));
						}
					}
					
					if (modificationsNode != null) {
						foreach (XmlNode node in modificationsNode.ChildNodes) {
							// Both oldOrder and newOrder elements are required; a missing one
							// throws inside LoadOrderBase.
							OrderBase oldOrder = LoadOrderBase(node.SelectSingleNode(XMLELEM_OLDORDER));
							OrderBase newOrder = LoadOrderBase(node.SelectSingleNode(XMLELEM_NEWORDER));
							double utility = 0.0;
							if (node.Attributes.GetNamedItem(XMLATTR_UTILITY) != null)
								utility = Double.Parse(node.Attributes.GetNamedItem(XMLATTR_UTILITY).Value);
							_ordersManager.AddModification(new OrderChangeImpl(_ordersManager, utility, oldOrder, newOrder));
						}
					}
				}
				_loadStatus[ORDER_CHANGES] = true;			
			} catch (Exception e) {
				Console.Error.WriteLine("Error loading orders change file: "+e.Message);
			}
		}
		
		/// <summary>
		/// Saves the orders manager order changes into an
		/// XmlDocument.
		/// </summary>
		/// <param name="om"> The OrdersManager object to serialize.</param>
		/// <returns>The XML document.</returns>
		private static XmlDocument SaveOrderChanges(OrdersManager om) {
			XmlDocument doc = new XmlDocument();
			XmlElement orderChangesNode = doc.CreateElement(XMLELEM_ORDER_CHANGES);
			
			XmlElement placementsNode = doc.CreateElement(XMLELEM_PLACEMENTS);
			for (int i=0; i<om.PlacementsCount(); i++) {
				OrderChange oc = (OrderChange) om.PlacementAt(i);
				XmlElement placementNode = doc.CreateElement(XMLELEM_PLACEMENT);
				// Only utility, event id and service are written. Order ids are looked up again on
				// load.
				SetXmlNodeAttribute(placementNode, XMLATTR_UTILITY, oc.Utility.ToString());
				SetChildNode(placementNode, XMLELEM_EVENTID, oc.NewOrder.EventId);
				SetChildNode(placementNode, XMLELEM_SERVICE, oc.NewOrder.Service);
				placementsNode.AppendChild(placementNode);
			}
			orderChangesNode.AppendChild(placementsNode);

			XmlElement cancellationsNode = doc.CreateElement(XMLELEM_CANCELLATIONS);
			for (int i=0; i<om.CancellationsCount(); i++) {
				OrderChange oc = (OrderChange) om.CancellationAt(i);
				XmlElement cancellationNode = doc.CreateElement(XMLELEM_CANCELLATION);
				SetXmlNodeAttribute(cancellationNode, XMLATTR_UTILITY, oc.Utility.ToString());
				// Cancellations need OldOrder, placements need NewOrder, and modifications need
				// both, or this throws.
				SetChildNode(cancellationNode, XMLELEM_EVENTID, oc.OldOrder.EventId);
				SetChildNode(cancellationNode, XMLELEM_SERVICE, oc.OldOrder.Service);
				cancellationsNode.AppendChild(cancellationNode);
			}
			orderChangesNode.AppendChild(cancellationsNode);

			XmlElement modificationsNode = doc.CreateElement(XMLELEM_MODIFICATIONS);
			for (int i=0; i<om.ModificationsCount(); i++) {
				OrderChange oc = (OrderChange) om.ModificationAt(i);
				XmlElement modificationNode = doc.CreateElement(XMLELEM_MODIFICATION);
				SetXmlNodeAttribute(modificationNode, XMLATTR_UTILITY, oc.Utility.ToString());
				XmlElement oldOrderNode = doc.CreateElement(XMLELEM_OLDORDER);
				SetChildNode(oldOrderNode, XMLELEM_EVENTID, oc.OldOrder.EventId);
				SetChildNode(oldOrderNode, XMLELEM_SERVICE, oc.OldOrder.Service);
				modificationNode.AppendChild(oldOrderNode);
				XmlElement newOrderNode = doc.CreateElement(XMLELEM_NEWORDER);
				SetChildNode(newOrderNode, XMLELEM_EVENTID, oc.NewOrder.EventId);
				SetChildNode(newOrderNode, XMLELEM_SERVICE, oc.NewOrder.Service);
				modificationNode.AppendChild(newOrderNode);
				modificationsNode.AppendChild(modificationNode);
			}
			orderChangesNode.AppendChild(modificationsNode);
			
			doc.AppendChild(orderChangesNode);
			return doc;
		}
		
		/// <summary>
		/// Loads from an XML element an Order Base instance.
		/// </summary>
		/// <param name="node">The XmlNode containing the serialized data.</param>
		/// <returns>The OrderBase object.</returns>
		private OrderBase LoadOrderBase(XmlNode node) {
			string eventId = null;
			string service = null;
			// A missing element leaves null, and a null never matches in FindOrderId or
			// FindConfirmedOrderId.
			foreach (XmlNode cnode in node.ChildNodes) {
				if (XMLELEM_EVENTID.Equals(cnode.Name)) 
					eventId = cnode.InnerText.Trim();
				else if (XMLELEM_SERVICE.Equals(cnode.Name))
					service = cnode.InnerText.Trim();
			}
			return new OrderBaseImpl(eventId, service);
		}
		
		/// <summary>
		/// Helper method, used to set an attribute to an XmlElement.
		/// </summary>
		/// <param name="node">The parent element.</param>
		/// <param name="name">The attribute tag name.</param>
		/// <param name="val">The attribute value.</param>
		private static void SetXmlNodeAttribute(XmlElement node, string name, string val) {
			XmlAttribute attr = node.OwnerDocument.CreateAttribute(name);
			node.Attributes.Append(attr);
			node.SetAttribute(name, val);
		}
		
		/// <summary>
		/// Helper method, used to set a child node to an XmlElement
		/// with a content string.
		/// </summary>
		/// <param name="node">The parent element.</param>
		/// <param name="name">The element tag name.</param>
		/// <param name="val">The element content string.</param>
		private static void SetChildNode(XmlElement node, string name, string val) {
			// A null value writes no element, which the Load methods read back as their default.
			if (val != null) {
				XmlElement child = node.OwnerDocument.CreateElement(name);
				child.InnerText = val;
				node.AppendChild(child);
			}
		}

	}
}
