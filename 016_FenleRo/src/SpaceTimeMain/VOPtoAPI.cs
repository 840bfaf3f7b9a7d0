using System;
using System.Collections;
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;
using System.Xml;

namespace SpaceTimeMain
{
	/// <summary>
	/// This class takes an XML VOP Template object (passed as a string) and populates the SpaceTime Model accordingly.
	/// </summary>
	public class VOPtoAPI
	{
		/// <summary>
		/// This is the big deal function that takes in any VOP Template XML object and populates the SpaceTime Model accordingly.
		/// </summary>
		/// <param name="xmlString">The string representation of a VOP Template</param>
		/// <param name="dAdapt">The data adapter that is the interface to the Model.</param>
		public static void processXML(string xmlString, SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt)
		{
			XmlDocument xd = new XmlDocument();
			// External entities and DTDs are not fetched while loading.
			xd.XmlResolver = null;
			try
			{
				// A template that does not parse is logged and dropped, and nothing reaches the
				// Model.
				xd.LoadXml(xmlString);
			}
			catch (Exception e)
			{
				Console.WriteLine("Could not process VOP template - " + e.Message);
				return;
			}
			//OK, lets pick apart the XML!
			VOPtypes ourType = identifyXML(xd);
			// The handler is chosen from the root element name alone; Invalid falls to the
			// default.
			switch (ourType)
			{
				case VOPtypes.Vendor: handleVendor(xd, dAdapt); break;
				case VOPtypes.SingleOrder: handleSingleOrder(xd, dAdapt); break;
				case VOPtypes.MultiOrder: handleMultiOrder(xd, dAdapt); break;
				case VOPtypes.OrderChange: handleOrderChange(xd, dAdapt); break;
				case VOPtypes.Cancellation: handleCancellation(xd, dAdapt); break;
				default: Console.WriteLine("XML could not be identified."); break;
			}
		}

		/// <summary>
		/// Removes the orders named in a cancellation template from the Model.
		/// </summary>
		/// <param name="xd">Our XML document to take the information from.</param>
		private static void handleCancellation(XmlDocument xd, SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt)
		{
			bool debugMode = dAdapt.GetParameters().debugModeOn;
			// Expects the cancellation list as the root's first child. Each of its children is one
			// cancellation.
			XmlNodeList cncls = xd.FirstChild.FirstChild.ChildNodes;
			XmlNodeList recom;
			string ordId;
			foreach(XmlNode xn in cncls)
			{
				recom = xn.ChildNodes;
				ordId = "";
				foreach (XmlNode x in recom)
				{
					if(x.Name.ToLower() == "orderid")
					{
						// Every orderID element in a cancellation is removed, not just the first.
						ordId = x.InnerText;
						if(debugMode)
						{
							Console.WriteLine("Cancelling order id " + ordId);
						}
						OrdersManager om = dAdapt.GetOrdersManager();
						om.RemoveConfirmedOrderByExternalId(ordId);
					}
				}
				// A cancellation without an orderID stops the whole loop. Orders removed by
				// earlier cancellations stay removed.
				if(ordId == "")
				{
					if(debugMode)
					{
						Console.WriteLine("Could not find order id to cancel in the template");
					}
					return;
				}
			}
		}

		/// <summary>
		/// Removes the old or the new order of an order change template from the Model.
		/// </summary>
		/// <param name="isOld">Whether the order we're cancelling is the old</param>
		/// <param name="oct">Our template</param>
		private static void cancelOrder(bool isOld, bool isMulti, OrderChangeTemplate oct, SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt)
		{
			// The template picked by isOld and isMulti must have been filled by parseOrder, since
			// its ExternalID names the order to remove.
			OrdersManager om = dAdapt.GetOrdersManager();
			if(isOld)
			{
				//multi or single old
				if(isMulti)
				{
					om.RemoveConfirmedOrderByExternalId(oct.oldOrderMulti.ExternalID);
				}
				else
				{
					om.RemoveConfirmedOrderByExternalId(oct.oldOrderSingle.ExternalID);
				}
			}
			else
			{
				//multi or single new
				if(isMulti)
				{
					om.RemoveConfirmedOrderByExternalId(oct.newOrderMulti.ExternalID);
				}
				else
				{
					om.RemoveConfirmedOrderByExternalId(oct.newOrderSingle.ExternalID);
				}
			}
		}

