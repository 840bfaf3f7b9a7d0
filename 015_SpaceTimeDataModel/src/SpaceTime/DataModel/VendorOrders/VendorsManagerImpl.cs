/*
 * Keeps the vendor catalogue, resource items, lowest costs, resource functions and cost-function
 * settings in in-memory tables, exposed as a remotable VendorsManager. Vendors are stored twice,
 * by id in _vendors and by stripped label in _labelToIdMap, and adds and removes update both
 * tables together. Most mutators funnel into VendorsDataChanged, which flags the data adapter for
 * backup only after InitializationFinished has been called, so loading must end with that call.
 * Each added vendor registers this object as its change listener, so edits made inside a vendor
 * raise the same flag.
 */
using System;
using System.Collections;
using System.Xml;
using Ch.Elca.Iiop.Idl;
using SpaceTime.DataModel;

namespace SpaceTime.DataModel.VendorOrders
{
	public class VendorsManagerImpl : MarshalByRefObject, VendorsManager, IIdlEntity, VendorChangeListener
	{
		/// <summary>
		/// Receives the BackupRequired flag in VendorsDataChanged, where it is cast to
		/// SpaceTimeDataAdapterImpl, so any other implementation would throw InvalidCastException
		/// there.
		/// </summary>
		SpaceTimeDataAdapter _dAdapt;

		CertainPlf _costFunction;
		double _costFunctionWeight;
		int    _costFunctionPriority;
		XmlNode _costFunctionRules;

		bool _vendorsListComplete;
		Hashtable _vendors;
		/// <summary>
		/// Maps a stripped label (see GetStrippedName) to a vendor id, so labels differing only in
		/// case, spacing or punctuation count as duplicates.
		/// </summary>
		Hashtable _labelToIdMap;

		Hashtable _resourceItems;
		Hashtable _lowestCosts;

		ArrayList _resourceFunctions;

		/// <summary>
		/// Stays false until InitializationFinished, which keeps VendorsDataChanged silent while
		/// data is being loaded.
		/// </summary>
		bool _vendorsDataLoaded;

		public VendorsManagerImpl(SpaceTimeDataAdapter dAdapt)
		{
			_dAdapt = dAdapt;
			_vendorsDataLoaded = false;
			_costFunction = null;
			_costFunctionWeight = 0;
			_vendorsListComplete = false;
			_costFunctionRules = null;
			_vendors = new Hashtable();
			_labelToIdMap = new Hashtable();
			_resourceItems = new Hashtable();
			_lowestCosts = new Hashtable();
			_resourceFunctions = new ArrayList();
		}

		/// <summary>
		/// Returning null gives this remoted object an infinite lease, so .NET Remoting does not
		/// expire it.
		/// </summary>
		public override object InitializeLifetimeService() {
			return null;
		}
		
		internal void InitializationFinished() {
			_vendorsDataLoaded = true;
		}
		#region VendorsManager Members

		public CertainPlf GetCostFunction()
		{
			return _costFunction;
		}

		public void SetCostFunction(CertainPlf costFunction)
		{
			_costFunction = costFunction;
			VendorsDataChanged();
		}

		public double GetCostFunctionWeight()
		{
			return _costFunctionWeight;
		}

		internal void SetCostFunctionWeight(double costFunctionWeight)
		{
			_costFunctionWeight = costFunctionWeight;
			VendorsDataChanged();
		}

		public int GetCostFunctionPriority()
		{
			return _costFunctionPriority;
		}

		public void SetCostFunctionPriority(int costFunctionPriority)
		{
			_costFunctionPriority = costFunctionPriority;
			VendorsDataChanged();
		}

		internal XmlNode CostFunctionRules 
		{
			get 
			{
			return _costFunctionRules;
			}
			set 
			{
			_costFunctionRules = value;
			VendorsDataChanged();
			}
		}

		public bool IsVendorListComplete()
		{
			return _vendorsListComplete;
		}

		/// <summary>
		/// Unlike the other setters this does not call VendorsDataChanged, so it never marks a
		/// backup as required.
		/// </summary>
		internal void SetVendorListComplete(bool complete)
		{
			_vendorsListComplete = complete;
		}

