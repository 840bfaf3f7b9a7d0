/*
 * Describes, for IIOP.NET, a CORBA abstract interface for one entry of a Multiorder: a service
 * string, an item id string and an item count, each readable and writable remotely through _get_
 * and _set_ operations. Multiorder.AddUnit2 takes these three values in this order, and
 * Multiorder.GetUnitAt returns entries of this type.
 */
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel.VendorOrders {
    /// <summary>
    /// Corba interface MultiorderUnit
    /// Repository Id: IDL:SpaceTime/DataModel/VendorOrders/MultiorderUnit:1.0
    /// </summary>
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.AbstractInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:SpaceTime/DataModel/VendorOrders/MultiorderUnit:1.0")]
    public interface MultiorderUnit : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Corba attribute Service
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Service")]
        [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string Service {
            
            // Read through _get_Service, returning a boxed WStringValue that may be null.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Service")]
            [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            get;
            
            // Written through _set_Service with the value boxed as WStringValue.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Service")]
            [param: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            set;
        }
        
        /// <summary>
        /// Corba attribute ItemId
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ItemId")]
        [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string ItemId {
            
            // Read through _get_ItemId as a boxed WStringValue.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ItemId")]
            [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            get;
            
            // Written through _set_ItemId with the value boxed.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_ItemId")]
            [param: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            set;
        }
        
        /// <summary>
        /// Corba attribute ItemCount
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ItemCount")]
        int ItemCount {
            
            // ItemCount is a plain 32-bit int, sent unboxed, matching AddUnit2's itemCount
            // parameter.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ItemCount")]
            get;
            
            // Written through _set_ItemCount as an unboxed int.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_ItemCount")]
            set;
        }
    }
}
#pragma warning restore 1591