		/// <summary>
		/// Completely hack and slash because we're short on deadline and memory
		/// Takes in an OrderChange XML template and process accordingly.
		/// </summary>
		/// <param name="xd">Our XML document to take the information from.</param>
		private static void handleOrderChange(XmlDocument xd, SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt)
		{
			string url = dAdapt.GetParameters().vendorUrl;
			//variable declarations
			OrderChangeTemplate oct = new OrderChangeTemplate(url);
			// Walks the document's top-level nodes. oct is shared across them, so templates parsed
			// for an earlier node stay set until overwritten.
			XmlNodeList ordChanges = xd.ChildNodes;
			bool oldIsEmpty = false, multis = false, newIsEmpty = false, multis2 = false;
			foreach(XmlNode xn in ordChanges)
			{	
				oldIsEmpty = false;
				multis = false;
				newIsEmpty = false;
				multis2 = false;
				parseOrder(xn, "oldOrder", ref oct, ref oldIsEmpty, ref multis, url);
				parseOrder(xn, "newOrder", ref oct, ref newIsEmpty, ref multis2, url);

				// Only a new order: absorb it.
				if(oldIsEmpty && !newIsEmpty)
				{
					if(multis2)
					{
						//we're absorbing a multi
						absorbMultiOrder(oct.newOrderMulti, dAdapt);
					}
					else
					{
						//we're absorbing a single
						absorbSingleOrder(oct.newOrderSingle, dAdapt);
					}
				}
				// Only an old order: remove it. With both present the old one is removed before
				// the new one is absorbed. With neither, nothing happens.
				if(newIsEmpty && !oldIsEmpty)
				{
					if(multis)
					{
						cancelOrder(true, true, oct, dAdapt);
					}
					else
					{
						cancelOrder(true, false, oct, dAdapt);
					}
				}
				else if(!newIsEmpty && !oldIsEmpty)
				{
					//cancel existing, absorb new
					if(multis)
					{
						cancelOrder(true, true, oct, dAdapt);
					}
					else
					{
						cancelOrder(true, false, oct, dAdapt);
					}
					if(multis2)
					{
						absorbMultiOrder(oct.newOrderMulti, dAdapt);
					}
					else
					{
						absorbSingleOrder(oct.newOrderSingle, dAdapt);
					}
				}
			}
		}

		private static void parseOrder(XmlNode xn, string enclosingTag, ref OrderChangeTemplate oct, ref bool isEmpty, ref bool isMulti, string aUrl)
		{
			// The old/new tags are looked for under the first child of the first child of xn. Tag
			// names are matched case-sensitively. If the tag is absent, the flags keep the values
			// the caller reset them to.
			XmlNode ordChange = xn.FirstChild.FirstChild;
			foreach(XmlNode old in ordChange.ChildNodes) //just two iterations
			{
				if(old.Name == enclosingTag)
				{
					if(old.ChildNodes.Count == 0)
					{
						isEmpty = true;
						return;
					}
					isEmpty = false;
					// A side counts as a multiorder only if its lower-cased XML contains a bare
					// "<order>" tag. An order element with attributes does not match.
					int orderIndex = old.OuterXml.ToLower().IndexOf("<order>");
					if(orderIndex == -1)
					{
						//it's a single
						isMulti = false;
						if(enclosingTag == "oldOrder")
						{
							oct.oldOrderSingle = formSingleOrderObject(old.ChildNodes, aUrl);
						}
						else
						{
							oct.newOrderSingle = formSingleOrderObject(old.ChildNodes, aUrl);
						}
					}
					else
					{
						//it's multi
						isMulti = true;
						if(enclosingTag == "oldOrder")
						{
							oct.oldOrderMulti = formMultiOrderObject(old.ChildNodes, aUrl);
						}
						else
						{
							oct.newOrderMulti = formMultiOrderObject(old.ChildNodes, aUrl);
						}
					}
					return;
				}
			}
		}

