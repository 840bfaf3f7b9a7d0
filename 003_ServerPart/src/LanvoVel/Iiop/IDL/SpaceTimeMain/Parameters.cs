/*
 * Declares the remote contract for a bundle of tuning values. Three operations return composed
 * wide strings; all other members are read-only IDL attributes, shown as getter-only properties.
 * Each getter is a separate remote call to its _get_ operation, so reading many values costs one
 * round trip per value. No _set_ operation is declared, so clients can read these values but
 * cannot change them through this interface. Only the three compose operations declare
 * GenericUserException; the attribute getters declare no user exception.
 */
namespace SpaceTimeMain {
  
  
  /// <summary>Mapping for IDL type <code>
  /// IDL:SpaceTimeMain/Parameters:1.0</code>. </summary>
  [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:SpaceTimeMain/Parameters:1.0")]
  [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
  public interface Parameters : Ch.Elca.Iiop.Idl.IIdlEntity {
    
    /// <summary>
    /// The result is a boxed wide string, so null is possible; the testing and inactive variants
    /// below share this shape.
    /// </summary>
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("composeTrainingString")]
    [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string composeTrainingString();
    
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("composeTestingString")]
    [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string composeTestingString();
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("composeInactiveString")]
    [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(Ch.Elca.Iiop.GenericUserException))]
    [return: Ch.Elca.Iiop.Idl.BoxedValueAttribute("IDL:omg.org/CORBA/WStringValue:1.0")]
    string composeInactiveString();
    
    /// <summary>
    /// The property-level FromIdlName keeps the IDL attribute name, while the getter's _get_ name
    /// is the operation actually invoked; changing either breaks calls to the serving side.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("movingPenaltyValue")]
    double movingPenaltyValue {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_movingPenaltyValue")]
      get;
    }
    
    /// <summary>
    /// Boolean attributes map IDL boolean straight to bool; like every attribute here they have
    /// only a getter.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("debugModeOn")]
    bool debugModeOn {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_debugModeOn")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("standAloneModeOn")]
    bool standAloneModeOn {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_standAloneModeOn")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("trainingMode")]
    bool trainingMode {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_trainingMode")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("conditionalAllocate")]
    bool conditionalAllocate {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_conditionalAllocate")]
      get;
    }
    
    /// <summary>
    /// heuristicElicit, searchElicit and auxElicit are separate booleans read by separate calls, so
    /// a client reading all three makes three round trips.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("heuristicElicit")]
    bool heuristicElicit {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_heuristicElicit")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("searchElicit")]
    bool searchElicit {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_searchElicit")]
      get;
    }
    
    /// <summary>
    /// minSearchUtil and highSearchUtil are both IDL doubles; this interface does not enforce any
    /// ordering between them.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("minSearchUtil")]
    double minSearchUtil {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_minSearchUtil")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("highSearchUtil")]
    double highSearchUtil {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_highSearchUtil")]
      get;
    }
    
    /// <summary>
    /// The fast group (count as int, then three doubles) is mirrored by the batch group below with
    /// the same four types.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("fastQuestEvalNum")]
    int fastQuestEvalNum {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_fastQuestEvalNum")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("fastImpTime")]
    double fastImpTime {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_fastImpTime")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("fastQuestEvalTime")]
    double fastQuestEvalTime {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_fastQuestEvalTime")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("fastUtilRatio")]
    double fastUtilRatio {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_fastUtilRatio")]
      get;
    }
    
    /// <summary>
    /// The batch counterpart of fastQuestEvalNum; keep the two groups' types aligned when editing
    /// either.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("batchQuestEvalNum")]
    int batchQuestEvalNum {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_batchQuestEvalNum")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("batchImpTime")]
    double batchImpTime {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_batchImpTime")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("batchQuestEvalTime")]
    double batchQuestEvalTime {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_batchQuestEvalTime")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("batchUtilRatio")]
    double batchUtilRatio {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_batchUtilRatio")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("auxElicit")]
    bool auxElicit {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_auxElicit")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("minHeuristicUtil")]
    double minHeuristicUtil {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_minHeuristicUtil")]
      get;
    }
    
    /// <summary>
    /// IDL long maps to Int32 for all count-like attributes here, such as noQuestions,
    /// noAlternativeSchedules and noRoomRequests.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("noQuestions")]
    int noQuestions {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_noQuestions")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("askHiddenQuestions")]
    bool askHiddenQuestions {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_askHiddenQuestions")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("accEventScore")]
    double accEventScore {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_accEventScore")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("noAlternativeSchedules")]
    int noAlternativeSchedules {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_noAlternativeSchedules")]
      get;
    }
    
    /// <summary>
    /// optTime is an int while partialOptTime further down is a double, so the two cannot be
    /// compared without a conversion.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("optTime")]
    int optTime {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_optTime")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("optSteps")]
    int optSteps {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_optSteps")]
      get;
    }
    
    /// <summary>
    /// maximumScoreLoss, maximalEventLoss, maximalPrefLoss and maximalStartLoss are all doubles
    /// read separately.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("maximumScoreLoss")]
    double maximumScoreLoss {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_maximumScoreLoss")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("maximalEventLoss")]
    double maximalEventLoss {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_maximalEventLoss")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("minimalEventImprovement")]
    double minimalEventImprovement {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_minimalEventImprovement")]
      get;
    }
    
    /// <summary>
    /// Both granularities are IDL longs, so they arrive as whole numbers.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("startTimeGran")]
    int startTimeGran {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_startTimeGran")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("durationGran")]
    int durationGran {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_durationGran")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("curScheduleWeight")]
    int curScheduleWeight {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_curScheduleWeight")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("partialOptTime")]
    double partialOptTime {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_partialOptTime")]
      get;
    }
    
    /// <summary>
    /// Unlike the other attributes, this one returns the object type STMHashtableImpl rather than a
    /// primitive, so its wire form depends on how that type is mapped and it may be null.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("roomPropSignificances")]
    SpaceTimeMain.STMHashtableImpl roomPropSignificances {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_roomPropSignificances")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("defaultRules")]
    bool defaultRules {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_defaultRules")]
      get;
    }
    
    /// <summary>
    /// inheritedPriorityVal, frictTime and curScheduleWeight are plain Int32 values that can never
    /// be null.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("inheritedPriorityVal")]
    int inheritedPriorityVal {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_inheritedPriorityVal")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("frictTime")]
    int frictTime {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_frictTime")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("noRoomRequests")]
    int noRoomRequests {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_noRoomRequests")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("maximalPrefLoss")]
    double maximalPrefLoss {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_maximalPrefLoss")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("maximalStartLoss")]
    double maximalStartLoss {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_maximalStartLoss")]
      get;
    }
    
    /// <summary>
    /// minUnlockGains and minimumEventGain are doubles, unlike minScore just below, which is an
    /// int.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("minUnlockGains")]
    double minUnlockGains {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_minUnlockGains")]
      get;
    }
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("minimumEventGain")]
    double minimumEventGain {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_minimumEventGain")]
      get;
    }
    
    /// <summary>
    /// The only score threshold declared as an integer; a fractional value cannot be expressed
    /// through this attribute.
    /// </summary>
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("minScore")]
    int minScore {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_minScore")]
      get;
    }
  }
}
