/*
 * Declares the IIOP.NET mappings used by the data model: a boxed sequence of 64-bit integers,
 * remote interfaces for a list, a hash table and an enumerator, an enum for the run mode, and
 * listener interfaces whose methods are one-way callbacks. Callers hold these interfaces as CORBA
 * object references, so every call goes through the ORB. Arguments and results typed as Object
 * travel as CORBA any, and failures of the collection calls arrive as GenericUserException.
 * Listener notifications are sent without waiting for a reply, so the sender learns nothing about
 * a listener's failure.
 */
namespace org.omg.BoxedArray._System {
  using System;
  using Ch.Elca.Iiop.Idl;

  /// <summary>
  /// seq1_longlong wraps a long[] as a boxed value, so a sequence of long long can be passed where
  /// a value type is needed.
  /// </summary>
  [Serializable()]
  [RepositoryID("IDL:org/omg/BoxedArray/_System/seq1_longlong:1.0")]
  public class seq1_longlong : BoxedValueBase, IIdlEntity  {
    /// <summary>
    /// A bound of 0 marks the sequence as unbounded, so no length limit applies.
    /// </summary>
    [IdlSequence(0)]
    private long[] m_val;
    /// <summary>
    /// GetValue returns the stored array reference itself, so changes made to it by the caller show
    /// up in the box.
    /// </summary>
    public override Object GetValue() {
       return m_val;
    }
    /// <summary>
    /// Both GetBoxedType and GetFirstNonBoxedType report Int64[], because the array holds no
    /// further boxed values.
    /// </summary>
    public static Object GetBoxedType() {
       return typeof(System.Int64[]);
    }
    public static Object[] GetBoxedTypeAttributes() {
       // Reads m_val's attributes through reflection so that its IdlSequence mapping is available;
       // if the field were renamed, GetField would return null and this call would throw
       // NullReferenceException.
       return typeof(org.omg.BoxedArray._System.seq1_longlong).GetField("m_val", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetCustomAttributes(true);
    }
    public static Object GetFirstNonBoxedType() {
       return typeof(System.Int64[]);
    }
    /// <summary>
    /// This name string has to stay in step with the Int64[] types returned above.
    /// </summary>
    public static String GetFirstNonBoxedTypeName() {
       return "System.Int64[]";
    }
    /// <summary>
    /// The parameterless constructor leaves m_val null.
    /// </summary>
    public  seq1_longlong() : base() {}
    public  seq1_longlong(long[] a) {
       // A null array is refused with ArgumentException instead of being boxed, while an empty
       // array is accepted.
       if (a == null) {
          throw new System.ArgumentException("boxed-value-constr: arg may not be null");
       }
       m_val = a;
    }
  }
}

namespace SpaceTime.DataModel {
  using System;
  using System.Runtime.Remoting.Messaging;
  using Ch.Elca.Iiop.Idl;
  /**			
    * ChangeListener interface
    */
  [RepositoryID("IDL:SpaceTime/DataModel/ChangeListener:1.0")]
  [InterfaceType(IdlTypeInterface.ConcreteInterface)]
  public interface ChangeListener : IIdlEntity {
    /// <summary>
    /// Because the call is OneWay, the caller does not wait, and an exception thrown by the
    /// listener is not reported back.
    /// </summary>
    [OneWay]      
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("WorldStateNodeChanged")]
    
    void WorldStateNodeChanged(SpaceTimeNode node, NodeChangeSummary changeSummary);
    /// <summary>
    /// nodeId travels as a boxed wide string, so a null id can be sent.
    /// </summary>
    [OneWay]      
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("WorldStateNodeScoreUpdated")]
    
    void WorldStateNodeScoreUpdated([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string /*String*/ nodeId, double score);
    [OneWay]      
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("WorldStateGlobalScoreUpdated")]
    
    void WorldStateGlobalScoreUpdated(double globalScore);
    [OneWay]      
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("WorldStateNodeAdded")]
    
    void WorldStateNodeAdded(SpaceTimeNode node);
  }
}

