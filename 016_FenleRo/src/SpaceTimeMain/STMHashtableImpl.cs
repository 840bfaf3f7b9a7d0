/*
 * STMHashtableImpl.cs
 *
 */

using System;
using System.Collections;

namespace SpaceTimeMain
{
	/// <summary>
	/// An implementation of a marshalable hashtable.
	/// </summary>
	public class STMHashtableImpl : MarshalByRefObject, STMHashtable
	{
		private Hashtable myHash;

		/// <summary>
		/// Creates a new hashtable of the default size.
		/// </summary>
		public STMHashtableImpl()
		{
			myHash = new Hashtable();
		}

		/// <summary>
		/// Creates a new hashtable of a given size
		/// </summary>
		/// <param name="size">The size of the new hashtable</param>
		public STMHashtableImpl(int size)
		{
			myHash = new Hashtable(size);
		}

		/// <summary>
		/// Creates a new hashtable to wrap another one
		/// </summary>
		/// <param name="newHash"></param>
		internal STMHashtableImpl(Hashtable newHash)
		{
			// The table is shared, not copied.
			myHash = newHash;
		}

		/// <summary>
		/// Infinitely persisting
		/// </summary>
		/// <returns></returns>
		public override Object InitializeLifetimeService()
		{ 
			// Returning null gives the remoted object no lease, so it stays reachable until its
			// AppDomain unloads instead of expiring between client calls.
			return null; 
		}

		/// <summary>
		/// Add a key->value mapping
		/// </summary>
		/// <param name="key"></param>
		/// <param name="val"></param>
		public void Add(Object key, Object val)
		{
			// Throws on a duplicate or null key.
			myHash.Add(key, val);
		}

		/// <summary>
		/// How many objects are in the hashtable
		/// </summary>
		/// <returns></returns>
		public int Count()
		{
			return myHash.Count;
		}

		/// <summary>
		/// Get the value associated with a key
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public Object GetObj(Object key)
		{
			// A missing key yields null, the same as a key stored with a null value; use
			// ContainsKey to tell them apart.
			return myHash[key];
		}

		/// <summary>
		/// Check if the hashtable contains this key
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool ContainsKey(Object key)
		{
			return myHash.ContainsKey(key);
		}
	}
}
