/*
 * Declares the CORBA abstract interfaces and one enum through which the data model is reached
 * remotely. They cover hash-table and list containers whose keys and values travel as CORBA any,
 * an enumerator returned by the list, and three listener callbacks. Container calls are two-way
 * and report user errors as GenericUserException. Every listener method is one-way, so the sender
 * neither waits for the receiver nor hears about its outcome.
 */
namespace SpaceTime.DataModel
{
   using System;
   using Ch.Elca.Iiop.Idl;
   
   
   /// <summary>
   /// Because this is an abstract interface, a peer may pass either a remote reference or a value
   /// that implements it. Keys and values are marshalled as CORBA any, so only types the IIOP
   /// runtime can place in an any may be used.
   /// </summary>
   [RepositoryIDAttribute("IDL:SpaceTime/DataModel/DMHashTable:1.0")]
   [InterfaceTypeAttribute(IdlTypeInterface.@AbstractInterface)]
   public interface DMHashTable : IIdlEntity
   {
      
      /// <summary>
      /// Any IDL user exception raised by the implementation reaches the caller as
      /// GenericUserException rather than as its specific type.
      /// </summary>
      [FromIdlNameAttribute("ContainsKey")]
      [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
      bool ContainsKey([ObjectIdlTypeAttribute(IdlTypeObject.@Any)] object key);
      
      [FromIdlNameAttribute("GetObj")]
      [return: ObjectIdlTypeAttribute(IdlTypeObject.@Any)]
      [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
      object GetObj([ObjectIdlTypeAttribute(IdlTypeObject.@Any)] object key);
      
      [FromIdlNameAttribute("Count")]
      [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
      int Count();
      
      [FromIdlNameAttribute("Add")]
      [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
      void Add([ObjectIdlTypeAttribute(IdlTypeObject.@Any)] object key, [ObjectIdlTypeAttribute(IdlTypeObject.@Any)] object val);
   }
}
namespace SpaceTime.DataModel
{
   using System;
   using System.Runtime.Remoting.Messaging;
   using Ch.Elca.Iiop.Idl;
   
   
   [RepositoryIDAttribute("IDL:SpaceTime/DataModel/EventListener:1.0")]
   [InterfaceTypeAttribute(IdlTypeInterface.@AbstractInterface)]
   public interface EventListener : IIdlEntity
   {
      
      /// <summary>
      /// The call is one-way and returns without waiting for the listener, so an exception thrown
      /// inside Notify is never seen by the sender.
      /// </summary>
      [FromIdlNameAttribute("Notify")]
      [OneWayAttribute()]
      void Notify(SpaceTimeEvent stEvent);
   }
}
namespace SpaceTime.DataModel
{
   using System;
   using System.Runtime.Remoting.Messaging;
   using Ch.Elca.Iiop.Idl;
   
   
   [RepositoryIDAttribute("IDL:SpaceTime/DataModel/NodeListener:1.0")]
   [InterfaceTypeAttribute(IdlTypeInterface.@AbstractInterface)]
   public interface NodeListener : IIdlEntity
   {
      
      [FromIdlNameAttribute("NodeChanged")]
      [OneWayAttribute()]
      void NodeChanged();
   }
}
namespace SpaceTime.DataModel
{
   using System;
   using System.Runtime.Remoting.Messaging;
   using Ch.Elca.Iiop.Idl;
   
   
   [RepositoryIDAttribute("IDL:SpaceTime/DataModel/ChangeListener:1.0")]
   [InterfaceTypeAttribute(IdlTypeInterface.@AbstractInterface)]
   public interface ChangeListener : IIdlEntity
   {
      
      [FromIdlNameAttribute("WorldStateNodeChanged")]
      [OneWayAttribute()]
      void WorldStateNodeChanged(SpaceTimeNode node, NodeChangeSummary changeSummary);
      
      /// <summary>
      /// nodeId is a boxed wide string, so a null id can be sent alongside the score.
      /// </summary>
      [OneWayAttribute()]
      [FromIdlNameAttribute("WorldStateNodeScoreUpdated")]
      void WorldStateNodeScoreUpdated([BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string nodeId, double score);
      
      [OneWayAttribute()]
      [FromIdlNameAttribute("WorldStateGlobalScoreUpdated")]
      void WorldStateGlobalScoreUpdated(double globalScore);
      
      [FromIdlNameAttribute("WorldStateNodeAdded")]
      [OneWayAttribute()]
      void WorldStateNodeAdded(SpaceTimeNode node);
   }
}
namespace SpaceTime.DataModel
{
   using System;
   using Ch.Elca.Iiop.Idl;
   
   
   [RepositoryIDAttribute("IDL:SpaceTime/DataModel/DMArrayList:1.0")]
   [InterfaceTypeAttribute(IdlTypeInterface.@AbstractInterface)]
   public interface DMArrayList : IIdlEntity
   {
      
      [FromIdlNameAttribute("Add")]
      [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
      void Add([ObjectIdlTypeAttribute(IdlTypeObject.@Any)] object value);
      
      [FromIdlNameAttribute("Count")]
      [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
      int Count();
      
      [FromIdlNameAttribute("GetAt")]
      [return: ObjectIdlTypeAttribute(IdlTypeObject.@Any)]
      [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
      object GetAt(int index);
      
      /// <summary>
      /// Current takes no index, so the position lives in the returned enumerator, and in this
      /// interface only MoveNext changes it.
      /// </summary>
      [FromIdlNameAttribute("GetEnumerator")]
      [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
      DMEnumerator GetEnumerator();
   }
}
namespace SpaceTime.DataModel
{
   using System;
   using Ch.Elca.Iiop.Idl;
   
   
   [RepositoryIDAttribute("IDL:SpaceTime/DataModel/DMEnumerator:1.0")]
   [InterfaceTypeAttribute(IdlTypeInterface.@AbstractInterface)]
   public interface DMEnumerator : IIdlEntity
   {
      
      [FromIdlNameAttribute("MoveNext")]
      [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
      bool MoveNext();
      
      [FromIdlNameAttribute("Current")]
      [return: ObjectIdlTypeAttribute(IdlTypeObject.@Any)]
      [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
      object Current();
   }
}
namespace SpaceTime.DataModel
{
   using System;
   using Ch.Elca.Iiop.Idl;
   
   
   /// <summary>
   /// IDL enums travel as their ordinal, so these explicit values and their order must stay in step
   /// with the IDL on every peer. Inserting a member in the middle would shift the meaning of every
   /// later member.
   /// </summary>
   [IdlEnumAttribute()]
   [RepositoryIDAttribute("IDL:SpaceTime/DataModel/EMode:1.0")]
   [Serializable()]
   public enum EMode
   {
      
      @train = 0,
      
      @test = 1,
      
      @inactive = 2,
   }
}
