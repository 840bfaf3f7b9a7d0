/*
 * Describes, for IIOP.NET, a CORBA abstract interface for one multiorder: a 64-bit Id, an ordered
 * list of MultiorderUnit entries, and event, vendor, cost, room, timing, external-id and URL
 * attributes. Units are appended either as a ready MultiorderUnit through AddUnit or from a
 * service id, item id and count through AddUnit2, then read back by position with Size and
 * GetUnitAt. OrdersManager.CreateMultiorder takes the eight attribute values in the same order as
 * the attributes here and returns a Multiorder. Each attribute travels as a _get_ and, where
 * writable, a _set_ operation named by FromIdlNameAttribute, and every string is marshalled as a
 * boxed CORBA WStringValue.
 */
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel.VendorOrders {
    /// <summary>
    /// Corba interface Multiorder
    /// Repository Id: IDL:SpaceTime/DataModel/VendorOrders/Multiorder:1.0
    /// </summary>
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.AbstractInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:SpaceTime/DataModel/VendorOrders/Multiorder:1.0")]
    public interface Multiorder : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Corba attribute Id
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Id")]
        long Id {
            
            // Only a getter is mapped, so remote callers cannot assign Id as an attribute; it
            // changes through SetId, which, unlike these accessors, declares GenericUserException.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Id")]
            get;
        }
        
        /// <summary>
        /// Corba method SetId
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetId")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void SetId(long id);
        
        /// <summary>
        /// Corba method Size
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Size")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        int Size();
        
        /// <summary>
        /// Corba method GetUnitAt
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetUnitAt")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        MultiorderUnit GetUnitAt(int index);
        
        /// <summary>
        /// Corba method AddUnit
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddUnit")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void AddUnit(MultiorderUnit unit);
        
        /// <summary>
        /// Corba method AddUnit2
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddUnit2")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void AddUnit2(
                [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string serviceId, 
                [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string itemId, 
                int itemCount);
        
        /// <summary>
        /// Corba attribute EventId
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("EventId")]
        [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string EventId {
            
            // Remote reads arrive as the _get_EventId operation, returning a boxed WStringValue,
            // which, unlike a plain IDL wstring, can carry null.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_EventId")]
            [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            get;
            
            // Writes arrive as _set_EventId with the parameter boxed as WStringValue, so a null
            // string can be passed.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_EventId")]
            [param: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            set;
        }
        
        /// <summary>
        /// Corba attribute VendorId
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("VendorId")]
        [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string VendorId {
            
            // Mapped the same way as EventId: read through _get_VendorId as a boxed WStringValue.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_VendorId")]
            [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            get;
            
            // This string is the operation name sent over GIOP, so renaming it breaks the match
            // with the IDL.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_VendorId")]
            [param: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            set;
        }

        /// <summary>
        /// Corba attribute Cost
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Cost")]
        int Cost {
            
            // Cost is a 32-bit int (IDL long), sent unboxed, so unlike the string attributes it
            // has no null state.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Cost")]
            get;
            
            // Written through _set_Cost; CreateMultiorder's cost parameter uses the same int type.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Cost")]
            set;
        }
        
        /// <summary>
        /// Corba attribute RoomId
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RoomId")]
        [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string RoomId {
            
            // Read through _get_RoomId as a boxed WStringValue that may be null.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_RoomId")]
            [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            get;
            
            // Written through _set_RoomId with the value boxed as WStringValue.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_RoomId")]
            [param: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            set;
        }
        
        /// <summary>
        /// Corba attribute StartTime
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("StartTime")]
        long StartTime {
            
            // StartTime is 64-bit (IDL long long), unlike the 32-bit Duration, and matches
            // CreateMultiorder's long startTime.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_StartTime")]
            get;
            
            // Written through _set_StartTime as an unboxed 64-bit value.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_StartTime")]
            set;
        }
        
        /// <summary>
        /// Corba attribute Duration
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Duration")]
        int Duration {
            
            // Duration is a 32-bit int, matching CreateMultiorder's int duration.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Duration")]
            get;
            
            // Written through _set_Duration as an unboxed int.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Duration")]
            set;
        }
        
        /// <summary>
        /// Corba attribute ExternalId
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ExternalId")]
        [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string ExternalId {
            
            // Read through _get_ExternalId; the boxed string type matches what
            // OrdersManager.GetIdByExternalId takes.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ExternalId")]
            [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            get;
            
            // Written through _set_ExternalId with the value boxed as WStringValue.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_ExternalId")]
            [param: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            set;
        }
        
        /// <summary>
        /// Corba attribute URL
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("URL")]
        [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string URL {
            
            // Read through _get_URL as a boxed WStringValue that may be null.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_URL")]
            [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            get;
            
            // Written through _set_URL; CreateMultiorder passes URL last among its eight
            // arguments.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_URL")]
            [param: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            set;
        }
    }
}
#pragma warning restore 1591