		/// <summary>
		/// Absorbs the knowledge from a template into the Model.
		/// </summary>
		/// <param name="xd">Our XML document to take the information from.</param>
		private static void handleVendor(XmlDocument xd, SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt)
		{
			VendorTemplate vt = new VendorTemplate();
			// InnerText has already decoded entities once, so the Replace undoes a second
			// escaping, e.g. "A&amp;amp;B" in the XML gives InnerText "A&amp;B" and then "A&B".
			XmlNodeList ndList = xd.FirstChild.ChildNodes;
			foreach (XmlNode xn in ndList)
			{
				if(xn.Name == "id")
				{
					vt.setId(xn.InnerText.Replace("&amp;", "&"));
				}
				if(xn.Name == "items")
				{
					XmlNodeList iList = xn.ChildNodes; //item, item, item
					string itemId = "", itemCost = "";
					foreach(XmlNode x in iList)
					{
						if(x.Name == "item")
						{
							try
							{
								// Within an item, id must be the first child and cost the second.
								// A missing child throws, and the catch skips that item.
								if(x.ChildNodes[0].Name == "id")
								{
									itemId = x.ChildNodes[0].InnerText;
								}
								if(x.ChildNodes[1].Name == "cost")
								{
									itemCost = x.ChildNodes[1].InnerText;
								}
								if(itemId != "" && itemCost != "")
								{
									vt.addItem(itemId, itemCost);
									itemId = "";
									itemCost = "";
								}
							}
							catch{}
						}
					}
				}
			}
			// The vendor is added only if an id element set it. The comparison ignores case, so a
			// vendor literally named "unknown" is skipped too.
			if(vt.VendorID.ToLower() != "unknown")
			{
				absorbVendor(vt, dAdapt);
			}
		}

		/// <summary>
		/// Absorbs the knowledge contained in a Vendor Template into the Model
		/// </summary>
		/// <param name="vt"></param>
		private static void absorbVendor(VendorTemplate vt, SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt)
		{
			SpaceTime.DataModel.VendorOrders.VendorsManager vm = dAdapt.GetVendorsManager();
			// Vendors are matched by stripped name, so names differing only in case or punctuation
			// map to one vendor.
			string stripName = getStrippedName(vt.VendorID);
			SpaceTime.DataModel.VendorOrders.Vendor v = vm.GetVendorByStrippedName(stripName);
			// If this vendor doesn't exist yet
			if (v == null)
			{
				// Add this vendor with no location, no menu, and no notes
				vm.AddVendor(null, vt.VendorID, new String[]{""}, new String[]{""});
			}
		}

		/// <summary>
		/// Gets a vendor's name, stripped of characters other than lowercase letters and digits.
		/// </summary>
		/// <param name="originalName">The original name.</param>
		/// <returns>The stripped name.</returns>
		public static string getStrippedName(string originalName)
		{
			// Anything outside a-z and 0-9 after lower-casing is dropped, including accented
			// letters, e.g. "Joe's Café #1" gives "joescaf1". A name with none of these gives "".
			originalName = originalName.ToLower();
			string temp = "";
			foreach(char i in originalName)
			{
				if((i >= 'a' && i <= 'z') || (i >= '0' && i <= '9')) //keep it
				{
					temp = temp + i;
				}
			}
			return temp;
		}

		/// <summary>
		/// Absorbs the knowledge from a template into the Model.
		/// </summary>
		/// <param name="xd">Our XML document to take the information from.</param>
		private static void handleSingleOrder(XmlDocument xd, SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt)
		{
			XmlNodeList ndList = xd.FirstChild.ChildNodes;
			string url = dAdapt.GetParameters().vendorUrl;
			foreach (XmlNode xn in ndList)
			{
				//they should all just be order blocks
				XmlNodeList ords = xn.ChildNodes;
				SingleOrderTemplate sto = new SingleOrderTemplate(url);
				sto = formSingleOrderObject(ords, url);
				absorbSingleOrder(sto, dAdapt);
			}
		}

