/*
 * Declares the IIOP.NET mapping of a CORBA abstract interface with two read-only string attributes
 * and four operations that add an item with a cost, change or read an item's cost, and list all
 * items with their costs. Item ids and costs travel as strings, each boxed as a CORBA
 * WStringValue, so a null can be sent or returned. The full list comes back as a Tuple array
 * marshalled as a boxed sequence. Every operation is declared to raise GenericUserException, which
 * the caller must be ready to catch.
 */
using Ch.Elca.Iiop.Idl;
using System;

namespace SpaceTime.DataModel.VendorOrders {
    /// <summary>
    /// Corba interface Vendor
    /// Repository Id: IDL:SpaceTime/DataModel/VendorOrders/Vendor:1.0
    /// </summary>
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.AbstractInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:SpaceTime/DataModel/VendorOrders/Vendor:1.0")]
    public interface Vendor : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Corba attribute Id
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Id")]
        [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string Id {
            
            // Only a getter is declared, so Id is a readonly attribute reached through _get_Id
            // alone. The box marker is repeated on the accessor's return so that the getter's
            // result is marshalled as a WStringValue, like the attribute itself.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Id")]
            [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            get;
        }
        
        /// <summary>
        /// Corba attribute Label
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Label")]
        [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string Label {
            
            // Label follows the same pattern as Id: it is readonly and reached through _get_Label.
            // Because the value is boxed rather than a plain wstring, which has no null value, a
            // null label can cross the wire.
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Label")]
            [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
            get;
        }
        
        /// <summary>
        /// Corba method AddItem
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddItem")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        bool AddItem(
                [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string itemId, 
                [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string cost);
        
        /// <summary>
        /// Corba method SetItemCost
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetItemCost")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        bool SetItemCost(
                [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string itemId, 
                [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string newCost);
        
        /// <summary>
        /// Corba method GetItemCost
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetItemCost")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string GetItemCost([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string itemId);
        
        /// <summary>
        /// Corba method AllItemsAndCosts
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AllItemsAndCosts")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_tuple:1.0")]
        Tuple[] AllItemsAndCosts();
    }
}
#pragma warning restore 1591
