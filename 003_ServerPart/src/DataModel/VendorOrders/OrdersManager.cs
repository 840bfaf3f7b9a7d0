using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel.VendorOrders {
    /// <summary>
    /// Corba interface OrdersManager
    /// Repository Id: IDL:SpaceTime/DataModel/VendorOrders/OrdersManager:1.0
    /// </summary>
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.AbstractInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:SpaceTime/DataModel/VendorOrders/OrdersManager:1.0")]
    public interface OrdersManager : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Corba method ClearPreOrders
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ClearPreOrders")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void ClearPreOrders();
        
        /// <summary>
        /// Corba method PreOrdersCount
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("PreOrdersCount")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        int PreOrdersCount();
        
        /// <summary>
        /// Corba method PreOrderAt
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("PreOrderAt")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        PreOrder PreOrderAt(int index);
        
        /// <summary>
        /// Corba method AddPreOrder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddPreOrder")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void AddPreOrder(PreOrder po);
        
        /// <summary>
        /// Corba method AddConfirmedOrder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddConfirmedOrder")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        long AddConfirmedOrder(Order o);
        
        /// <summary>
        /// Corba method RemoveConfirmedOrderByExternalId
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RemoveConfirmedOrderByExternalId")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void RemoveConfirmedOrderByExternalId([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string id);
        
        /// <summary>
        /// Corba method AddOrder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddOrder")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        long AddOrder(Order o);
        
        /// <summary>
        /// Corba method ClearOrders
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ClearOrders")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void ClearOrders();
        
        /// <summary>
        /// Corba method AddDerivedOrder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddDerivedOrder")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        long AddDerivedOrder(Order o, long multiorderId);
        
        /// <summary>
        /// Corba method GetAllOrderIds
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetAllOrderIds")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_longlong:1.0")]
        long[] GetAllOrderIds();
        
        /// <summary>
        /// Corba method GetOrder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetOrder")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        Order GetOrder(long id);
        
        /// <summary>
        /// Corba method GetIdByExternalId
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetIdByExternalId")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_longlong:1.0")]
        long[] GetIdByExternalId([Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string id);
        
        /// <summary>
        /// Corba method GetAllConfirmedOrderIds
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetAllConfirmedOrderIds")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_longlong:1.0")]
        long[] GetAllConfirmedOrderIds();
        
        /// <summary>
        /// Corba method GetConfirmedOrder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetConfirmedOrder")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        Order GetConfirmedOrder(long id);
        
        /// <summary>
        /// Corba method ClearOrderChanges
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ClearOrderChanges")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void ClearOrderChanges();
        
        /// <summary>
        /// Corba method PlacementsCount
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("PlacementsCount")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        int PlacementsCount();
        
        /// <summary>
        /// Corba method AddPlacement
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddPlacement")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void AddPlacement(OrderChange ob);
        
        /// <summary>
        /// Corba method PlacementAt
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("PlacementAt")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        OrderChange PlacementAt(int index);
        
        /// <summary>
        /// Corba method CancellationsCount
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CancellationsCount")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        int CancellationsCount();
        
        /// <summary>
        /// Corba method AddCancellation
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddCancellation")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void AddCancellation(OrderChange ob);
        
        /// <summary>
        /// Corba method CancellationAt
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CancellationAt")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        OrderChange CancellationAt(int index);
        
        /// <summary>
        /// Corba method ModificationsCount
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ModificationsCount")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        int ModificationsCount();
        
        /// <summary>
        /// Corba method AddModification
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddModification")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void AddModification(OrderChange _mod);
        
        /// <summary>
        /// Corba method ModificationAt
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ModificationAt")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        OrderChange ModificationAt(int index);
        
        /// <summary>
        /// Corba method GetAllMultiorderIds
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetAllMultiorderIds")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_longlong:1.0")]
        long[] GetAllMultiorderIds();
        
        /// <summary>
        /// Corba method GetMultiorder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetMultiorder")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        Multiorder GetMultiorder(long id);
        
        /// <summary>
        /// Corba method RemoveMultiorder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RemoveMultiorder")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void RemoveMultiorder(long id);
        
        /// <summary>
        /// Corba method CreateMultiorder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CreateMultiorder")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        Multiorder CreateMultiorder(
                [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string eventId, 
                [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string vendorId, 
                int cost, 
                [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string roomId, 
                long startTime, 
                int duration, 
                [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string externalId, 
                [Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string URL);
        
        /// <summary>
        /// Corba method AddMultiorder
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("AddMultiorder")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        void AddMultiorder(Multiorder multiorder);
        
        /// <summary>
        /// Corba method CreateOrderChange
        /// </summary>
        /// 
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CreateOrderChange")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        OrderChange CreateOrderChange(double utility, OrderBase oldOrder, OrderBase newOrder);
    }
}
#pragma warning restore 1591