		/// <summary>
		/// With a null id, draws fresh UIDs until one is unused in _vendors. Returns the id, or
		/// null when the stripped label is already taken, detected by checking that the stored
		/// entry is not this new vendor. An explicit id that is already in use under a different
		/// label makes Hashtable.Add throw ArgumentException.
		/// </summary>
		public String AddVendor(string id, string label, string[] items, string[] costs)
		{
			if (id == null)
			{
				bool done = false;			
				while (!done)
				{
					String tempId = UIDFactory.GetInstance().NewUID().ToString();
					if (!_vendors.ContainsKey(tempId))
					{
						id = tempId;						
						done = true;
					}
				}
			}

			VendorImpl newVendor = new VendorImpl(id, label, items, costs);
			AddVendor(newVendor);
			if (_vendors[id] != newVendor)
				return null;
			return id;
		}

		/// <summary>
		/// Rejects a vendor whose stripped label is already mapped, writing to the console instead
		/// of throwing. The cast requires a VendorImpl.
		/// </summary>
		internal void AddVendor(Vendor vendor)
		{
			string labelStripped = GetStrippedName(vendor.Label);

			if (_labelToIdMap[labelStripped] != null)
			{
				Console.WriteLine("Add operation failed: Vendor with name '" + vendor.Label + "' already exists");
				return;
			}
			((VendorImpl)vendor).AddChangeListener(this);
			_vendors.Add(vendor.Id, vendor);
			_labelToIdMap.Add(labelStripped, vendor.Id);
			VendorsDataChanged();
		}

		public Vendor GetVendor(string id)
		{
			object found = _vendors[id];
			if (found != null)
				return (Vendor) found;
			else
				return null;
		}

		/// <summary>
		/// Resolves through the stripped label, so 'ACME-Foods' finds a vendor added as 'Acme
		/// Foods'. Returns null when no label or vendor matches.
		/// </summary>
		public Vendor GetVendorByStrippedName(string name)
		{
			string labelStripped = GetStrippedName(name);
			object vendorId = _labelToIdMap[labelStripped];
			if (vendorId != null)
			{
				object found = _vendors[vendorId];
				if (found != null)
					return (Vendor) found;
				else
					return null;
			}
			else
				return null;
		}

		/// <summary>
		/// Keys come out in Hashtable enumeration order, which is unspecified and not insertion
		/// order.
		/// </summary>
		public String[] GetAllVendorIds()
		{
			String[] vendorIds = new String[_vendors.Count];
			IEnumerator enunm = _vendors.Keys.GetEnumerator();
			int index = 0;
			while (enunm.MoveNext())
			{
				vendorIds[index] = (String) enunm.Current;
				index ++;
			}
			return vendorIds;
		}

		public string[] GetAllResourceItemIds()
		{
			string[] resourceItemIds = new string[_resourceItems.Count];
			IEnumerator enunm = _resourceItems.Keys.GetEnumerator();
			int index = 0;
			while (enunm.MoveNext())
			{
				resourceItemIds[index] = (String) enunm.Current;
				index ++;
			}
			return resourceItemIds;
		}

		/// <summary>
		/// Finds the map entry through the stored vendor's label, so both tables drop the vendor
		/// together. Unknown ids change nothing and raise no backup flag.
		/// </summary>
		public void RemoveVendorById(string id)
		{
			object found = _vendors[id];
			if (found != null)
			{
				string labelStripped = GetStrippedName(((Vendor)found).Label);
				_labelToIdMap.Remove(labelStripped);
				_vendors.Remove(id);
				VendorsDataChanged();
			}
		}

		/// <summary>
		/// Strips the name first, so any spelling with the same letters and digits removes the
		/// vendor.
		/// </summary>
		public void RemoveVendorByStrippedName(string name)
		{
			string labelStripped = GetStrippedName(name);
			object vendorId = _labelToIdMap[labelStripped];
			if (vendorId != null)
			{
				_labelToIdMap.Remove(labelStripped);
				_vendors.Remove(vendorId);
				VendorsDataChanged();
			}
		}

		/// <summary>
		/// Hashtable.Add throws ArgumentException if an item with the same id is already stored.
		/// </summary>
		internal void AddResourceItem(ResourceItem item)
		{
			_resourceItems.Add(item.Id, item);
			VendorsDataChanged();
		}

		public ResourceItem GetResourceItem(string id)
		{
			object found = _resourceItems[id];
			if (found != null)
			{
				return (ResourceItem) found;
			}
			else
				return null;
		}

