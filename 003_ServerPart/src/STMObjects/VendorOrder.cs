/*
 * Declares a CORBA valuetype for a vendor order and a boxed sequence of 64-bit integers. Order
 * keeps its state in protected fields that a concrete implementation fills and exposes through
 * read-only abstract getters mapped to the IDL _get_ accessors. Order repeats EventId and Service
 * itself instead of deriving from OrderBase. seq1_longlong wraps a long array for transport and
 * offers static hooks that the IIOP.NET runtime reads by reflection to learn the boxed type.
 */
namespace SpaceTime.DataModel.VendorOrders
{
   using System;
   using Ch.Elca.Iiop.Idl;
   
   
   /// <summary>
   /// When an Order arrives, the runtime builds the class named in ImplClassAttribute, so that
   /// class has to exist and derive from Order.
   /// </summary>
   [RepositoryIDAttribute("IDL:SpaceTime/DataModel/VendorOrders/Order:1.0")]
   [ImplClassAttribute("SpaceTime.DataModel.VendorOrders.OrderImpl")]
   [Serializable()]
   public abstract class Order : IIdlEntity
   {
      
      /// <summary>
      /// The string fields are boxed wide strings, so unlike the int and long fields they may be
      /// null on the wire.
      /// </summary>
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      protected string m__eventId;
      
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      protected string m__service;
      
      protected int m__count;
      
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      protected string m__vendorId;
      
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      protected string m__itemId;
      
      protected int m__cost;
      
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      protected string m__roomId;
      
      protected long m__startTime;
      
      protected int m__duration;
      
      protected long m__id;
      
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      protected string m__externId;
      
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      protected string m__url;
      
      /// <summary>
      /// Each getter carries the _get_ name of its IDL attribute accessor and no setter exists.
      /// Values can therefore be set only through the protected fields in a subclass.
      /// </summary>
      [FromIdlNameAttribute("EventId")]
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      public abstract string EventId
      {
         [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         [FromIdlNameAttribute("_get_EventId")]
         get;
      }
      
      [FromIdlNameAttribute("Service")]
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      public abstract string Service
      {
         [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         [FromIdlNameAttribute("_get_Service")]
         get;
      }
      
      [FromIdlNameAttribute("Count")]
      public abstract int Count
      {
         [FromIdlNameAttribute("_get_Count")]
         get;
      }
      
      [FromIdlNameAttribute("VendorId")]
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      public abstract string VendorId
      {
         [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         [FromIdlNameAttribute("_get_VendorId")]
         get;
      }
      
      [FromIdlNameAttribute("ItemId")]
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      public abstract string ItemId
      {
         [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         [FromIdlNameAttribute("_get_ItemId")]
         get;
      }
      
      [FromIdlNameAttribute("Cost")]
      public abstract int Cost
      {
         [FromIdlNameAttribute("_get_Cost")]
         get;
      }
      
      [FromIdlNameAttribute("RoomId")]
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      public abstract string RoomId
      {
         [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         [FromIdlNameAttribute("_get_RoomId")]
         get;
      }
      
      [FromIdlNameAttribute("StartTime")]
      public abstract long StartTime
      {
         [FromIdlNameAttribute("_get_StartTime")]
         get;
      }
      
      [FromIdlNameAttribute("Duration")]
      public abstract int Duration
      {
         [FromIdlNameAttribute("_get_Duration")]
         get;
      }
      
      [FromIdlNameAttribute("ExternalId")]
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      public abstract string ExternalId
      {
         [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         [FromIdlNameAttribute("_get_ExternalId")]
         get;
      }
      
      [FromIdlNameAttribute("URL")]
      [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
      public abstract string URL
      {
         [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
         [FromIdlNameAttribute("_get_URL")]
         get;
      }
      
      [FromIdlNameAttribute("Id")]
      public abstract long Id
      {
         [FromIdlNameAttribute("_get_Id")]
         get;
      }
   }
}
namespace org.omg.BoxedArray._System
{
   using System;
   using Ch.Elca.Iiop.Idl;
   
   
   [RepositoryIDAttribute("IDL:org/omg/BoxedArray/_System/seq1_longlong:1.0")]
   [Serializable()]
   public class seq1_longlong : BoxedValueBase, IIdlEntity
   {
      
      /// <summary>
      /// GetBoxedTypeAttributes looks up this field by the name m_val. Renaming it makes GetField
      /// return null, and that method then throws.
      /// </summary>
      [IdlSequenceAttribute(0L)]
      private long[] m_val;
      
      /// <summary>
      /// Returns the stored array reference itself rather than a copy. After the parameterless
      /// constructor it is null.
      /// </summary>
      public override object GetValue()
      {
         return this.m_val;
      }
      
      public static object GetBoxedType()
      {
         return typeof(long[]);
      }
      
      public static object[] GetBoxedTypeAttributes()
      {
         return typeof(seq1_longlong).GetField("m_val", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetCustomAttributes(true);
      }
      
      public static object GetFirstNonBoxedType()
      {
         return typeof(long[]);
      }
      
      /// <summary>
      /// This text equals typeof(long[]).FullName, the same type GetFirstNonBoxedType returns, so
      /// changing one without the other makes them disagree.
      /// </summary>
      public static string GetFirstNonBoxedTypeName()
      {
         return "System.Int64[]";
      }
      
      /// <summary>
      /// Leaves m_val null. Only the array constructor guards against null.
      /// </summary>
      public seq1_longlong()
      {
      }
      
      public seq1_longlong(long[] a)
      {
         // A null array is rejected with ArgumentException instead of being stored. An empty array
         // passes and is kept as is.
         if ((a == null))
         {
            throw new System.ArgumentException("boxed-value-constr: arg may not be null");
         }
         this.m_val = a;
      }
   }
}