namespace SpaceTime.DataModel {
  using System;
  using Ch.Elca.Iiop.Idl;
  /**			
    * DMArrayList interface
    */
  [RepositoryID("IDL:SpaceTime/DataModel/DMArrayList:1.0")]
  [InterfaceType(IdlTypeInterface.ConcreteInterface)]
  public interface DMArrayList : IIdlEntity {
    /// <summary>
    /// The value is marshalled as a CORBA any, so its runtime type has to be one the ORB can map.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Add")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    void Add([ObjectIdlType(IdlTypeObject.Any)] Object value);
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Count")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    
    int Count();
    /// <summary>
    /// The result comes back as a CORBA any, and any failure, including a bad index, reaches the
    /// caller as GenericUserException.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetAt")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [return: ObjectIdlType(IdlTypeObject.Any)]
    Object GetAt(int index);
    /// <summary>
    /// The enumerator is itself a remote object, so each MoveNext and each Current is a separate
    /// round trip.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetEnumerator")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    
    SpaceTime.DataModel.DMEnumerator GetEnumerator();
  }
}

namespace SpaceTime.DataModel {
  using System;
  using Ch.Elca.Iiop.Idl;
  /**			
    * DMEnumerator interface
    */
  [RepositoryID("IDL:SpaceTime/DataModel/DMEnumerator:1.0")]
  [InterfaceType(IdlTypeInterface.ConcreteInterface)]
  public interface DMEnumerator : IIdlEntity {
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("MoveNext")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    
    bool MoveNext();
    /// <summary>
    /// Current is an IDL operation rather than a property, so it is read by calling Current().
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Current")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [return: ObjectIdlType(IdlTypeObject.Any)]
    
    Object Current();
  }
}

namespace SpaceTime.DataModel {
  using System;
  using Ch.Elca.Iiop.Idl;
  /**			
    * DMHashTable interface
    */
  [RepositoryID("IDL:SpaceTime/DataModel/DMHashTable:1.0")]
  [InterfaceType(IdlTypeInterface.ConcreteInterface)]
  public interface DMHashTable : IIdlEntity {
    /// <summary>
    /// Keys are sent as CORBA any, so the lookup runs on the values as unmarshalled on the server
    /// side.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ContainsKey")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    
    bool ContainsKey([ObjectIdlType(IdlTypeObject.Any)] Object key);
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetObj")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [return: ObjectIdlType(IdlTypeObject.Any)]
    Object GetObj([ObjectIdlType(IdlTypeObject.Any)] Object key);
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Count")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    
    int Count();
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Add")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    
    void Add([ObjectIdlType(IdlTypeObject.Any)] Object key, [ObjectIdlType(IdlTypeObject.Any)] Object val);
  }
}

namespace SpaceTime.DataModel {
  using System;
  using Ch.Elca.Iiop.Idl;
  /// <summary>
  /// IDL enums travel as their position, so train is 0, test is 1 and inactive is 2; reordering the
  /// members changes what peers receive.
  /// </summary>
  [Serializable()]
  [IdlEnum]
  [RepositoryID("IDL:SpaceTime/DataModel/EMode:1.0")]
  public enum EMode {
    train,
    test,
    inactive
  }
}

namespace SpaceTime.DataModel {
  using System;
  using System.Runtime.Remoting.Messaging;
  using Ch.Elca.Iiop.Idl;
  /**			
    * Event Listener interface
    */
  [RepositoryID("IDL:SpaceTime/DataModel/EventListener:1.0")]
  [InterfaceType(IdlTypeInterface.ConcreteInterface)]
  public interface EventListener : IIdlEntity {
    /// <summary>
    /// Notify is one-way, so the sender does not wait for the listener to handle the event.
    /// </summary>
    [OneWay]      
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Notify")]
    
    void Notify(SpaceTimeEvent stEvent);
  }
}

namespace SpaceTime.DataModel {
  using System;
  using System.Runtime.Remoting.Messaging;
  using Ch.Elca.Iiop.Idl;
  /**			
    * Node Listener interface
    */
  [RepositoryID("IDL:SpaceTime/DataModel/NodeListener:1.0")]
  [InterfaceType(IdlTypeInterface.ConcreteInterface)]
  public interface NodeListener : IIdlEntity {
    /// <summary>
    /// NodeChanged carries no arguments, so it reports only that a change happened, not what
    /// changed.
    /// </summary>
    [OneWay]      
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("NodeChanged")]
    
    void NodeChanged();
  }
}
