/*
 * Declares the remote CORBA interface that exposes a server's run settings: three operations that
 * return composed strings, and a long list of IDL attributes that are read-only except for
 * trainingMode. A caller holds an object reference to this interface. Each property read goes to
 * the server as its own _get_ operation, so a value reflects the server at the moment of that
 * read, not a local snapshot. Only trainingMode also maps a _set_ operation, which makes it the
 * one setting a client can change.
 */
namespace SpaceTime.DataModel {
  /// <summary>
  /// The repository id is the type name the ORB matches against the remote object, so it must stay
  /// identical to the server's IDL declaration. ConcreteInterface marks an ordinary object
  /// reference whose members are invoked remotely.
  /// </summary>
  [Ch.Elca.Iiop.Idl.RepositoryID("IDL:SpaceTime/DataModel/Parameters:1.0")]
  [Ch.Elca.Iiop.Idl.InterfaceType(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
  public interface Parameters : Ch.Elca.Iiop.Idl.IIdlEntity {
    /// <summary>
    /// FromIdlName keeps the operation name on the wire fixed even if the C# member is renamed. The
    /// return is a boxed WStringValue, so unlike a plain wstring the server may send null, and
    /// callers should be ready for it.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("ComposeTrainingString")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlException(typeof(global::Ch.Elca.Iiop.GenericUserException))]
    [return : Ch.Elca.Iiop.Idl.BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String ComposeTrainingString();
    /// <summary>
    /// Same contract as ComposeTrainingString: a boxed string result that may be null, and
    /// GenericUserException when the server raises a user exception.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("ComposeTestingString")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlException(typeof(global::Ch.Elca.Iiop.GenericUserException))]
    [return : Ch.Elca.Iiop.Idl.BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String ComposeTestingString();
    /// <summary>
    /// Third of the string-composing operations. These three are the only members that declare
    /// ThrowsIdlException, so only they raise GenericUserException.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("ComposeInactiveString")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlException(typeof(global::Ch.Elca.Iiop.GenericUserException))]
    [return : Ch.Elca.Iiop.Idl.BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String ComposeInactiveString();
    /// <summary>
    /// From here on, each C# getter maps to an IDL _get_ operation. None of these declares a user
    /// exception, so a server-side failure during a read cannot arrive as GenericUserException.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("movingPenaltyValue")]
    System.Double movingPenaltyValue { [Ch.Elca.Iiop.Idl.FromIdlName("_get_movingPenaltyValue")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("debugModeOn")]
    System.Boolean debugModeOn { [Ch.Elca.Iiop.Idl.FromIdlName("_get_debugModeOn")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("standAloneModeOn")]
    System.Boolean standAloneModeOn { [Ch.Elca.Iiop.Idl.FromIdlName("_get_standAloneModeOn")] get; }
    /// <summary>
    /// This is the only writable attribute. Assigning it invokes the remote _set_trainingMode
    /// operation, so the assignment is a network call that can fail like any read.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("trainingMode")]
    System.Boolean trainingMode { [Ch.Elca.Iiop.Idl.FromIdlName("_get_trainingMode")] get; [Ch.Elca.Iiop.Idl.FromIdlName("_set_trainingMode")] set; }
    [Ch.Elca.Iiop.Idl.FromIdlName("conditionalAllocate")]
    System.Boolean conditionalAllocate { [Ch.Elca.Iiop.Idl.FromIdlName("_get_conditionalAllocate")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("heuristicElicit")]
    System.Boolean heuristicElicit { [Ch.Elca.Iiop.Idl.FromIdlName("_get_heuristicElicit")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("searchElicit")]
    System.Boolean searchElicit { [Ch.Elca.Iiop.Idl.FromIdlName("_get_searchElicit")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("minSearchUtil")]
    System.Double minSearchUtil { [Ch.Elca.Iiop.Idl.FromIdlName("_get_minSearchUtil")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("highSearchUtil")]
    System.Double highSearchUtil { [Ch.Elca.Iiop.Idl.FromIdlName("_get_highSearchUtil")] get; }
    /// <summary>
    /// fastQuestEvalNum, fastImpTime, fastQuestEvalTime and fastUtilRatio form a group of one Int32
    /// count followed by three Double values. The batch group below repeats this shape member for
    /// member.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("fastQuestEvalNum")]
    System.Int32 fastQuestEvalNum { [Ch.Elca.Iiop.Idl.FromIdlName("_get_fastQuestEvalNum")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("fastImpTime")]
    System.Double fastImpTime { [Ch.Elca.Iiop.Idl.FromIdlName("_get_fastImpTime")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("fastQuestEvalTime")]
    System.Double fastQuestEvalTime { [Ch.Elca.Iiop.Idl.FromIdlName("_get_fastQuestEvalTime")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("fastUtilRatio")]
    System.Double fastUtilRatio { [Ch.Elca.Iiop.Idl.FromIdlName("_get_fastUtilRatio")] get; }
    /// <summary>
    /// Types here are part of the wire contract. For example, changing this Int32 to Double would
    /// make the proxy misread the reply to _get_batchQuestEvalNum.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("batchQuestEvalNum")]
    System.Int32 batchQuestEvalNum { [Ch.Elca.Iiop.Idl.FromIdlName("_get_batchQuestEvalNum")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("batchImpTime")]
    System.Double batchImpTime { [Ch.Elca.Iiop.Idl.FromIdlName("_get_batchImpTime")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("batchQuestEvalTime")]
    System.Double batchQuestEvalTime { [Ch.Elca.Iiop.Idl.FromIdlName("_get_batchQuestEvalTime")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("batchUtilRatio")]
    System.Double batchUtilRatio { [Ch.Elca.Iiop.Idl.FromIdlName("_get_batchUtilRatio")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("auxElicit")]
    System.Boolean auxElicit { [Ch.Elca.Iiop.Idl.FromIdlName("_get_auxElicit")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("minHeuristicUtil")]
    System.Double minHeuristicUtil { [Ch.Elca.Iiop.Idl.FromIdlName("_get_minHeuristicUtil")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("noQuestions")]
    System.Int32 noQuestions { [Ch.Elca.Iiop.Idl.FromIdlName("_get_noQuestions")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("askHiddenQuestions")]
    System.Boolean askHiddenQuestions { [Ch.Elca.Iiop.Idl.FromIdlName("_get_askHiddenQuestions")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("accEventScore")]
    System.Double accEventScore { [Ch.Elca.Iiop.Idl.FromIdlName("_get_accEventScore")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("noAlternativeSchedules")]
    System.Int32 noAlternativeSchedules { [Ch.Elca.Iiop.Idl.FromIdlName("_get_noAlternativeSchedules")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("optTime")]
    System.Double optTime { [Ch.Elca.Iiop.Idl.FromIdlName("_get_optTime")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("optSteps")]
    System.Int32 optSteps { [Ch.Elca.Iiop.Idl.FromIdlName("_get_optSteps")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("maximumScoreLoss")]
    System.Double maximumScoreLoss { [Ch.Elca.Iiop.Idl.FromIdlName("_get_maximumScoreLoss")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("maximalEventLoss")]
    System.Double maximalEventLoss { [Ch.Elca.Iiop.Idl.FromIdlName("_get_maximalEventLoss")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("minimalEventImprovement")]
    System.Double minimalEventImprovement { [Ch.Elca.Iiop.Idl.FromIdlName("_get_minimalEventImprovement")] get; }
    /// <summary>
    /// The granularity settings here and further down (resourceFuncGranularity,
    /// defaultRuleGranularity, learnedPudGranularity) are all Int32. The loss and gain thresholds
    /// around them are all Double.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("startTimeGran")]
    System.Int32 startTimeGran { [Ch.Elca.Iiop.Idl.FromIdlName("_get_startTimeGran")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("durationGran")]
    System.Int32 durationGran { [Ch.Elca.Iiop.Idl.FromIdlName("_get_durationGran")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("curScheduleWeight")]
    System.Int32 curScheduleWeight { [Ch.Elca.Iiop.Idl.FromIdlName("_get_curScheduleWeight")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("partialOptTime")]
    System.Double partialOptTime { [Ch.Elca.Iiop.Idl.FromIdlName("_get_partialOptTime")] get; }
    /// <summary>
    /// This attribute returns a DMHashTable rather than a primitive or a string, and unlike the
    /// string attributes it carries no BoxedValue mark.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("roomPropSignificances")]
    global::SpaceTime.DataModel.DMHashTable roomPropSignificances { [Ch.Elca.Iiop.Idl.FromIdlName("_get_roomPropSignificances")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("defaultRules")]
    System.Boolean defaultRules { [Ch.Elca.Iiop.Idl.FromIdlName("_get_defaultRules")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("inheritedPriorityVal")]
    System.Int32 inheritedPriorityVal { [Ch.Elca.Iiop.Idl.FromIdlName("_get_inheritedPriorityVal")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("frictTime")]
    System.Int32 frictTime { [Ch.Elca.Iiop.Idl.FromIdlName("_get_frictTime")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("maximalPrefLoss")]
    System.Double maximalPrefLoss { [Ch.Elca.Iiop.Idl.FromIdlName("_get_maximalPrefLoss")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("maximalStartLoss")]
    System.Double maximalStartLoss { [Ch.Elca.Iiop.Idl.FromIdlName("_get_maximalStartLoss")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("minUnlockGains")]
    System.Double minUnlockGains { [Ch.Elca.Iiop.Idl.FromIdlName("_get_minUnlockGains")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("minimumEventGain")]
    System.Double minimumEventGain { [Ch.Elca.Iiop.Idl.FromIdlName("_get_minimumEventGain")] get; }
    /// <summary>
    /// minScore is an Int32, while accEventScore and serviceScore are Double, so client code that
    /// compares them mixes integer and floating-point values.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("minScore")]
    System.Int32 minScore { [Ch.Elca.Iiop.Idl.FromIdlName("_get_minScore")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("defaultLearner")]
    System.Boolean defaultLearner { [Ch.Elca.Iiop.Idl.FromIdlName("_get_defaultLearner")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("fracAbsentValues")]
    System.Double fracAbsentValues { [Ch.Elca.Iiop.Idl.FromIdlName("_get_fracAbsentValues")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("vendorOptimizer")]
    System.Boolean vendorOptimizer { [Ch.Elca.Iiop.Idl.FromIdlName("_get_vendorOptimizer")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("resourceFuncGranularity")]
    System.Int32 resourceFuncGranularity { [Ch.Elca.Iiop.Idl.FromIdlName("_get_resourceFuncGranularity")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("defaultRuleGranularity")]
    System.Int32 defaultRuleGranularity { [Ch.Elca.Iiop.Idl.FromIdlName("_get_defaultRuleGranularity")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("trainServices")]
    System.Boolean trainServices { [Ch.Elca.Iiop.Idl.FromIdlName("_get_trainServices")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("testServices")]
    System.Boolean testServices { [Ch.Elca.Iiop.Idl.FromIdlName("_get_testServices")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("learnedPudGranularity")]
    System.Int32 learnedPudGranularity { [Ch.Elca.Iiop.Idl.FromIdlName("_get_learnedPudGranularity")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("roomCostPriority")]
    System.Int32 roomCostPriority { [Ch.Elca.Iiop.Idl.FromIdlName("_get_roomCostPriority")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("roomCostElicitor")]
    System.Boolean roomCostElicitor { [Ch.Elca.Iiop.Idl.FromIdlName("_get_roomCostElicitor")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("maxPriority")]
    System.Int32 maxPriority { [Ch.Elca.Iiop.Idl.FromIdlName("_get_maxPriority")] get; }
    /// <summary>
    /// The WStringValue mark appears on both the property and its getter's return, so the path
    /// travels as a boxed string that may be null rather than as a plain wstring.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("baChangesPath")]
    [Ch.Elca.Iiop.Idl.BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String baChangesPath { [Ch.Elca.Iiop.Idl.FromIdlName("_get_baChangesPath")] [return: Ch.Elca.Iiop.Idl.BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("weightScaling")]
    System.Boolean weightScaling { [Ch.Elca.Iiop.Idl.FromIdlName("_get_weightScaling")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("vendorElicitor")]
    System.Boolean vendorElicitor { [Ch.Elca.Iiop.Idl.FromIdlName("_get_vendorElicitor")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("maxSentenceList")]
    System.Int32 maxSentenceList { [Ch.Elca.Iiop.Idl.FromIdlName("_get_maxSentenceList")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("talnoTix")]
    System.Boolean talnoTix { [Ch.Elca.Iiop.Idl.FromIdlName("_get_talnoTix")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("minExpectedGain")]
    System.Double minExpectedGain { [Ch.Elca.Iiop.Idl.FromIdlName("_get_minExpectedGain")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("numRoomRequests")]
    System.Int32 numRoomRequests { [Ch.Elca.Iiop.Idl.FromIdlName("_get_numRoomRequests")] get; }
    /// <summary>
    /// vendorUrl uses the same boxed-string encoding as baChangesPath, so callers that use it
    /// should check for null first.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("vendorUrl")]
    [Ch.Elca.Iiop.Idl.BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String vendorUrl { [Ch.Elca.Iiop.Idl.FromIdlName("_get_vendorUrl")] [return: Ch.Elca.Iiop.Idl.BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] get; }
    [Ch.Elca.Iiop.Idl.FromIdlName("serviceScore")]
    System.Double serviceScore { [Ch.Elca.Iiop.Idl.FromIdlName("_get_serviceScore")] get; }
    /// <summary>
    /// This is the last attribute and the third boxed string. It arrives as one string value, not a
    /// collection, whatever the plural name suggests.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlName("clusteringProperties")]
    [Ch.Elca.Iiop.Idl.BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")]
    System.String clusteringProperties { [Ch.Elca.Iiop.Idl.FromIdlName("_get_clusteringProperties")] [return: Ch.Elca.Iiop.Idl.BoxedValue("IDL:omg.org/CORBA/WStringValue:1.0")] get; }
  }
}