		private static SingleOrderTemplate formSingleOrderObject(XmlNodeList orderDetails, string aUrl)
		{
			SingleOrderTemplate sto = new SingleOrderTemplate(aUrl);
			// Element names are matched case-sensitively and unlisted elements are ignored. Fields
			// not present keep "Unknown", and url keeps the vendor URL passed in.
			foreach(XmlNode xn in orderDetails)
			{
				switch(xn.Name)
				{
					case "eventID": sto.EventID = xn.InnerText; break;
					case "vendorID": sto.VendorID = xn.InnerText.Replace("&amp;", "&"); break;
					case "roomID": sto.RoomID = xn.InnerText; break;
					case "startTime": sto.StartTime = xn.InnerText; break;
					case "duration": sto.Duration = xn.InnerText; break;
					case "service": sto.Service = xn.InnerText; break;
					case "itemID": sto.ItemID = xn.InnerText; break;
					case "itemCount": sto.ItemCount = xn.InnerText; break;
					case "cost": sto.Cost = xn.InnerText; break;
					case "orderID": sto.ExternalID = xn.InnerText; break;
					case "url": sto.URL = xn.InnerText; break;
				}
			}
			return sto;
		}

		private static void absorbSingleOrder(SingleOrderTemplate sto, SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt)
		{
			try
			{
				OrdersManager om = dAdapt.GetOrdersManager();
				VendorsManager vm = dAdapt.GetVendorsManager();

				// Item IDs starting with "*" or unknown to the vendors manager are both stored as
				// "Unknown".
				if(sto.ItemID.StartsWith("*"))
				{
					sto.ItemID = "Unknown";
				}
				if(vm.GetResourceItem(sto.ItemID) == null)
				{
					sto.ItemID = "Unknown";
				}

				//Have to find vendor!!
				string stripped = getStrippedName(sto.VendorID);
				Vendor v = vm.GetVendorByStrippedName(stripped);
				string vendID = "";
				if(v == null)
				{
					// A vendor created here remains even if parsing below fails and the order is
					// dropped.
					vendID = vm.AddVendor(null, sto.VendorID, new string[0], new string[0]);
				}
				else
				{
					vendID = v.Id;
				}

				// "Unknown" numeric fields become -1 so parsing succeeds. Any other non-numeric
				// text throws, and the catch drops the order.
				if(sto.ItemCount == "Unknown")
				{
					sto.ItemCount = "-1";
				}
				if(sto.Cost == "Unknown")
				{
					sto.Cost = "-1";
				}
				if(sto.StartTime == "Unknown")
				{
					sto.StartTime = "-1";
				}
				if(sto.Duration == "Unknown")
				{
					sto.Duration = "-1";
				}
				OrderImpl oi = new OrderImpl(sto.EventID, sto.Service, int.Parse(sto.ItemCount), vendID, sto.ItemID, int.Parse(sto.Cost), sto.RoomID, long.Parse(sto.StartTime), int.Parse(sto.Duration), sto.ExternalID, sto.URL);
				om.AddConfirmedOrder(oi);
			}
			catch (Exception e)
			{
				Console.WriteLine("Could not absorb order - " + e.Message);
			}
		}

		/// <summary>
		/// Absorbs the knowledge from a template into the Model.
		/// </summary>
		/// <param name="xd">Our XML document to take the information from.</param>
		private static void handleMultiOrder(XmlDocument xd, SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt)
		{
			XmlNodeList ndList = xd.FirstChild.ChildNodes;
			foreach (XmlNode xn in ndList)
			{
				XmlNodeList mOrders = xn.ChildNodes;
				MultiOrderTemplate mot = new MultiOrderTemplate(dAdapt.GetParameters().vendorUrl);
				mot = formMultiOrderObject(mOrders, dAdapt.GetParameters().vendorUrl);
				absorbMultiOrder(mot, dAdapt);
			}
		}

