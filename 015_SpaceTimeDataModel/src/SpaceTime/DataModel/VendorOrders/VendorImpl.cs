using System;
using System.Collections;
using SpaceTime.DataModel;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel.VendorOrders
{
	/// <summary> 
	/// This implementation
	/// is just a place holder, allowing to fill data structures with info
	/// stemming from a file.
	/// </summary>
	public class VendorImpl: MarshalByRefObject, Vendor, IIdlEntity
	{
		//------------------------------------------------------
		// private attributes
		//------------------------------------------------------
		private String _id;
		private String _label;

		// Items offered by that supplier => corresponding cost to the user.
		private Hashtable _items;

		// Listeners subscription
		private ArrayList _listeners;

		//------------------------------------------------------
		// methods : 
		//------------------------------------------------------
		public VendorImpl ()
		{
		}

		/// <summary>
		/// suppress timeout of .Net Lease objects. Lifetimeservice is infinite.
		/// @see System.MarshalByRefObject.InitializeLifetimeService
		/// @see System.Runtime.Remoting.Lifetime.ILease.Renew
		/// </summary> 
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary> constructor from id and label attributes </summary> 
		public VendorImpl (String id, String label, ArrayList resources, ArrayList costs)
		{
			_id = id;
			_label = label;
			_items = new Hashtable ();
			_listeners = new ArrayList ();

			// we load data
			for (int i = 0; i< resources.Count; i++)
			{
				// costs must have at least as many elements as resources, and both must hold
				// strings. A duplicate resource id makes Hashtable.Add throw ArgumentException.
				_items.Add ((string) resources [i], (string) costs [i]);
			}
		}

		/// <summary> constructor from id and label attributes </summary> 
		public VendorImpl (String id, String label, string [] resources, string [] costs)
		{
			_id = id;
			_label = label;
			_items = new Hashtable ();
			_listeners = new ArrayList ();

			// we load data
			if ( (resources != null) && (resources.Length != 0) )
			{
				// A null or empty resources array leaves the vendor with no items. Duplicate ids
				// throw, as in the list constructor.
				for (int i = 0; i< resources.Length; i++)
				{
					_items.Add (resources [i], costs [i]);
				}
			}
		}

		/// <summary>
		/// Returns the unique id of this element.
		/// </summary>
		public String Id 
		{
			get
			{
				return _id;
			}
		}

		/// <summary>
		/// Returns the label of this element for display purposes.
		/// Could not get any more meaningful than the Id.
		/// </summary>
		public String Label
		{
			get
			{
				return _label;
			}
		}

		/// <summary>
		/// Returns the cost of specified item from this supplier, regardless
		/// of room vendor should provides. Format is custon for each vendor schema.
		/// Returns "absent" if item is not provided by this vendor.
		/// </summary>
		public String GetItemCost (String itemId)
		{
			object o = _items [itemId];
			// The "absent" result matches SpaceTimePropertyImpl.VALUE_ABSENT. A null itemId makes
			// the Hashtable lookup throw.
			if (o != null){ return (String) o; } else { return "absent";}
		} 

		/// <summary>
		/// Affect specified item from this supplier, regardless
		/// of room vendor should provides. Format is custon for each vendor schema.
		/// </summary>
		public bool SetItemCost (String itemId, String cost)
		{
			// The indexer adds a missing item or overwrites an existing one, so listeners are
			// always notified and the result is always true.
			_items [itemId] = cost;
			VendorDataChanged();
			return true; 
		} 

		/// <summary>
		/// Add an item not yet present in this vendor.
		/// </summary>
		public bool AddItem (String itemId, String cost)
		{
			// Duplicates return false without notifying listeners and leave the existing cost
			// unchanged.
			if (_items.ContainsKey (itemId)) {return false;} // case of already existing item.

			_items.Add (itemId, cost);
			VendorDataChanged();
			return true; 
		} 

		/// <summary>
		/// Get all items and costs from this vendor.
		/// </summary>
		public Tuple [] AllItemsAndCosts ()
		{
			// IDL generation does not work here, accepts only arrays
			Tuple [] result = new Tuple [_items.Count];

			int i = 0;
			// The order follows Hashtable enumeration, not insertion order.
			foreach (object key in _items.Keys)
			{
				Tuple info = new TupleImpl ();
				info.itemId = (String) key;
				info.cost = (String) _items [key];
				result [i] = info;
				i++;
			}

			return result;
		}

		/// <summary>
		/// add to listener (concerning the state of this object) to notification list
		/// </summary>
		public void AddChangeListener (VendorChangeListener listener)
		{
			_listeners.Add (listener);
		}
	
		//--------------------------------------
		// private methods
		//--------------------------------------

		/// <summary>
		/// notifies any observer to this supplier object.
		/// </summary>
		private void VendorDataChanged ()
		{
			// Listeners are called in subscription order, and a listener added twice is notified
			// twice. Adding a listener from inside NotifyChange makes the enumeration throw
			// InvalidOperationException.
			foreach (VendorChangeListener listener in _listeners)
			{
				listener.NotifyChange();
			}
		}
	}
}
