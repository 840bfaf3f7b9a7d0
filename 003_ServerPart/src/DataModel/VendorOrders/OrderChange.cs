/*
 * Declares the IIOP.NET mapping of a CORBA abstract interface holding a writable double Utility
 * and writable OldOrder and NewOrder attributes of type OrderBase, plus two calls that return
 * Order values. Because the interface is abstract, an implementation can cross the wire either as
 * an object reference or as a valuetype. Each attribute becomes a pair of remote operations, and
 * both methods may raise a user exception that the caller sees as GenericUserException.
 */
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel.VendorOrders {
    /// <summary>
    /// Corba interface OrderChange
    /// Repository Id: IDL:SpaceTime/DataModel/VendorOrders/OrderChange:1.0
    /// </summary>
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.AbstractInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:SpaceTime/DataModel/VendorOrders/OrderChange:1.0")]
    public interface OrderChange : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Corba attribute Utility
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Utility")]
        double Utility {
            
            // _get_Utility is the operation name the getter is sent under on the wire, so this
            // string must match the remote IDL.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Utility")]
            get;
            
            // The setter gives the attribute its _set_ operation; without it the attribute would
            // be readonly.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Utility")]
            set;
        }
        
        /// <summary>
        /// Corba attribute OldOrder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("OldOrder")]
        OrderBase OldOrder {
            
            // The attribute is typed OrderBase, while GetOldOrder returns Order, so they are
            // separate remote calls.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_OldOrder")]
            get;
            
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_OldOrder")]
            set;
        }
        
        /// <summary>
        /// Corba attribute NewOrder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("NewOrder")]
        OrderBase NewOrder {
            
            // NewOrder maps to its own _get_ and _set_ operations, independent of OldOrder's.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_NewOrder")]
            get;
            
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_NewOrder")]
            set;
        }
        
        /// <summary>
        /// Corba method GetOldOrder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetOldOrder")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        Order GetOldOrder();
        
        /// <summary>
        /// Corba method GetNewOrder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetNewOrder")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        Order GetNewOrder();
    }
}
#pragma warning restore 1591