		/// <summary>
		/// Reads the details of a multiorder from the template into a multiorder template object
		/// </summary>
		/// <param name="orderDetails">The nodes holding the order details</param>
		private static MultiOrderTemplate formMultiOrderObject(XmlNodeList orderDetails, string aUrl)
		{
			MultiOrderTemplate mot = new MultiOrderTemplate(aUrl);
			foreach(XmlNode xn in orderDetails)
			{
				switch(xn.Name)
				{
					case "eventID": mot.EventID = xn.InnerText; break;
					case "vendorID": mot.VendorID = xn.InnerText.Replace("&amp;", "&"); break;
					case "roomID": mot.RoomID = xn.InnerText; break;
					case "startTime": mot.StartTime = xn.InnerText; break;
					case "duration": mot.Duration = xn.InnerText; break;
					case "cost": mot.Cost = xn.InnerText; break;
					case "orderID": mot.ExternalID = xn.InnerText; break;
					case "orders": 
						//they are the minis!
						XmlNodeList miniList = xn.ChildNodes;
						foreach(XmlNode x in miniList)
						{
							MiniOrder mo = new MiniOrder(x);
							mot.addMiniOrder(mo);
						} break;
					case "url": mot.URL = xn.InnerText; break;
				}
			}
			return mot;
		}

		private static void absorbMultiOrder(MultiOrderTemplate mot, SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt)
		{
			try
			{
				VendorsManager vm = dAdapt.GetVendorsManager();
				OrdersManager om = dAdapt.GetOrdersManager();

				//Have to find vendor!!
				string stripped = getStrippedName(mot.VendorID);
				Vendor v = vm.GetVendorByStrippedName(stripped);
				string vendID = "";
				if(v == null)
				{
					vendID = vm.AddVendor(null, mot.VendorID, new string[0], new string[0]);
				}
				else
				{
					vendID = v.Id;
				}

				if(mot.Cost == "Unknown")
				{
					mot.Cost = "-1";
				}
				if(mot.StartTime == "Unknown")
				{
					mot.StartTime = "-1";
				}
				if(mot.Duration == "Unknown")
				{
					mot.Duration = "-1";
				}
				// Numeric "Unknown" fields become -1 above. Other non-numeric text throws here,
				// and the multiorder is not added.
				Multiorder multi = om.CreateMultiorder(mot.EventID, vendID, int.Parse(mot.Cost), mot.RoomID, long.Parse(mot.StartTime), int.Parse(mot.Duration), mot.ExternalID, mot.URL);
				ArrayList miniOrders = mot.Orders;
				for(int i = 0; i < miniOrders.Count; i++)
				{
					MiniOrder miniOrder = (MiniOrder)miniOrders[i];
					// Mini-order items unknown to the vendors manager become "Unknown" and unknown
					// counts become -1. A parse failure on any mini order drops the whole
					// multiorder, because AddMultiorder runs only after the loop.
					if(vm.GetResourceItem(miniOrder.ItemID) == null)
					{
						miniOrder.ItemID = "Unknown";
					}
					if(miniOrder.ItemCount == "Unknown")
					{
						miniOrder.ItemCount = "-1";
					}
					multi.AddUnit2(miniOrder.Service, miniOrder.ItemID, int.Parse(miniOrder.ItemCount));
				}
				om.AddMultiorder(multi);
			}
			catch (Exception e)
			{
				Console.WriteLine("Could not absorb multiorder - " + e.Message);
			}
		}

		/// <summary>
		/// Class to identify a node in the xml file as its types
		/// </summary>
		private enum VOPtypes {Vendor, SingleOrder, MultiOrder, Invalid, OrderChange, Cancellation}

		/// <summary>
		/// Class to identify the general purpose of a template file.
		/// </summary>
		/// <param name="xd">The XML Document to analyze.</param>
		/// <returns>One of the types of templates.</returns>
		private static VOPtypes identifyXML(XmlDocument xd)
		{
			// The root must be the document's first node. A leading declaration or comment gives a
			// different name and so Invalid.
			string type = xd.FirstChild.Name.ToLower();
			if(type == "vendor")
			{
				return VOPtypes.Vendor;
			}
			else if(type == "orders")
			{
				return VOPtypes.SingleOrder;
			}
			else if(type == "multiorders")
			{
				return VOPtypes.MultiOrder;
			}
			else if(type == "orderchanges") //could be cancellation
			{
				// Cancellation is detected by the literal, case-sensitive text "<cancellations>"
				// anywhere in the document.
				if(xd.OuterXml.IndexOf("<cancellations>") == -1)
				{
					return VOPtypes.OrderChange; 
				}
				return VOPtypes.Cancellation;
			}
			return VOPtypes.Invalid;
		}

