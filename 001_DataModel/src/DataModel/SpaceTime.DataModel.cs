/*
 * Declares the client-side .NET view of three remote CORBA interfaces for IIOP.NET: a
 * configuration source named Parameters, a value holder named PropertyValue, and a room requesting
 * service named RoomRequestor. Every member carries FromIdlNameAttribute, which ties it to the
 * exact operation name used on the wire. These names include the _get_ and _set_ accessor
 * operations that GIOP uses for IDL attributes. Strings and arrays travel as CORBA boxed values,
 * so null can cross the wire. The declarations themselves impose no order of calls and keep no
 * shared state; every property read or method call goes to whatever remote object the reference
 * points at.
 */
using System.Runtime.CompilerServices;
using Ch.Elca.Iiop.Idl;
namespace SpaceTime.DataModel {
    /// <summary>
    /// The repository ID must match the IDL ID the server registers, or the ORB cannot match this
    /// interface to the remote object. ConcreteInterface means callers hold an object reference and
    /// each access is a remote invocation, not a local copy of the data.
    /// </summary>
    [RepositoryIDAttribute("IDL:SpaceTime/DataModel/Parameters:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    public interface Parameters:IIdlEntity
    {

        #region Constants

        #endregion


        #region Public Operations

        
        /// <summary>
        /// The name goes out and the result comes back as WStringValue boxes, so either side may
        /// send null rather than an empty string. Any user exception raised remotely reaches the
        /// caller as GenericUserException, so callers should catch that type around this call.
        /// </summary>
        [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        [FromIdlNameAttribute("GetParameter")]
        string GetParameter([BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] string name);
        
        /// <summary>
        /// Takes no arguments; the string is built entirely on the remote side from its own state.
        /// The result is boxed and may be null.
        /// </summary>
        [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        [FromIdlNameAttribute("ComposeTrainingString")]
        string ComposeTrainingString();
        
        /// <summary>
        /// Declared the same way as ComposeTrainingString, so the same null and
        /// GenericUserException handling applies.
        /// </summary>
        [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        [FromIdlNameAttribute("ComposeTestingString")]
        string ComposeTestingString();
        
        /// <summary>
        /// Declared the same way as the other Compose operations; only the remote operation name
        /// differs.
        /// </summary>
        [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        [FromIdlNameAttribute("ComposeInactiveString")]
        string ComposeInactiveString();
        #endregion

        #region Properties
        
        /// <summary>
        /// Each read-only property here maps to a single _get_ operation. Reading many of them
        /// means one network round trip per read, so values used repeatedly are best read once into
        /// locals. Renaming a .NET property is harmless as long as its FromIdlNameAttribute strings
        /// stay unchanged.
        /// </summary>
        [FromIdlNameAttribute("movingPenaltyValue")]
        double movingPenaltyValue{ [FromIdlNameAttribute("_get_movingPenaltyValue")] get;}
        
        /// <summary>
        /// Because no _set_ operation is mapped, debug mode cannot be changed through this
        /// interface; only the remote side controls it.
        /// </summary>
        [FromIdlNameAttribute("debugModeOn")]
        bool debugModeOn{ [FromIdlNameAttribute("_get_debugModeOn")] get;}
        
        [FromIdlNameAttribute("standAloneModeOn")]
        bool standAloneModeOn{ [FromIdlNameAttribute("_get_standAloneModeOn")] get;}
        
        /// <summary>
        /// Of all the Parameters properties, only this one has a setter. Assigning it invokes
        /// _set_trainingMode remotely, and the new value is seen by every client sharing the same
        /// remote object.
        /// </summary>
        [FromIdlNameAttribute("trainingMode")]
        bool trainingMode{ [FromIdlNameAttribute("_get_trainingMode")] get; [FromIdlNameAttribute("_set_trainingMode")] set;}
        
        [FromIdlNameAttribute("conditionalAllocate")]
        bool conditionalAllocate{ [FromIdlNameAttribute("_get_conditionalAllocate")] get;}
        
        [FromIdlNameAttribute("heuristicElicit")]
        bool heuristicElicit{ [FromIdlNameAttribute("_get_heuristicElicit")] get;}
        
        [FromIdlNameAttribute("searchElicit")]
        bool searchElicit{ [FromIdlNameAttribute("_get_searchElicit")] get;}
        
        [FromIdlNameAttribute("minSearchUtil")]
        double minSearchUtil{ [FromIdlNameAttribute("_get_minSearchUtil")] get;}
        
        [FromIdlNameAttribute("highSearchUtil")]
        double highSearchUtil{ [FromIdlNameAttribute("_get_highSearchUtil")] get;}
        
        /// <summary>
        /// The fast and batch groups have parallel members: an evaluation count, two times and a
        /// ratio each. A change to one group's IDL usually means the matching member in the other
        /// group needs checking too.
        /// </summary>
        [FromIdlNameAttribute("fastQuestEvalNum")]
        int fastQuestEvalNum{ [FromIdlNameAttribute("_get_fastQuestEvalNum")] get;}
        
        [FromIdlNameAttribute("fastImpTime")]
        double fastImpTime{ [FromIdlNameAttribute("_get_fastImpTime")] get;}
        
        [FromIdlNameAttribute("fastQuestEvalTime")]
        double fastQuestEvalTime{ [FromIdlNameAttribute("_get_fastQuestEvalTime")] get;}
        
        [FromIdlNameAttribute("fastUtilRatio")]
        double fastUtilRatio{ [FromIdlNameAttribute("_get_fastUtilRatio")] get;}
        
        [FromIdlNameAttribute("batchQuestEvalNum")]
        int batchQuestEvalNum{ [FromIdlNameAttribute("_get_batchQuestEvalNum")] get;}
        
        [FromIdlNameAttribute("batchImpTime")]
        double batchImpTime{ [FromIdlNameAttribute("_get_batchImpTime")] get;}
        
        [FromIdlNameAttribute("batchQuestEvalTime")]
        double batchQuestEvalTime{ [FromIdlNameAttribute("_get_batchQuestEvalTime")] get;}
        
        [FromIdlNameAttribute("batchUtilRatio")]
        double batchUtilRatio{ [FromIdlNameAttribute("_get_batchUtilRatio")] get;}
        
        [FromIdlNameAttribute("auxElicit")]
        bool auxElicit{ [FromIdlNameAttribute("_get_auxElicit")] get;}
        
        [FromIdlNameAttribute("minHeuristicUtil")]
        double minHeuristicUtil{ [FromIdlNameAttribute("_get_minHeuristicUtil")] get;}
        
        /// <summary>
        /// The int properties map to IDL long, so values are 32-bit on both ends.
        /// </summary>
        [FromIdlNameAttribute("noQuestions")]
        int noQuestions{ [FromIdlNameAttribute("_get_noQuestions")] get;}
        
        [FromIdlNameAttribute("askHiddenQuestions")]
        bool askHiddenQuestions{ [FromIdlNameAttribute("_get_askHiddenQuestions")] get;}
        
        [FromIdlNameAttribute("accEventScore")]
        double accEventScore{ [FromIdlNameAttribute("_get_accEventScore")] get;}
        
        [FromIdlNameAttribute("noAlternativeSchedules")]
        int noAlternativeSchedules{ [FromIdlNameAttribute("_get_noAlternativeSchedules")] get;}
        
        [FromIdlNameAttribute("optTime")]
        double optTime{ [FromIdlNameAttribute("_get_optTime")] get;}
        
        [FromIdlNameAttribute("optSteps")]
        int optSteps{ [FromIdlNameAttribute("_get_optSteps")] get;}
        
        [FromIdlNameAttribute("maximumScoreLoss")]
        double maximumScoreLoss{ [FromIdlNameAttribute("_get_maximumScoreLoss")] get;}
        
        [FromIdlNameAttribute("maximalEventLoss")]
        double maximalEventLoss{ [FromIdlNameAttribute("_get_maximalEventLoss")] get;}
        
        [FromIdlNameAttribute("minimalEventImprovement")]
        double minimalEventImprovement{ [FromIdlNameAttribute("_get_minimalEventImprovement")] get;}
        
        [FromIdlNameAttribute("startTimeGran")]
        int startTimeGran{ [FromIdlNameAttribute("_get_startTimeGran")] get;}
        
        [FromIdlNameAttribute("durationGran")]
        int durationGran{ [FromIdlNameAttribute("_get_durationGran")] get;}
        
        [FromIdlNameAttribute("curScheduleWeight")]
        int curScheduleWeight{ [FromIdlNameAttribute("_get_curScheduleWeight")] get;}
        
        [FromIdlNameAttribute("partialOptTime")]
        double partialOptTime{ [FromIdlNameAttribute("_get_partialOptTime")] get;}
        
        /// <summary>
        /// This is the only property that returns a structured DataModel type instead of a
        /// primitive or string. Inside SpaceTime.DataModel, the qualifier DataModel resolves
        /// through the enclosing SpaceTime namespace to this same namespace.
        /// </summary>
        [FromIdlNameAttribute("roomPropSignificances")]
        DataModel.DMHashTable roomPropSignificances{ [FromIdlNameAttribute("_get_roomPropSignificances")] get;}
        
        /// <summary>
        /// A boxed wide string, so a null result is possible and is distinct from an empty string.
        /// Callers must check for it before use.
        /// </summary>
        [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        [FromIdlNameAttribute("defaultRules")]
        string defaultRules{ [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlNameAttribute("_get_defaultRules")] get;}
        
        [FromIdlNameAttribute("inheritedPriorityVal")]
        int inheritedPriorityVal{ [FromIdlNameAttribute("_get_inheritedPriorityVal")] get;}
        
        [FromIdlNameAttribute("frictTime")]
        int frictTime{ [FromIdlNameAttribute("_get_frictTime")] get;}
        
        [FromIdlNameAttribute("maximalPrefLoss")]
        double maximalPrefLoss{ [FromIdlNameAttribute("_get_maximalPrefLoss")] get;}
        
        [FromIdlNameAttribute("maximalStartLoss")]
        double maximalStartLoss{ [FromIdlNameAttribute("_get_maximalStartLoss")] get;}
        
        [FromIdlNameAttribute("minUnlockGains")]
        double minUnlockGains{ [FromIdlNameAttribute("_get_minUnlockGains")] get;}
        
        [FromIdlNameAttribute("minimumEventGain")]
        double minimumEventGain{ [FromIdlNameAttribute("_get_minimumEventGain")] get;}
        
        [FromIdlNameAttribute("minScore")]
        int minScore{ [FromIdlNameAttribute("_get_minScore")] get;}
        
        [FromIdlNameAttribute("defaultLearner")]
        bool defaultLearner{ [FromIdlNameAttribute("_get_defaultLearner")] get;}
        
        [FromIdlNameAttribute("fracAbsentValues")]
        double fracAbsentValues{ [FromIdlNameAttribute("_get_fracAbsentValues")] get;}
        
        [FromIdlNameAttribute("vendorOptimizer")]
        bool vendorOptimizer{ [FromIdlNameAttribute("_get_vendorOptimizer")] get;}
        
        [FromIdlNameAttribute("resourceFuncGranularity")]
        int resourceFuncGranularity{ [FromIdlNameAttribute("_get_resourceFuncGranularity")] get;}
        
        [FromIdlNameAttribute("defaultRuleGranularity")]
        int defaultRuleGranularity{ [FromIdlNameAttribute("_get_defaultRuleGranularity")] get;}
        
        [FromIdlNameAttribute("trainServices")]
        bool trainServices{ [FromIdlNameAttribute("_get_trainServices")] get;}
        
        [FromIdlNameAttribute("testServices")]
        bool testServices{ [FromIdlNameAttribute("_get_testServices")] get;}
        
        [FromIdlNameAttribute("learnedPudGranularity")]
        int learnedPudGranularity{ [FromIdlNameAttribute("_get_learnedPudGranularity")] get;}
        
        [FromIdlNameAttribute("roomCostPriority")]
        int roomCostPriority{ [FromIdlNameAttribute("_get_roomCostPriority")] get;}
        
        [FromIdlNameAttribute("roomCostElicitor")]
        bool roomCostElicitor{ [FromIdlNameAttribute("_get_roomCostElicitor")] get;}
        
        [FromIdlNameAttribute("maxPriority")]
        int maxPriority{ [FromIdlNameAttribute("_get_maxPriority")] get;}
        
        /// <summary>
        /// This is also a boxed string read remotely. Any local file use of the value depends on
        /// how the calling machine interprets it.
        /// </summary>
        [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        [FromIdlNameAttribute("baChangesPath")]
        string baChangesPath{ [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlNameAttribute("_get_baChangesPath")] get;}
        
        [FromIdlNameAttribute("weightScaling")]
        bool weightScaling{ [FromIdlNameAttribute("_get_weightScaling")] get;}
        
        [FromIdlNameAttribute("vendorElicitor")]
        bool vendorElicitor{ [FromIdlNameAttribute("_get_vendorElicitor")] get;}
        
        [FromIdlNameAttribute("maxSentenceList")]
        int maxSentenceList{ [FromIdlNameAttribute("_get_maxSentenceList")] get;}
        
        /// <summary>
        /// Attribute order here differs from defaultRules, but attribute order on a member has no
        /// effect. The mapping is identical.
        /// </summary>
        [FromIdlNameAttribute("talnoTix")]
        [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string talnoTix{ [FromIdlNameAttribute("_get_talnoTix")] [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] get;}
        
        [FromIdlNameAttribute("autoOrdering")]
        [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string autoOrdering{ [FromIdlNameAttribute("_get_autoOrdering")] [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] get;}
        
        [FromIdlNameAttribute("minExpectedGain")]
        double minExpectedGain{ [FromIdlNameAttribute("_get_minExpectedGain")] get;}
        
        [FromIdlNameAttribute("numRoomRequests")]
        int numRoomRequests{ [FromIdlNameAttribute("_get_numRoomRequests")] get;}
        
        /// <summary>
        /// Boxed like the other string properties, so it can come back null.
        /// </summary>
        [FromIdlNameAttribute("vendorUrl")]
        [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        string vendorUrl{ [FromIdlNameAttribute("_get_vendorUrl")] [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] get;}
        
        [FromIdlNameAttribute("serviceScore")]
        double serviceScore{ [FromIdlNameAttribute("_get_serviceScore")] get;}
        
        [FromIdlNameAttribute("backupFreq")]
        int backupFreq{ [FromIdlNameAttribute("_get_backupFreq")] get;}
        
        [FromIdlNameAttribute("backupDelay")]
        int backupDelay{ [FromIdlNameAttribute("_get_backupDelay")] get;}
        
        [FromIdlNameAttribute("weightInheritedValues")]
        double weightInheritedValues{ [FromIdlNameAttribute("_get_weightInheritedValues")] get;}
        
        [FromIdlNameAttribute("learnedHistoGranularity")]
        int learnedHistoGranularity{ [FromIdlNameAttribute("_get_learnedHistoGranularity")] get;}
        
        [FromIdlNameAttribute("fracPresentValues")]
        double fracPresentValues{ [FromIdlNameAttribute("_get_fracPresentValues")] get;}
        
        /// <summary>
        /// This is the last attribute in the Parameters IDL mapping. Adding an attribute means
        /// adding both the property-level and _get_ accessor FromIdlNameAttribute entries.
        /// </summary>
        [FromIdlNameAttribute("maxList")]
        int maxList{ [FromIdlNameAttribute("_get_maxList")] get;}

        #endregion
    }

}
namespace SpaceTime.DataModel {
    /// <summary>
    /// Wraps one value whose kind is reported by StoredDataType. Unlike Parameters, most of its
    /// properties are settable, so each assignment is a remote _set_ call on the holder object.
    /// </summary>
    [RepositoryIDAttribute("IDL:SpaceTime/DataModel/PropertyValue:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    public interface PropertyValue:IIdlEntity
    {

        #region Constants

        #endregion


        #region Public Operations

        #endregion

        #region Properties        
        /// <summary>
        /// The four distribution-related properties each map to their own _get_ and _set_ pair.
        /// Assigning one sends the whole value object to the remote holder.
        /// </summary>
        [FromIdlNameAttribute("CertainPlf")]
        DataModel.CertainPlf CertainPlf{ [FromIdlNameAttribute("_get_CertainPlf")] get; [FromIdlNameAttribute("_set_CertainPlf")] set;}
        
        [FromIdlNameAttribute("YUncertainPlf")]
        DataModel.YUncertainPlf YUncertainPlf{ [FromIdlNameAttribute("_get_YUncertainPlf")] get; [FromIdlNameAttribute("_set_YUncertainPlf")] set;}
        
        [FromIdlNameAttribute("UncertainPlf")]
        DataModel.UncertainPlf UncertainPlf{ [FromIdlNameAttribute("_get_UncertainPlf")] get; [FromIdlNameAttribute("_set_UncertainPlf")] set;}
        
        [FromIdlNameAttribute("UncertaintyData")]
        DataModel.UncertaintyDistributionData UncertaintyData{ [FromIdlNameAttribute("_get_UncertaintyData")] get; [FromIdlNameAttribute("_set_UncertaintyData")] set;}
        
        /// <summary>
        /// These two properties are read-only through this interface. What sets them, and which
        /// integer codes StoredDataType uses, is decided by the remote implementation, not here.
        /// </summary>
        [FromIdlNameAttribute("StoredDataType")]
        int StoredDataType{ [FromIdlNameAttribute("_get_StoredDataType")] get;}
        
        [FromIdlNameAttribute("ContainsValue")]
        bool ContainsValue{ [FromIdlNameAttribute("_get_ContainsValue")] get;}
        
        /// <summary>
        /// IntValue and MoneyValue are both IDL long. They are separate remote attributes even
        /// though they share a .NET type.
        /// </summary>
        [FromIdlNameAttribute("IntValue")]
        int IntValue{ [FromIdlNameAttribute("_get_IntValue")] get; [FromIdlNameAttribute("_set_IntValue")] set;}
        
        [FromIdlNameAttribute("MoneyValue")]
        int MoneyValue{ [FromIdlNameAttribute("_get_MoneyValue")] get; [FromIdlNameAttribute("_set_MoneyValue")] set;}
        
        /// <summary>
        /// The param: target puts BoxedValueAttribute on the setter's value parameter, so null can
        /// be assigned and is sent as a null box. The return: target does the same for reads.
        /// </summary>
        [BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
        [FromIdlNameAttribute("StringValue")]
        string StringValue{ [return: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlNameAttribute("_get_StringValue")] get; [param: BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")] [FromIdlNameAttribute("_set_StringValue")] set;}

        #endregion
    }

}
namespace SpaceTime.DataModel {
    /// <summary>
    /// A remote service that takes per-event requests, reports the resulting room requests, and
    /// accepts reservations. Each operation can fail with GenericUserException.
    /// </summary>
    [RepositoryIDAttribute("IDL:SpaceTime/DataModel/RoomRequestor:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    public interface RoomRequestor:IIdlEntity
    {

        #region Constants

        #endregion


        #region Public Operations

        
        /// <summary>
        /// Both arrays are sent as boxed IDL sequences, so either may be null. This declaration
        /// does not require the two arrays to have equal lengths; any such check happens remotely.
        /// The bool result is the remote side's answer; failures beyond that come back as
        /// GenericUserException.
        /// </summary>
        [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [FromIdlNameAttribute("RequestRooms")]
        bool RequestRooms([BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_wstring:1.0")] string[] eventIds, [BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_double:1.0")] double[] expectedGains);
        
        /// <summary>
        /// Returns a boxed sequence of RoomRequest, so callers should handle a null array as well
        /// as an empty one.
        /// </summary>
        [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [return: BoxedValueAttribute("IDL:org/omg/BoxedArray/_System/seq1_roomRequest:1.0")]
        [FromIdlNameAttribute("GetRoomRequests")]        
        DataModel.RoomRequest[] GetRoomRequests();
        
        /// <summary>
        /// The reservation is passed directly, not boxed. Because the method returns void, success
        /// is signalled only by the call completing without GenericUserException.
        /// </summary>
        [ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
        [FromIdlNameAttribute("SubmitRoomReservation")]
        void SubmitRoomReservation(DataModel.RoomReservation reservation);
 
        #endregion


    }

}
