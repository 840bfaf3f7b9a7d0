/*
 * Wraps ArrayList, its enumerator and Hashtable behind the DMArrayList, DMEnumerator and
 * DMHashTable interfaces as MarshalByRefObject IIOP IDL entities, so collections can be handed
 * across remoting boundaries. DMArrayListImpl.GetEnumerator produces a DMEnumeratorImpl over its
 * own list.
 */
using System;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel {

  public class DMArrayListImpl : MarshalByRefObject, DMArrayList, IIdlEntity {
    private System.Collections.ArrayList _al;

    public DMArrayListImpl() 
    {
      _al = new System.Collections.ArrayList();
    }

    /// <summary>
    /// Wraps the given list itself rather than a copy, so later changes through either reference
    /// are seen by both.
    /// </summary>
    internal DMArrayListImpl(System.Collections.ArrayList al)
    {
      _al = al;
    }

    /// <summary>
    /// Returning null gives the remoted object an unlimited lease, so it is not released by lease
    /// expiry.
    /// </summary>
    public override Object 
    InitializeLifetimeService()
    {
      return null;
    }
    
    /********************************************************/
    /** ************** implementation **********************/
    public void Add(Object value)
    {
      _al.Add(value);
    }

    public int Count()
    {
      return _al.Count;
    }

    public Object GetAt(int index)
    {
      return _al[index];
    }

    public DMEnumerator GetEnumerator()
    {
      // The enumerator walks the live list; adding to the list before enumeration ends makes
      // MoveNext throw, as ArrayList enumerators do.
      return new DMEnumeratorImpl(_al.GetEnumerator());
    }
  }

  public class DMEnumeratorImpl : MarshalByRefObject, DMEnumerator, IIdlEntity {
    private System.Collections.IEnumerator _enumerator;

    internal DMEnumeratorImpl(System.Collections.IEnumerator enumerator)
    {
      _enumerator = enumerator;
    }

    public bool MoveNext()
    {
      return _enumerator.MoveNext();;
    }

    public Object Current()
    {
      return _enumerator.Current;
    }
  }

  public class DMHashTableImpl : MarshalByRefObject, DMHashTable, IIdlEntity {
    private System.Collections.Hashtable myHash;

    public DMHashTableImpl()
    {
      myHash = new System.Collections.Hashtable();
    }

    public DMHashTableImpl(int size)
    {
      myHash = new System.Collections.Hashtable(size);
    }

    internal DMHashTableImpl(System.Collections.Hashtable newHash)
    {
      myHash = newHash;
    }

    public override Object 
    InitializeLifetimeService()
    {
      return null;
    }
    
    /********************************************************/
    /** ************** implementation **********************/
    public void Add(Object key, Object val) 
    {
      // Hashtable.Add throws when the key is already present.
      myHash.Add(key, val);
    }

    public int Count()
    {
      return myHash.Count;
    }

    /// <summary>
    /// Returns null when the key is absent.
    /// </summary>
    public Object GetObj(Object key)
    {
      return myHash[key];
    }

    public bool ContainsKey(Object key)
    {
      return myHash.ContainsKey(key);
    }
  }

}