		private class VendorTemplate
		{
			private string vendorId;
			private Hashtable items;

			public VendorTemplate()
			{
				vendorId = "Unknown";
				items = new Hashtable();
			}

			public void setId(string id)
			{
				vendorId = id;
			}
			
			public void addItem(string id, string cost)
			{
				// A repeated item id keeps the last cost seen.
				if(items.Contains(id))
				{
					items.Remove(id);
				}
				items.Add(id, cost);
			}

			public Hashtable Items
			{
				get
				{
					return items;
				}
			}

			/// <summary>
			/// Get accessor for the vendor id
			/// </summary>
			public string VendorID
			{
				get
				{
					return vendorId;
				}
			}

			public override string ToString()
			{
				string temp = vendorId + " sells these items:";
				// Hashtable key order is unspecified, so item lines may come out in any order.
				ArrayList al = new ArrayList(items.Keys);
				foreach(object item in al)
				{
					string key = (string)item;
					temp += "\n" + key + " at a price of " + items[key];
				}
				return temp;
			}
		}

		private class SingleOrderTemplate
		{
			private string eventID, vendorID, roomID, startTime, duration, service, itemID, itemCount, cost, externalID, url;

			public string EventID
			{
				get
				{
					return eventID;
				}
				set
				{
					eventID = value;
				}
			}

			public string VendorID
			{
				get
				{
					return vendorID;
				}
				set
				{
					vendorID = value;
				}
			}

			public string RoomID
			{
				get
				{
					return roomID;
				}
				set
				{
					roomID = value;
				}
			}

			public string StartTime
			{
				get
				{
					return startTime;
				}
				set
				{
					startTime = value;
				}
			}

			public string Duration
			{
				get
				{
					return duration;
				}
				set
				{
					duration = value;
				}
			}

			public string Service
			{
				get
				{
					return service;
				}
				set
				{
					service = value;
				}
			}

			public string ItemID
			{
				get
				{
					return itemID;
				}
				set
				{
					itemID = value;
				}
			}

			public string ItemCount
			{
				get
				{
					return itemCount;
				}
				set
				{
					itemCount = value;
				}
			}

			public string Cost
			{
				get
				{
					return cost;
				}
				set
				{
					cost = value;
				}
			}

			public string ExternalID
			{
				get
				{
					return externalID;
				}
				set
				{
					externalID = value;
				}
			}

			public string URL
			{
				get
				{
					return url;
				}
				set
				{
					url = value;
				}
			}

			public SingleOrderTemplate(string aUrl)
			{
				// Every field starts as "Unknown" except url. The absorb code relies on this
				// sentinel to substitute -1 or "Unknown" items.
				eventID = "Unknown";
				vendorID = "Unknown";
				roomID = "Unknown";
				startTime = "Unknown";
				duration = "Unknown";
				service = "Unknown";
				itemID = "Unknown";
				ItemCount = "Unknown";
				cost = "Unknown";
				externalID = "Unknown";
				url = aUrl;
			}

			public override string ToString()
			{
				string temp;
				temp = vendorID + " is covering " + eventID + " in " + roomID + ".";
				temp += "It is providing " + itemCount + " " + itemID + " for " + cost + ".";
				return temp;
			}
		}

		/// <summary>
		/// Subclass for particulars of a multiorder for MultiOrderTemplate
		/// </summary>
		private class MiniOrder
		{
			private string service, itemID, itemCount;

			public MiniOrder()
			{
				// Fields missing from the node keep "Unknown", which absorbMultiOrder turns into
				// the "Unknown" item or a count of -1.
				service = "Unknown";
				itemID = "Unknown";
				itemCount = "Unknown";
			}

