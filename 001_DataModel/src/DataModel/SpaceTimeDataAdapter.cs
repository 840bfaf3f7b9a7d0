/*
 * Declares the remote contract through which clients reach a space-time scheduling data model.
 * Through it they read and edit nodes, properties, edges and associations, register change and
 * event listeners, and receive notifications when outside stages finish. It also covers merging
 * optimizer assignments, scoring, loading and applying default rules, and writing the model out as
 * XML text or files. Each method carries FromIdlName for its IDL operation name and declares
 * GenericUserException, so a remote failure reaches the caller as that exception. String
 * parameters and results are boxed WStringValue values, which lets null travel over IIOP.
 */
namespace SpaceTime.DataModel {
using Ch.Elca.Iiop;
using Ch.Elca.Iiop.Idl;
/// <summary>
/// As a CORBA abstract interface, a peer may receive this type either as an object reference or as
/// a value. The repository ID must match the IDL used by remote peers, because the ORB uses it to
/// identify the type on the wire.
/// </summary>
[InterfaceType(Ch.Elca.Iiop.Idl.IdlTypeInterface.AbstractInterface)]
[RepositoryID("IDL:SpaceTime/DataModel/SpaceTimeDataAdapter:1.0")]
public interface SpaceTimeDataAdapter : IIdlEntity {
    /// <summary>
    /// The slot array is boxed as an IDL sequence value, so it travels as one value box and a null
    /// array can be sent. The box id must stay exactly as the peer declares it.
    /// </summary>
    [FromIdlName("UpdateTimeSlots")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void UpdateTimeSlots([BoxedValue("IDL:org/omg/BoxedArray/_System/seq1_TimeSlot:1.0")] TimeSlot[] slots);
    [FromIdlName("VendorEmailArrived")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void VendorEmailArrived([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string subject, [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string body);
    [FromIdlName("GetRoomRequestor")]
    [ThrowsIdlException(typeof(GenericUserException))]
    RoomRequestor GetRoomRequestor();
    [FromIdlName("GetBumpingPenaltyFunction")]
    [ThrowsIdlException(typeof(GenericUserException))]
    CertainPlf GetBumpingPenaltyFunction();
    [FromIdlName("SetBumpingPenaltyFunction")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void SetBumpingPenaltyFunction(CertainPlf _function);
    [FromIdlName("GetBumpingPenaltyFunctionPriority")]
    [ThrowsIdlException(typeof(GenericUserException))]
    int GetBumpingPenaltyFunctionPriority();
    [FromIdlName("SetBumpingPenaltyFunctionPriority")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void SetBumpingPenaltyFunctionPriority(int priority);
    /// <summary>
    /// PdefCount with PdefAt, and the Epdef and Associations pairs below, expose each collection as
    /// a count plus an indexed accessor. A caller enumerates with index 0 up to count minus 1,
    /// paying one remote call per element.
    /// </summary>
    [FromIdlName("PdefCount")]
    [ThrowsIdlException(typeof(GenericUserException))]
    int PdefCount();
    [FromIdlName("PdefAt")]
    [ThrowsIdlException(typeof(GenericUserException))]
    SpaceTimeNodePropertyDef PdefAt(int index);
    [FromIdlName("EpdefCount")]
    [ThrowsIdlException(typeof(GenericUserException))]
    int EpdefCount();
    [FromIdlName("EpdefAt")]
    [ThrowsIdlException(typeof(GenericUserException))]
    SpaceTimeNodePropertyDef EpdefAt(int index);
    [FromIdlName("AssociationsCount")]
    [ThrowsIdlException(typeof(GenericUserException))]
    int AssociationsCount();
    [FromIdlName("AssociationAt")]
    [ThrowsIdlException(typeof(GenericUserException))]
    SpaceTimeNodeAssociation AssociationAt(int index);
    [FromIdlName("GetParameters")]
    [ThrowsIdlException(typeof(GenericUserException))]
    Parameters GetParameters();
    [FromIdlName("VendorOrdersInitialized")]
    [ThrowsIdlException(typeof(GenericUserException))]
    bool VendorOrdersInitialized();
    [FromIdlName("GetVendorsManager")]
    [ThrowsIdlException(typeof(GenericUserException))]
    SpaceTime.DataModel.VendorOrders.VendorsManager GetVendorsManager();
    [FromIdlName("GetOrdersManager")]
    [ThrowsIdlException(typeof(GenericUserException))]
    SpaceTime.DataModel.VendorOrders.OrdersManager GetOrdersManager();
    /// <summary>
    /// The target and edge type given here are the same pair of strings that SpaceTimeEdge exposes
    /// as Target and Type.
    /// </summary>
    [FromIdlName("CreateEdge")]
    [ThrowsIdlException(typeof(GenericUserException))]
    SpaceTimeEdge CreateEdge([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string target, [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string edgeType);
    [FromIdlName("CreateProperty")]
    [ThrowsIdlException(typeof(GenericUserException))]
    SpaceTimeProperty CreateProperty([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string propertyType);
    /// <summary>
    /// Each listener kind has an Add and a matching Remove. To unregister, a caller passes the same
    /// listener object it registered.
    /// </summary>
    [FromIdlName("AddGlobalChangeListener")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void AddGlobalChangeListener(ChangeListener listener);
    [FromIdlName("RemoveGlobalChangeListener")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void RemoveGlobalChangeListener(ChangeListener listener);
    [FromIdlName("AddEventListener")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void AddEventListener(EventListener listener);
    [FromIdlName("RemoveEventListener")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void RemoveEventListener(EventListener listener);
    [FromIdlName("Unbind")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void Unbind();
    /// <summary>
    /// Each Notify method below carries at most one string, a URL or a file name, and returns
    /// nothing. A caller gets no result to check beyond a possible GenericUserException.
    /// </summary>
    [FromIdlName("NotifyElicitationDone")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void NotifyElicitationDone([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string url);
    [FromIdlName("NotifyVendorOptimizerDone")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void NotifyVendorOptimizerDone();
    [FromIdlName("NotifyVendorElicitorDone")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void NotifyVendorElicitorDone([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string filename);
    [FromIdlName("NotifySchedulePublished")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void NotifySchedulePublished([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string url);
    [FromIdlName("NotifyOptimizationDone")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void NotifyOptimizationDone();
    [FromIdlName("NotifyEndOfWargames")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void NotifyEndOfWargames();
    [FromIdlName("NotifyEndOfBatchLearning")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void NotifyEndOfBatchLearning([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string url);
    /// <summary>
    /// Scenario start, duration and stop are 64-bit IDL long long values. ShiftTime takes a 32-bit
    /// int of seconds, so one shift is bounded by about plus or minus 68 years (2^31 seconds).
    /// </summary>
    [FromIdlName("GetScenarioStart")]
    [ThrowsIdlException(typeof(GenericUserException))]
    long GetScenarioStart();
    [FromIdlName("GetScenarioDuration")]
    [ThrowsIdlException(typeof(GenericUserException))]
    long GetScenarioDuration();
    [FromIdlName("GetScenarioStop")]
    [ThrowsIdlException(typeof(GenericUserException))]
    long GetScenarioStop();
    [FromIdlName("ShiftTime")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void ShiftTime(int seconds);
    /// <summary>
    /// The global score comes back as a single-precision float, while MergeOptimizationResults
    /// takes its score as a double. A value carried from one to the other loses precision when
    /// narrowed.
    /// </summary>
    [FromIdlName("GetGlobalScore")]
    [ThrowsIdlException(typeof(GenericUserException))]
    float GetGlobalScore();
    [FromIdlName("UpdateScore")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void UpdateScore();
    [FromIdlName("GetRooms")]
    [ThrowsIdlException(typeof(GenericUserException))]
    DMArrayList GetRooms();
    [FromIdlName("GetPeople")]
    [ThrowsIdlException(typeof(GenericUserException))]
    DMArrayList GetPeople();
    [FromIdlName("GetRequests")]
    [ThrowsIdlException(typeof(GenericUserException))]
    DMArrayList GetRequests();
    /// <summary>
    /// This returns a list for one id, while GetNodeById returns a single node. A single id can
    /// therefore yield several leaf nodes.
    /// </summary>
    [FromIdlName("GetLeafNodesById")]
    [ThrowsIdlException(typeof(GenericUserException))]
    DMArrayList GetLeafNodesById([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string id);
    [FromIdlName("GetNodeById")]
    [ThrowsIdlException(typeof(GenericUserException))]
    SpaceTimeNode GetNodeById([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string id);
    [FromIdlName("GetProperty")]
    [ThrowsIdlException(typeof(GenericUserException))]
    SpaceTimeProperty GetProperty(SpaceTimeNode node, [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string propertyType);
    /// <summary>
    /// This and the next two lookups map one name string to another. Because the result is a boxed
    /// WStringValue, a null answer can reach the caller.
    /// </summary>
    [FromIdlName("GetPropertyAssociationType")]
    [ThrowsIdlException(typeof(GenericUserException))]
    [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string GetPropertyAssociationType([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string requestPref);
    [FromIdlName("GetAssociatedWeightName")]
    [ThrowsIdlException(typeof(GenericUserException))]
    [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string GetAssociatedWeightName([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string propertyName);
    [FromIdlName("GetAssociatedPropertyName")]
    [ThrowsIdlException(typeof(GenericUserException))]
    [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string GetAssociatedPropertyName([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string propertyName);
    [FromIdlName("IsPropertyAssociated")]
    [ThrowsIdlException(typeof(GenericUserException))]
    bool IsPropertyAssociated([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string propertyName);
    [FromIdlName("FlushScores")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void FlushScores();
    /// <summary>
    /// Room and event default rules are loaded separately, each from its own file name. The Apply
    /// methods below take no file and work on all nodes, all rooms, all events or one given node.
    /// </summary>
    [FromIdlName("LoadRoomDefaultRules")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void LoadRoomDefaultRules([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string filename);
    [FromIdlName("LoadEventDefaultRules")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void LoadEventDefaultRules([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string filename);
    [FromIdlName("ApplyDefaultRulesToAllNodes")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void ApplyDefaultRulesToAllNodes();
    [FromIdlName("ApplyDefaultRulesToAllRooms")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void ApplyDefaultRulesToAllRooms();
    [FromIdlName("ApplyDefaultRulesToAllEvents")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void ApplyDefaultRulesToAllEvents();
    [FromIdlName("ApplyDefaultRulesToNode")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void ApplyDefaultRulesToNode(SpaceTimeNode node);
    [FromIdlName("GetOptimizationHint")]
    [ThrowsIdlException(typeof(GenericUserException))]
    [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string GetOptimizationHint();
    /// <summary>
    /// MergeOptimizationResults takes the assignment list together with a score, while
    /// MergeAssignments takes the list alone.
    /// </summary>
    [FromIdlName("MergeOptimizationResults")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void MergeOptimizationResults(DMArrayList assignments, double score);
    [FromIdlName("MergeAssignments")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void MergeAssignments(DMArrayList assignments);
    /// <summary>
    /// CreateNode builds a node from an XML string, and GetNodeXml below returns XML for a node id,
    /// so nodes can move between the two as text.
    /// </summary>
    [FromIdlName("CreateNode")]
    [ThrowsIdlException(typeof(GenericUserException))]
    SpaceTimeNode CreateNode([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string xml);
    /// <summary>
    /// Save takes only restoreOriginal, while SaveToFile, SaveInheritedStpToFile and SaveAsString
    /// also take fixAssigned and fixUnassigned. IDL booleans have no defaults, so remote callers
    /// must pass every flag explicitly.
    /// </summary>
    [FromIdlName("Save")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void Save([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string filename, bool restoreOriginal);
    [FromIdlName("SaveToFile")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void SaveToFile([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string filename, bool fixAssigned, bool fixUnassigned, bool restoreOriginal);
    [FromIdlName("SaveInheritedStpToFile")]
    [ThrowsIdlException(typeof(GenericUserException))]
    void SaveInheritedStpToFile([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string filename, bool fixAssigned, bool fixUnassigned, bool restoreOriginal);
    /// <summary>
    /// This returns its output as a boxed wide string rather than taking a file name, so the caller
    /// receives the whole text in one reply.
    /// </summary>
    [FromIdlName("SaveAsString")]
    [ThrowsIdlException(typeof(GenericUserException))]
    [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string SaveAsString(bool fixAssigned, bool fixUnassigned, bool restoreOriginal);
    [FromIdlName("GetNodeXml")]
    [ThrowsIdlException(typeof(GenericUserException))]
    [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string GetNodeXml([BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] string nodeId, bool restoreOriginal);
    /// <summary>
    /// IsOptRecommended and WorkingPath are IDL attributes. IIOP.NET maps each accessor to the
    /// _get_ and _set_ operation names given here, and these must match the IDL for remote calls to
    /// resolve. Unlike the methods, the attributes declare no GenericUserException.
    /// </summary>
    [FromIdlName("IsOptRecommended")]
    bool IsOptRecommended
    { [FromIdlName("_get_IsOptRecommended")]
      get;
      [FromIdlName("_set_IsOptRecommended")]
      set;
    }
    /// <summary>
    /// The getter result and the setter argument are both boxed, so a null working path can be
    /// stored or returned.
    /// </summary>
    [FromIdlName("WorkingPath")]
    [BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    string WorkingPath
    { [FromIdlName("_get_WorkingPath")]
      [return: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      get;
      [FromIdlName("_set_WorkingPath")]
      [param: BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
      set;
    }
}
}
