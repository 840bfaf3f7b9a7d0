/*
 * Declares the remote CORBA contract, through IIOP.NET, for a space-and-time scheduling data
 * model. SpaceTimeDataAdapter is the central object: clients use it to read and change nodes,
 * properties, edges, rules, scores and time slots, to register listeners, to report that outside
 * tools have finished, and to save the model as files or XML strings. SpaceTimeEdge is a smaller
 * object that those calls return, holding typed properties and a target. Each member carries an
 * IDL operation name, so it can be called from other CORBA languages; the signatures and
 * attributes have to match the IDL side exactly.
 */
using System;
using Ch.Elca.Iiop;
using Ch.Elca.Iiop.Idl;
namespace SpaceTime {
  namespace DataModel {
    /// <summary>
    /// ConcreteInterface together with the repository ID tells IIOP.NET that this is an ordinary
    /// remote CORBA interface. References to it are marshalled as object references, not copied by
    /// value. The repository ID string has to match the IDL declaration, or narrowing and type
    /// checks fail.
    /// </summary>
    [InterfaceType(IdlTypeInterface.ConcreteInterface)]
    [RepositoryID("IDL:SpaceTime/DataModel/SpaceTimeDataAdapter:1.0")]
    public interface SpaceTimeDataAdapter : IIdlEntity {
      /// <summary>
      /// FromIdlName fixes the operation name sent on the wire, and ThrowsIdlException declares
      /// that the operation may raise GenericUserException as an IDL user exception. Every
      /// operation on both interfaces declares it; only the property accessors do not.
      /// </summary>
      [FromIdlName("UpdateTimeSlots")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void UpdateTimeSlots(
        [BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_TimeSlot:1.0")]
        SpaceTime.DataModel.TimeSlot[] slots
      );
      /// <summary>
      /// Returns a remote object reference, so later calls on the result go back to the server, not
      /// to a local copy.
      /// </summary>
      [FromIdlName("GetRoomRequestor")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.RoomRequestor GetRoomRequestor();
      /// <summary>
      /// The Get and Set pair exchanges the same CertainPlf type, so whatever the getter returns
      /// can be passed back unchanged to the setter.
      /// </summary>
      [FromIdlName("GetBumpingPenaltyFunction")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.CertainPlf GetBumpingPenaltyFunction();
      [FromIdlName("SetBumpingPenaltyFunction")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void SetBumpingPenaltyFunction(
        SpaceTime.DataModel.CertainPlf _function
      );
      /// <summary>
      /// The priority is a 32-bit IDL long. Its range and meaning are not fixed by this contract.
      /// </summary>
      [FromIdlName("GetBumpingPenaltyFunctionPriority")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      System.Int32 GetBumpingPenaltyFunctionPriority();
      [FromIdlName("SetBumpingPenaltyFunctionPriority")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void SetBumpingPenaltyFunctionPriority(
        System.Int32 priority
      );
      /// <summary>
      /// The Count and At pairs let a client walk a remote list one element per call: fetch the
      /// count, then index from zero. The valid range is enforced on the server; the declaration
      /// only says errors surface as GenericUserException.
      /// </summary>
      [FromIdlName("PdefCount")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      System.Int32 PdefCount();
      [FromIdlName("PdefAt")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.SpaceTimeNodePropertyDef PdefAt(
        System.Int32 index
      );
      /// <summary>
      /// Follows the same count-and-index pattern as PdefCount and PdefAt and returns the same
      /// property-definition type, but works on a separate list.
      /// </summary>
      [FromIdlName("EpdefCount")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      System.Int32 EpdefCount();
      [FromIdlName("EpdefAt")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.SpaceTimeNodePropertyDef EpdefAt(
        System.Int32 index
      );
      /// <summary>
      /// Follows the same count-and-index pattern for node associations.
      /// </summary>
      [FromIdlName("AssociationsCount")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      System.Int32 AssociationsCount();
      [FromIdlName("AssociationAt")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.SpaceTimeNodeAssociation AssociationAt(
        System.Int32 index
      );
      /// <summary>
      /// Returns the model's Parameters object as declared by its IDL type. This contract does not
      /// say whether the result is a remote reference or a copy.
      /// </summary>
      [FromIdlName("GetParameters")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.Parameters GetParameters();
      /// <summary>
      /// Lets a client check readiness before calling GetVendorsManager or GetOrdersManager. This
      /// contract does not enforce that order.
      /// </summary>
      [FromIdlName("VendorOrdersInitialized")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      System.Boolean VendorOrdersInitialized();
      [FromIdlName("GetVendorsManager")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.VendorOrders.VendorsManager GetVendorsManager();
      [FromIdlName("GetOrdersManager")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.VendorOrders.OrdersManager GetOrdersManager();
      /// <summary>
      /// Both strings are boxed WStringValue arguments, so null can be sent and is different from
      /// an empty string. How the server treats null is not defined here.
      /// </summary>
      [FromIdlName("CreateEdge")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.SpaceTimeEdge CreateEdge(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String target,
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String edgeType
      );
      /// <summary>
      /// Creates a property from a type name only. Attaching it is a separate step, for example
      /// SpaceTimeEdge.AddProperty.
      /// </summary>
      [FromIdlName("CreateProperty")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.SpaceTimeProperty CreateProperty(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String propertyType
      );
      /// <summary>
      /// The listener is passed as an object reference, so the server calls back into the client's
      /// process. The client must keep that object reachable for as long as it stays registered.
      /// </summary>
      [FromIdlName("AddGlobalChangeListener")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void AddGlobalChangeListener(
        SpaceTime.DataModel.ChangeListener listener
      );
      /// <summary>
      /// Removal takes the same reference that was registered. Whether duplicates or unknown
      /// listeners are tolerated is up to the server.
      /// </summary>
      [FromIdlName("RemoveGlobalChangeListener")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void RemoveGlobalChangeListener(
        SpaceTime.DataModel.ChangeListener listener
      );
      /// <summary>
      /// Event listeners form a separate registration from global change listeners, with their own
      /// add and remove pair.
      /// </summary>
      [FromIdlName("AddEventListener")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void AddEventListener(
        SpaceTime.DataModel.EventListener listener
      );
      [FromIdlName("RemoveEventListener")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void RemoveEventListener(
        SpaceTime.DataModel.EventListener listener
      );
      /// <summary>
      /// Takes no arguments, so whatever it releases is tied to the adapter object itself.
      /// </summary>
      [FromIdlName("Unbind")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void Unbind();
      /// <summary>
      /// The Notify operations are one-way signals that an outside stage has finished. Several of
      /// them pass a URL or filename for that stage's output as a nullable boxed string.
      /// </summary>
      [FromIdlName("NotifyElicitationDone")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void NotifyElicitationDone(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String url
      );
      [FromIdlName("NotifyVendorOptimizerDone")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void NotifyVendorOptimizerDone();
      [FromIdlName("NotifyVendorElicitorDone")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void NotifyVendorElicitorDone(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String filename
      );
      [FromIdlName("NotifySchedulePublished")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void NotifySchedulePublished(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String url
      );
      [FromIdlName("NotifyOptimizationDone")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void NotifyOptimizationDone();
      [FromIdlName("NotifyEndOfWargames")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void NotifyEndOfWargames();
      [FromIdlName("NotifyEndOfBatchLearning")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void NotifyEndOfBatchLearning(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String url
      );
      /// <summary>
      /// Scenario times are IDL long long (Int64). Their unit and epoch are not fixed by this
      /// contract.
      /// </summary>
      [FromIdlName("GetScenarioStart")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      System.Int64 GetScenarioStart();
      [FromIdlName("GetScenarioDuration")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      System.Int64 GetScenarioDuration();
      [FromIdlName("GetScenarioStop")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      System.Int64 GetScenarioStop();
      /// <summary>
      /// Takes an Int32 count of seconds, a narrower type than the Int64 scenario values. A shift
      /// is therefore limited to about plus or minus 68 years' worth of seconds.
      /// </summary>
      [FromIdlName("ShiftTime")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void ShiftTime(
        System.Int32 seconds
      );
      /// <summary>
      /// IDL float maps to Single here, while MergeOptimizationResults takes its score as a Double.
      /// Keep the two types distinct when changing either signature.
      /// </summary>
      [FromIdlName("GetGlobalScore")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      System.Single GetGlobalScore();
      /// <summary>
      /// UpdateScore and FlushScores return nothing, so a client must call GetGlobalScore
      /// afterwards to read a result.
      /// </summary>
      [FromIdlName("UpdateScore")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void UpdateScore();
      /// <summary>
      /// Collections come back as DMArrayList rather than typed sequences, so callers cast each
      /// element to the type they expect.
      /// </summary>
      [FromIdlName("GetRooms")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.DMArrayList GetRooms();
      [FromIdlName("GetPeople")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.DMArrayList GetPeople();
      [FromIdlName("GetRequests")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.DMArrayList GetRequests();
      /// <summary>
      /// GetLeafNodesById returns a list for an id, while GetNodeById returns a single node. Both
      /// take the id as a nullable boxed string.
      /// </summary>
      [FromIdlName("GetLeafNodesById")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.DMArrayList GetLeafNodesById(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String id
      );
      [FromIdlName("GetNodeById")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.SpaceTimeNode GetNodeById(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String id
      );
      /// <summary>
      /// Looks a property up by node and type name together, unlike SpaceTimeEdge.GetProperty,
      /// which needs only a type.
      /// </summary>
      [FromIdlName("GetProperty")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.SpaceTimeProperty GetProperty(
        SpaceTime.DataModel.SpaceTimeNode node,
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String propertyType
      );
      /// <summary>
      /// Both the argument and the return value are boxed strings. The [return:] attribute is
      /// needed so that a null result can come back across the wire.
      /// </summary>
      [FromIdlName("GetPropertyAssociationType")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      System.String GetPropertyAssociationType(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String requestPref
      );
      [FromIdlName("GetAssociatedWeightName")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      System.String GetAssociatedWeightName(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String propertyName
      );
      [FromIdlName("GetAssociatedPropertyName")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      System.String GetAssociatedPropertyName(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String propertyName
      );
      [FromIdlName("IsPropertyAssociated")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      System.Boolean IsPropertyAssociated(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String propertyName
      );
      [FromIdlName("FlushScores")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void FlushScores();
      /// <summary>
      /// The Load operations read rule files by name on the server side. Applying them is a
      /// separate step through the ApplyDefaultRules operations that follow.
      /// </summary>
      [FromIdlName("LoadRoomDefaultRules")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void LoadRoomDefaultRules(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String filename
      );
      [FromIdlName("LoadEventDefaultRules")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void LoadEventDefaultRules(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String filename
      );
      [FromIdlName("ApplyDefaultRulesToAllNodes")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void ApplyDefaultRulesToAllNodes();
      [FromIdlName("ApplyDefaultRulesToAllRooms")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void ApplyDefaultRulesToAllRooms();
      [FromIdlName("ApplyDefaultRulesToAllEvents")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void ApplyDefaultRulesToAllEvents();
      /// <summary>
      /// Applies the default rules to one node that the client already holds, instead of sweeping
      /// all rooms, events or nodes.
      /// </summary>
      [FromIdlName("ApplyDefaultRulesToNode")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void ApplyDefaultRulesToNode(
        SpaceTime.DataModel.SpaceTimeNode node
      );
      [FromIdlName("GetOptimizationHint")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      System.String GetOptimizationHint();
      /// <summary>
      /// Takes the assignment list together with a score, while MergeAssignments takes only the
      /// list. Both pass the list as an untyped DMArrayList.
      /// </summary>
      [FromIdlName("MergeOptimizationResults")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void MergeOptimizationResults(
        SpaceTime.DataModel.DMArrayList assignments,
        System.Double score
      );
      [FromIdlName("MergeAssignments")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void MergeAssignments(
        SpaceTime.DataModel.DMArrayList assignments
      );
      /// <summary>
      /// Builds a node from an XML string. The XML format is checked on the server and failures
      /// come back as GenericUserException.
      /// </summary>
      [FromIdlName("CreateNode")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.SpaceTimeNode CreateNode(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String xml
      );
      [FromIdlName("Save")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void Save(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String filename
      );
      /// <summary>
      /// The two flags are sent as independent IDL booleans. SaveInheritedStpToFile and
      /// SaveAsString take the same pair in the same order, so keep that order the same across all
      /// three.
      /// </summary>
      [FromIdlName("SaveToFile")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void SaveToFile(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String filename,
        System.Boolean fixAssigned,
        System.Boolean fixUnassigned
      );
      [FromIdlName("SaveInheritedStpToFile")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void SaveInheritedStpToFile(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String filename,
        System.Boolean fixAssigned,
        System.Boolean fixUnassigned
      );
      /// <summary>
      /// Returns the same kind of output as SaveToFile, but as a string. The result is boxed and
      /// may be null.
      /// </summary>
      [FromIdlName("SaveAsString")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      System.String SaveAsString(
        System.Boolean fixAssigned,
        System.Boolean fixUnassigned
      );
      /// <summary>
      /// Returns the XML of a single node chosen by id, a smaller counterpart to SaveAsString.
      /// </summary>
      [FromIdlName("GetNodeXml")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      System.String GetNodeXml(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String nodeId
      );
      /// <summary>
      /// An IDL attribute becomes a C# property whose accessors map to _get_ and _set_ operations.
      /// Unlike the operations above, these declare no ThrowsIdlException.
      /// </summary>
      [FromIdlName("IsOptRecommended")]
      System.Boolean IsOptRecommended {
        [FromIdlName("_get_IsOptRecommended")]
        get;
        [FromIdlName("_set_IsOptRecommended")]
        set;
      }
      /// <summary>
      /// The boxed-string mark is needed on the property, on the getter's return and on the
      /// setter's parameter. Leaving one out would marshal that direction as a plain wstring, which
      /// cannot carry null.
      /// </summary>
      [FromIdlName("WorkingPath")]
      [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      System.String WorkingPath {
        [FromIdlName("_get_WorkingPath")]
        [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
        [FromIdlName("_set_WorkingPath")]
        [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        set;
      }
    }
    
    /// <summary>
    /// SpaceTimeEdge is a remote object of its own, and CreateEdge on the adapter returns it. Its
    /// properties are reached through count-and-index or by type, like the adapter's lists.
    /// </summary>
    [RepositoryID("IDL:SpaceTime/DataModel/SpaceTimeEdge:1.0")]
    [InterfaceType(IdlTypeInterface.ConcreteInterface)]
    public interface SpaceTimeEdge : IIdlEntity {
      /// <summary>
      /// Attaches a property object, such as one from CreateProperty, to this edge.
      /// </summary>
      [FromIdlName("AddProperty")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      void AddProperty(
        SpaceTime.DataModel.SpaceTimeProperty _property
      );
      /// <summary>
      /// Use GetPropertyCount together with GetPropertyAt to walk the edge's properties from index
      /// zero. Which indexes are valid is decided by the server.
      /// </summary>
      [FromIdlName("GetPropertyCount")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      System.Int32 GetPropertyCount();
      [FromIdlName("GetPropertyAt")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.SpaceTimeProperty GetPropertyAt(
        System.Int32 index
      );
      /// <summary>
      /// Looks a property up by its type string, so if several properties share a type the contract
      /// does not say which one is returned.
      /// </summary>
      [FromIdlName("GetProperty")]
      [ThrowsIdlException(typeof(Ch.Elca.Iiop.GenericUserException))]
      SpaceTime.DataModel.SpaceTimeProperty GetProperty(
        [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] System.String type
      );
      /// <summary>
      /// Type and Target are settable attributes with both accessors boxed, matching the two string
      /// arguments that CreateEdge takes.
      /// </summary>
      [FromIdlName("Type")]
      [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      System.String Type {
        [FromIdlName("_get_Type")]
        [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
        [FromIdlName("_set_Type")]
        [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        set;
      }
      [FromIdlName("Target")]
      [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      System.String Target {
        [FromIdlName("_get_Target")]
        [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        get;
        [FromIdlName("_set_Target")]
        [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
        set;
      }
    }
    
  }
}