		public DMEnumerator GetResourceItemsEnum()
		{
			return new DMEnumeratorImpl(_resourceItems.GetEnumerator());
		}

		/// <summary>
		/// Also throws on a repeated item id, unlike SetLowestCost, which overwrites but accepts
		/// only ids present in _resourceItems.
		/// </summary>
		internal  void AddLowestCost(string itemId, string cost)
		{
			_lowestCosts.Add(itemId, cost);
			VendorsDataChanged();
		}

		public string GetLowestCost(string itemId)
		{
			object o = _lowestCosts[itemId];
			return o == null ? null : (string) o;
		}

		public bool SetLowestCost(string itemId, string cost)
		{
			if (_resourceItems.ContainsKey(itemId))
			{
				_lowestCosts[itemId] = cost;
				VendorsDataChanged();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Hands out the live table, so changes made through it skip VendorsDataChanged.
		/// </summary>
		internal Hashtable GetLowestCosts() {
			return _lowestCosts;
		}

		public void AddResourceFunction(ResourceFunction fn)
		{
			_resourceFunctions.Add(fn);
			VendorsDataChanged();
		}

		public int ResourceFunctionCount()
		{
			return _resourceFunctions.Count;
		}

		public void ClearResourceFunctions()
		{
			_resourceFunctions.Clear();
			VendorsDataChanged();
		}

		/// <summary>
		/// An out-of-range index throws ArgumentOutOfRangeException from the ArrayList indexer.
		/// </summary>
		public ResourceFunction ResourceFunctionAt(int index)
		{
			return (ResourceFunction)_resourceFunctions[index];
		}

		/// <summary>
		/// Casts each stored item to ResourceItemImpl in order to call SupportsService, and
		/// collects matching ids in enumeration order.
		/// </summary>
		public string[] GetItemsForService(string service)
		{
			ArrayList list = new ArrayList();
			IEnumerator o = _resourceItems.Values.GetEnumerator();
			while (o.MoveNext())
			{
				ResourceItemImpl item = (ResourceItemImpl)o.Current;
				if (item.SupportsService(service))
					list.Add(item.Id);
			}
			string[] returnValue = new string[list.Count];
			list.CopyTo(returnValue, 0);
			return returnValue;
		}

		/// <summary>
		/// Returns null for an unknown vendor, otherwise whatever the vendor reports for the item.
		/// </summary>
		public string GetCost(string vendorId, string itemId)
		{
			object vendor = _vendors[vendorId];
			if (vendor != null)
				return ((Vendor) vendor).GetItemCost(itemId);
			return null;
		}

		/// <summary>
		/// Lower-cases the name, then keeps only ASCII letters and digits, e.g. 'Acme Foods, Inc.
		/// 2' becomes 'acmefoodsinc2'. Accented letters are dropped, and a null name throws
		/// NullReferenceException.
		/// </summary>
		private string GetStrippedName(string originalName)
		{
			originalName = originalName.ToLower();
			string result = "";
			foreach (char c in originalName)
				if (c >= 'a' && c <= 'z' || c >= '0' && c <= '9')
				result += c;
			return result;
		}
		#endregion
		#region internal functions

		/// <summary>
		/// Writes one console line for each vendor item id that is missing from _resourceItems.
		/// Nothing is thrown or changed.
		/// </summary>
		internal void Validate() 
		{
			Tuple[] tuples;
			IEnumerator e = _vendors.Values.GetEnumerator();
			while (e.MoveNext())
			{
				Vendor v = (Vendor)e.Current;
				tuples = v.AllItemsAndCosts();
				string vendorId = v.Id;
				for (int i = 0; i < tuples.Length; i++)
				{
					string itemId = tuples[i].itemId;
					if (_resourceItems[itemId]==null)
					{
						Console.WriteLine("Vendor:" + vendorId + ":\tItem:" + itemId);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing before InitializationFinished, so edits made while loading do not request a
		/// backup.
		/// </summary>
		private void VendorsDataChanged() 
		{
			if (_vendorsDataLoaded)
				((SpaceTimeDataAdapterImpl)_dAdapt).BackupRequired = true;
		}
		#endregion

		#region VendorChangeListener Members

		public void NotifyChange()
		{
			VendorsDataChanged();
		}

		#endregion
	}
}