			/// <summary>
			/// Constructor for multiorder parse
			/// </summary>
			/// <param name="xn">An Orders node in the template.</param>
			public MiniOrder(XmlNode xn) : this()
			{
				XmlNodeList info = xn.ChildNodes;
				foreach(XmlNode hacking in info)
				{
					switch(hacking.Name)
					{
						case "service": service = hacking.InnerText; break;
						case "itemID": itemID = hacking.InnerText; break;
						case "itemCount": itemCount = hacking.InnerText; break;
					}
				}
			}

			public string Service
			{
				get
				{
					return service;
				}
				set
				{
					service = value;
				}
			}

			public string ItemID
			{
				get
				{
					return itemID;
				}
				set
				{
					itemID = value;
				}
			}

			public string ItemCount
			{
				get
				{
					return itemCount;
				}
				set
				{
					itemCount = value;
				}
			}
		}

		/// <summary>
		/// Class that our multiorder XML can be shoved into.
		/// </summary>
		private class MultiOrderTemplate
		{
			private string externalID, eventID, vendorID, roomID, startTime, duration, cost;
			ArrayList orders;
			private string url;

			public string ExternalID
			{
				get
				{
					return externalID;
				}
				set
				{
					externalID = value;
				}
			}

			public string EventID
			{
				get
				{
					return eventID;
				}
				set
				{
					eventID = value;
				}
			}

			public string VendorID
			{
				get
				{
					return vendorID;
				}
				set
				{
					vendorID = value;
				}
			}

			public string RoomID
			{
				get
				{
					return roomID;
				}
				set
				{
					roomID = value;
				}
			}

			public string StartTime
			{
				get
				{
					return startTime;
				}
				set
				{
					startTime = value;
				}
			}

			public string Duration
			{
				get
				{
					return duration;
				}
				set
				{
					duration = value;
				}
			}

			public string Cost
			{
				get
				{
					return cost;
				}
				set
				{
					cost = value;
				}
			}

			public ArrayList Orders
			{
				get
				{
					return orders;
				}
				set
				{
					orders = value;
				}
			}

			public string URL
			{
				get
				{
					return url;
				}
				set
				{
					url = value;
				}
			}

			public MultiOrderTemplate(string aUrl) 
			{
				// Fields not found in the template keep "Unknown". orders starts empty, so a
				// multiorder with no orders element has no units.
				cost = "Unknown";
				duration = "Unknown";
				startTime = "Unknown";
				roomID = "Unknown";
				eventID = "Unknown";
				vendorID = "Unknown";
				externalID = "Unknown";
				orders = new ArrayList();
				url = aUrl;
			}

			public override string ToString()
			{
				string temp;
				temp = vendorID + " is covering " + eventID + " in " + roomID + ".";
				temp += "It is providing " + Orders.Count + " orders for " + cost + ".";
				return temp;
			}

			public void addMiniOrder(MiniOrder mo)
			{
				orders.Add(mo);
			}

		}
		/// <summary>
		/// Template to hold order change information in however the hell this protocol happens
		/// </summary>
		private class OrderChangeTemplate
		{
			/// <summary>
			/// order1 and order2 hold the old and new multiorder, order11 and order21 the old and
			/// new single order.
			/// </summary>
			MultiOrderTemplate order1;
			MultiOrderTemplate order2;

			SingleOrderTemplate order11;
			SingleOrderTemplate order21;

			public MultiOrderTemplate oldOrderMulti
			{
				get
				{
					return order1;
				}
				set
				{
					order1 = value;
				}
			}

			public MultiOrderTemplate newOrderMulti
			{
				get
				{
					return order2;
				}
				set
				{
					order2 = value;
				}
			}

			public SingleOrderTemplate oldOrderSingle
			{
				get
				{
					return order11;
				}
				set
				{
					order11 = value;
				}
			}

			public SingleOrderTemplate newOrderSingle
			{
				get
				{
					return order21;
				}
				set
				{
					order21 = value;
				}
			}

			/// <summary>
			/// All four templates start null until parseOrder fills the side it finds.
			/// </summary>
			public OrderChangeTemplate(string aUrl)
			{
			}
		}

	}
}
