/*
 * Holds tunable settings for the program. Each field starts at a built-in default and can be
 * overwritten from the params records under workingPath's db folder. Values are then exposed
 * through getter-only properties, and only trainingMode can be changed afterwards. Load reads the
 * values one at a time through DBUtils, taking element 1 of each record as the value text. The one
 * exception is roomPropertySignificances, which buildHashtable turns into a name-to-integer table.
 * The Compose methods pack six training or testing flags into a space-separated string. Because
 * InitializeLifetimeService returns null, one remoted instance can stay in use for as long as its
 * host runs.
 */
using System;
using System.IO;
using System.Globalization;

namespace SpaceTime.DataModel
{
	/// <summary>
	/// Values are read from db directory if read==true
	/// </summary>
	[Serializable()]
	public class ParametersImpl : MarshalByRefObject, Parameters{
		/// <summary>
		/// Built-in defaults. Each stays in effect if params.txt is absent, or if Load fails before
		/// it reaches that field.
		/// </summary>
		private double movingPenalty                           = 0.0;
		private bool debugModeON                               = false;
		private bool standAloneModeON                          = false;
		private bool _weightScaling                            = false; 
		private bool conditionalAllocations                    = false;
		private double optimizationTime                        = 120.0;
		private int optimizationSteps                          = 5000;
		private double maxScoreLoss                            = 0.2;
		private double eventLoss                               = 0.01;
		private double minEventImprovement                     = 0.01;
		private int startGranularity                           = 2;
		private int durationGranularity                        = 2;
		private bool heuristicElicitor                         = true;
		private double minSearchUtility                        = 0.0;
		private double highSearchUtility                       = 0.01;
		private int fastQuestionEvalNum                        = 0;
		private double fastImproveTime                         = 0.0;
		private double fastQuestionEvalTime                    = 0.0;
		private double fastUtilityRatio                        = 0.0;
		private int batchQuestionEvalNum                       = 0;
		private double batchImproveTime                        = 0.0;
		private double batchQuestionEvalTime                   = 0.0;
		private double batchUtilityRatio                       = 0.0;
		private bool searchElicitor                            = true;
		private bool auxiliaryElicitor                         = false;
		private bool _auxiliaryLearner                         = false;
		private double acceptableEventScore                    = -3.0;
		private double minHeuristicUtility                     = 0.1;
		private int numQuestions                               = 10;
		private bool hiddenQuestions                           = false;
		/// <summary>
		/// trainMode is the only setting with a public setter, through trainingMode. The six train
		/// and six test flags below have no property and are read only by ComposeTrainingString and
		/// ComposeTestingString.
		/// </summary>
		private bool trainMode                                 = false;
		private bool trainRoomProp                             = false;
		private bool trainEventWeights                         = false;
		private bool trainPrefWeights                          = false;
		private bool trainUserWeights                          = false;
		private bool trainPrefFunctions                        = false;
		private bool trainEventProps                           = false;
		private bool testRoomProps                             = true;
		private bool testEventWeights                          = true;
		private bool testPrefWeights                           = true;
		private bool testUserWeights                           = true;
		private bool testPrefFunctions                         = true;
		private bool testEventProps                            = true;
		private int currentScheduleWeight                      = 10;
		private int numAlternativeSchedules                    = 5;
		private double partialOptimizeTime                     = 1.0;
		/// <summary>
		/// Defaults to an empty table. Load replaces it as a whole with the table buildHashtable
		/// returns, so no default entries are kept alongside the file's entries.
		/// </summary>
		private DMHashTable roomPropertySignificances          = new DMHashTableImpl();
		/// <summary>
		/// Kept as raw text with a default of "false" rather than parsed as bool. Whatever string
		/// the file holds is stored and returned unchanged.
		/// </summary>
		private string defRules                                = "false";
		private int inheritedPriority                          = 0;
		private int frictionTime                               = 20;
		private double maxPrefLoss                             = 0.2;
		private double maxStartLoss                            = 0.2;
		private double minUnlockGain                           = 0.3;
		private double minEventGain                            = 0.0;
		private int minimScore                                 = -5; 
		private bool _defaultLearner                           = true;
		private double _fracAbsentValues                       = 0.5;
		private bool _vendorOptimizer                          = true;
		private int _resourceFuncGranularity                   = 10;
		private int _defaultRuleGranularity                    = 10;
		private bool _trainServices                            = true;
		private bool _testServices                             = false;
		private int _learnedPudGranularity                     = 10;
		/// <summary>
		/// Default endpoint text. Load overwrites it with the vendorUrl record as given, with no
		/// format check.
		/// </summary>
		private string _vendorUrl                              = "http://vendor.example:8080/myapp/webForms/Catering/";
		private int _roomCostPriority                          = 2;
		private bool _roomCostElicitor                         = true;
		private int _maxPriority                               = 1000;
		/// <summary>
		/// Default folder written with Windows separators and a trailing backslash. Load replaces
		/// it with the baChangesPath record text exactly as stored.
		/// </summary>
		private string _baChangesPath                          = "c:\\ba\\";
		private bool _vendorElicitor                           = true;
		private int _maxSentenceList                           = 4;
		private bool _serviceTypeElicitor                      = false;
		/// <summary>
		/// Like defRules, this is an unparsed string whose default is "false".
		/// </summary>
		private string _talnoTix								   = "false";
		private double _minExpectedGain                        = 0.01;
		private int _numRoomRequests                           = 10;
		private double _serviceScore                           = -5.0;
		private int _backupFreq                                = 10;
		private int _backupDelay                               = 1;
		private double _weightInheritedValues                  = 0.2;
		private int _learnedHistoGranularity                   = 100;

		/// <summary>
		/// Each property returns its field directly. Property names, field names and record keys
		/// often differ, so check all three when renaming: movingPenaltyValue returns
		/// movingPenalty, loaded from key "movingPenalty".
		/// </summary>
		public double movingPenaltyValue{get{return movingPenalty;}}
		public bool debugModeOn{get{return debugModeON;}}
		public bool standAloneModeOn{get{return standAloneModeON;}}
		/// <summary>
		/// The only setting writable after construction. Assigning it changes this instance alone
		/// and writes nothing back to the params records.
		/// </summary>
		public bool trainingMode{get{return trainMode;} set{trainMode = value;}}
		public bool conditionalAllocate{get{return conditionalAllocations;}}
		public bool heuristicElicit{get{return heuristicElicitor;}}
		public bool searchElicit{get{return searchElicitor;}}
		public double minSearchUtil{get{return minSearchUtility;}}
		public double highSearchUtil{get{return highSearchUtility;}}
		public int fastQuestEvalNum{get{return fastQuestionEvalNum;}}
		public double fastImpTime{get{return fastImproveTime;}}
		public double fastQuestEvalTime{get{return fastQuestionEvalTime;}}
		public double fastUtilRatio{get{return fastUtilityRatio;}}
		public int batchQuestEvalNum{get{return batchQuestionEvalNum;}}
		public double batchImpTime{get{return batchImproveTime;}}
		public double batchQuestEvalTime{get{return batchQuestionEvalTime;}}
		public double batchUtilRatio{get{return batchUtilityRatio;}}
		public bool auxElicit{get{return auxiliaryElicitor;}}
		public bool auxiliaryLearner{get{return _auxiliaryLearner;}}
		public double minHeuristicUtil{get{return minHeuristicUtility;}}
		public int noQuestions{get{return numQuestions;}}
		public bool askHiddenQuestions{get{return hiddenQuestions;}}
		public double accEventScore{get{return acceptableEventScore;}}
		public int noAlternativeSchedules{get{return numAlternativeSchedules;}}
		/// <summary>
		/// optTime and optSteps return optimizationTime and optimizationSteps, which Load fills
		/// from the "optTime" and "optSteps" records. Their defaults are 120.0 and 5000.
		/// </summary>
		public double optTime{get{return optimizationTime;}}
		public int optSteps{get{return optimizationSteps;}}
		public double maximumScoreLoss{get{return maxScoreLoss;}}
		public double maximalEventLoss{get{return eventLoss;}}
		public double minimalEventImprovement{get{return minEventImprovement;}}
		public int startTimeGran{get{return startGranularity;}}
		public int durationGran{get{return durationGranularity;}}
		public int curScheduleWeight{get{return currentScheduleWeight;}}
		public double partialOptTime{get{return partialOptimizeTime;}}
		/// <summary>
		/// Returns the stored table object itself, so any change a caller makes to it is seen by
		/// every later caller of this property.
		/// </summary>
		public DMHashTable roomPropSignificances{get{return roomPropertySignificances;}}
		public string defaultRules{get{return defRules;}}
		public int inheritedPriorityVal{get{return inheritedPriority;}}
		public int frictTime{get{return frictionTime;}}
		public double maximalPrefLoss{get{return maxPrefLoss;}}
		public double maximalStartLoss{get{return maxStartLoss;}}
		public double minUnlockGains{get{return minUnlockGain;}}
		public double minimumEventGain{get{return minEventGain;}}
		public int minScore{get{return minimScore;}}
		public bool defaultLearner{get{return _defaultLearner;}}
		public double fracAbsentValues{get{return _fracAbsentValues;}}
		public bool vendorOptimizer{get{return _vendorOptimizer;}}
		public int resourceFuncGranularity{get{return _resourceFuncGranularity;}}
		public int defaultRuleGranularity{get{return _defaultRuleGranularity;}}
		public bool trainServices{get{return _trainServices;}}
		public bool testServices{get{return _testServices;}}
		public int learnedPudGranularity{get{return _learnedPudGranularity;}}
		public string vendorUrl{get{return _vendorUrl;}}
		public int roomCostPriority{get{return _roomCostPriority;}}
		public bool roomCostElicitor{get{return _roomCostElicitor;}}
		public int maxPriority{get{return _maxPriority;}}
		public string baChangesPath{get{return _baChangesPath;}}
		public bool vendorElicitor{get{return _vendorElicitor;}}
		public int maxSentenceList{get{return _maxSentenceList;}}
		public bool weightScaling{get{return _weightScaling;}}
		public bool serviceTypeElicitor{get{return _serviceTypeElicitor;}}
		public string talnoTix {get{return _talnoTix;}}
		public double minExpectedGain{get{return _minExpectedGain;}}
		public int numRoomRequests{get{return _numRoomRequests;}}
		public double serviceScore{get{return _serviceScore;}}
		public int backupFreq{get{return _backupFreq;}}
		public int backupDelay{get{return _backupDelay;}}
		public double weightInheritedValues{get{return _weightInheritedValues;}}
		public int learnedHistoGranularity{get{return _learnedHistoGranularity;}}
		
		/// <summary>
		/// Loads from workingPath only when read is true. Otherwise every field keeps its default
		/// and workingPath is not used.
		/// </summary>
		public ParametersImpl(bool read, string workingPath){
			if (read){
				Load(workingPath);
			}			
		}

		/// <summary>
		/// Always attempts a load, behaving like the two-argument constructor with read set to
		/// true.
		/// </summary>
		public ParametersImpl(string workingPath)
		{
			Load(workingPath);
		}

		/// <summary>
		/// Fills the fields in a fixed order from the params records. A missing file or any
		/// exception during reading only prints a console notice and is not rethrown, so a bad file
		/// does not make construction fail.
		/// </summary>
		private void Load(string workingPath)
		{
			// Tests for the file under the db subfolder using a forward slash, which Windows path
			// handling also accepts. DBUtils itself is given only workingPath.
			if (File.Exists(workingPath + "/db/params.txt")){
				// Fields are assigned as soon as each is parsed, so an error midway leaves a mix
				// of file values and defaults. For example, if optSteps fails to parse,
				// movingPenalty through optTime keep their file values, while optSteps and every
				// field after it keep their defaults.
				try {
					// Open file for reading and read it
					SpaceTimeMain.DBUtils db            = new SpaceTimeMain.DBUtils(workingPath);
					// Element 1 of each returned record is the value text. Doubles are parsed with
					// InvariantCulture, so "0.2" means 0.2 on any machine locale. int.Parse uses
					// the current culture, and bool.Parse accepts True or False in any letter
					// case.
					movingPenalty                       = double.Parse(db.getFromStringDB("params","movingPenalty",true)[1], CultureInfo.InvariantCulture);
					_weightScaling                      = bool.Parse(db.getFromStringDB("params","weightScaling",false)[1]);
					debugModeON                         = bool.Parse(db.getFromStringDB("params","debugMode",false)[1]);
					standAloneModeON                    = bool.Parse(db.getFromStringDB("params","standAloneMode",false)[1]);
					conditionalAllocations              = bool.Parse(db.getFromStringDB("params","conditionalAllocations",false)[1]);
					hiddenQuestions                     = bool.Parse(db.getFromStringDB("params","hiddenQuestions",false)[1]);
					optimizationTime                    = double.Parse(db.getFromStringDB("params","optTime",false)[1], CultureInfo.InvariantCulture);
					optimizationSteps                   = int.Parse(db.getFromStringDB("params","optSteps",false)[1]);
					maxScoreLoss                        = double.Parse(db.getFromStringDB("params","maxScoreLoss",false)[1], CultureInfo.InvariantCulture);
					eventLoss                           = double.Parse(db.getFromStringDB("params","eventLoss",false)[1], CultureInfo.InvariantCulture);
					minEventImprovement                 = double.Parse(db.getFromStringDB("params","minEventImprovement",false)[1], CultureInfo.InvariantCulture);
					startGranularity                    = int.Parse(db.getFromStringDB("params","startGranularity",false)[1]);
					durationGranularity                 = int.Parse(db.getFromStringDB("params","durationGranularity",false)[1]);
					acceptableEventScore                = double.Parse(db.getFromStringDB("params","acceptableEventScore",false)[1], CultureInfo.InvariantCulture);
					minHeuristicUtility                 = double.Parse(db.getFromStringDB("params","minHeuristicUtility",false)[1], CultureInfo.InvariantCulture);
					numQuestions                        = int.Parse(db.getFromStringDB("params","numQuestions",false)[1]);
					numAlternativeSchedules             = int.Parse(db.getFromStringDB("params","numAlternativeSchedules",false)[1]);
					// Loading trainMode here means a file value replaces the default before any
					// caller can use the trainingMode setter.
					trainMode                           = bool.Parse(db.getFromStringDB("params","trainMode",false)[1]);
					heuristicElicitor                   = bool.Parse(db.getFromStringDB("params","heuristicElicitor",false)[1]);
					searchElicitor                      = bool.Parse(db.getFromStringDB("params","searchElicitor",false)[1]);
					minSearchUtility                    = double.Parse(db.getFromStringDB("params","minSearchUtility",false)[1], CultureInfo.InvariantCulture);
					highSearchUtility                   = double.Parse(db.getFromStringDB("params","highSearchUtility",false)[1], CultureInfo.InvariantCulture);
					fastQuestionEvalNum                 = int.Parse(db.getFromStringDB("params","fastQuestionEvalNum",false)[1]);
					fastImproveTime                     = double.Parse(db.getFromStringDB("params","fastImproveTime",false)[1], CultureInfo.InvariantCulture);    
					fastQuestionEvalTime                = double.Parse(db.getFromStringDB("params","fastQuestionEvalTime",false)[1], CultureInfo.InvariantCulture);
					fastUtilityRatio                    = double.Parse(db.getFromStringDB("params","fastUtilityRatio",false)[1], CultureInfo.InvariantCulture);
					batchQuestionEvalNum                = int.Parse(db.getFromStringDB("params","batchQuestionEvalNum",false)[1]);
					batchImproveTime                    = double.Parse(db.getFromStringDB("params","batchImproveTime",false)[1], CultureInfo.InvariantCulture);
					batchQuestionEvalTime               = double.Parse(db.getFromStringDB("params","batchQuestionEvalTime",false)[1], CultureInfo.InvariantCulture);
					batchUtilityRatio                   = double.Parse(db.getFromStringDB("params","batchUtilityRatio",false)[1], CultureInfo.InvariantCulture);
					auxiliaryElicitor                   = bool.Parse(db.getFromStringDB("params","auxiliaryElicitor",false)[1]);
					_auxiliaryLearner                   = bool.Parse(db.getFromStringDB("params","auxiliaryLearner",false)[1]);			
					trainRoomProp                       = bool.Parse(db.getFromStringDB("params","trainRoomProp",false)[1]);
					trainEventWeights                   = bool.Parse(db.getFromStringDB("params","trainEventWeights",false)[1]);
					trainPrefWeights                    = bool.Parse(db.getFromStringDB("params","trainPrefWeights",false)[1]); 
					trainUserWeights                    = bool.Parse(db.getFromStringDB("params","trainUserWeights",false)[1]); 
					trainPrefFunctions                  = bool.Parse(db.getFromStringDB("params","trainPrefFunctions",false)[1]);
					trainEventProps                     = bool.Parse(db.getFromStringDB("params","trainEventProps",false)[1]);
					testRoomProps                       = bool.Parse(db.getFromStringDB("params","testRoomProps",false)[1]);
					testEventWeights                    = bool.Parse(db.getFromStringDB("params","testEventWeights",false)[1]);
					testPrefWeights                     = bool.Parse(db.getFromStringDB("params","testPrefWeights",false)[1]);  
					testUserWeights                     = bool.Parse(db.getFromStringDB("params","testUserWeights",false)[1]);   
					testPrefFunctions                   = bool.Parse(db.getFromStringDB("params","testPrefFunctions",false)[1]);
					testEventProps                      = bool.Parse(db.getFromStringDB("params","testEventProps",false)[1]); 
					currentScheduleWeight               = int.Parse(db.getFromStringDB("params","currentScheduleWeight",false)[1]);  
					partialOptimizeTime                 = double.Parse(db.getFromStringDB("params","partialOptimizeTime",false)[1], CultureInfo.InvariantCulture);
					// Passes the whole record rather than element 1, because the table is stored
					// as alternating name and value entries after element 0.
					roomPropertySignificances           = buildHashtable(db.getFromStringDB("params","roomPropertySignificances",false));
					// The string settings are stored without parsing, so their content can never
					// raise a format error.
					defRules                            = db.getFromStringDB("params","defaultRules",false)[1];    
					inheritedPriority                   = int.Parse(db.getFromStringDB("params","inheritedPriority",false)[1]);
					frictionTime                        = int.Parse(db.getFromStringDB("params","frictionTime",false)[1]);
					maxPrefLoss                         = double.Parse(db.getFromStringDB("params","maxPrefLoss",false)[1], CultureInfo.InvariantCulture);
					maxStartLoss                        = double.Parse(db.getFromStringDB("params","maxStartLoss",false)[1], CultureInfo.InvariantCulture);
					minUnlockGain                       = double.Parse(db.getFromStringDB("params","minUnlockGain",false)[1], CultureInfo.InvariantCulture);
					minEventGain                        = double.Parse(db.getFromStringDB("params","minEventGain",false)[1], CultureInfo.InvariantCulture);
					minimScore                          = int.Parse(db.getFromStringDB("params","minScore",false)[1]);
					_defaultLearner                     = bool.Parse(db.getFromStringDB("params","defaultLearner",false)[1]);
					_fracAbsentValues                   = double.Parse(db.getFromStringDB("params","fracAbsentValues",false)[1], CultureInfo.InvariantCulture);
					_vendorOptimizer                    = bool.Parse(db.getFromStringDB("params","vendorOptimizer",false)[1]);
					_resourceFuncGranularity            = int.Parse(db.getFromStringDB("params","resourceFuncGranularity",false)[1]);
					_defaultRuleGranularity             = int.Parse(db.getFromStringDB("params","defaultRuleGranularity",false)[1]);
					_trainServices                      = bool.Parse(db.getFromStringDB("params","trainServices",false)[1]);
					_testServices                       = bool.Parse(db.getFromStringDB("params","testServices",false)[1]);
					_learnedPudGranularity              = int.Parse(db.getFromStringDB("params","learnedPudGranularity",false)[1]);
					_roomCostPriority                   = int.Parse(db.getFromStringDB("params","roomCostPriority",false)[1]);
					_roomCostElicitor                   = bool.Parse(db.getFromStringDB("params","roomCostElicitor",false)[1]);
					_maxPriority                        = int.Parse(db.getFromStringDB("params","maxPriority",false)[1]);
					_baChangesPath                      = db.getFromStringDB("params","baChangesPath",false)[1];
					_vendorElicitor                     = bool.Parse(db.getFromStringDB("params","vendorElicitor",false)[1]);
					_maxSentenceList                    = int.Parse(db.getFromStringDB("params","maxSentenceList",false)[1]);
					_serviceTypeElicitor                = bool.Parse(db.getFromStringDB("params","serviceTypeElicitor",false)[1]);
					_talnoTix							= db.getFromStringDB("params","talnoTix",false)[1];
					_minExpectedGain                    = double.Parse(db.getFromStringDB("params","minExpectedGain",false)[1], CultureInfo.InvariantCulture);
					_numRoomRequests                    = int.Parse(db.getFromStringDB("params","numRoomRequests",false)[1]);
					_vendorUrl                          = db.getFromStringDB("params","vendorUrl",false)[1];
					_serviceScore                       = double.Parse(db.getFromStringDB("params","serviceScore",false)[1], CultureInfo.InvariantCulture);
					_backupFreq                         = int.Parse(db.getFromStringDB("params","backupFreq",false)[1]);
					_backupDelay                        = int.Parse(db.getFromStringDB("params","backupDelay",false)[1]);
					_weightInheritedValues              = double.Parse(db.getFromStringDB("params","weightInheritedValues",false)[1], CultureInfo.InvariantCulture);
					_learnedHistoGranularity			= int.Parse(db.getFromStringDB("params","learnedHistoGranularity",false)[1]);
				} catch {
					Console.WriteLine("Problem reading parameters file. Using default values.");
				} 				
			} else {
				Console.WriteLine("Parameters file not found. Using default values.");
			}		
		}


		/// <summary>
		/// Skips element 0 and reads the rest as name/value pairs, storing each name lower-cased
		/// with its integer value. Capacity is (Length-1)/2. For example,
		/// ["roomPropertySignificances","Projector","3","Screen","1"] has length 5, so capacity is
		/// 2 and the entries are projector=3 and screen=1. An even length sends strings[i+1] past
		/// the end, and a non-integer value makes int.Parse throw. Either exception reaches Load's
		/// catch.
		/// </summary>
		private DMHashTable buildHashtable(string[] strings){			
			DMHashTable table = new DMHashTableImpl((strings.Length-1)/2);			
			for (int i=1; i<strings.Length; i+=2){				
				table.Add(strings[i].ToLower(), int.Parse(strings[i+1]));			
			}			
			return table;		
		}


		/// <summary>
		/// Joins the six train flags with single spaces in a fixed order: room props, event
		/// weights, pref weights, user weights, pref functions, event props. bool.ToString gives
		/// "True" or "False", so the defaults yield "False False False False False False".
		/// </summary>
		public string ComposeTrainingString(){
			return trainRoomProp.ToString()+" "+trainEventWeights.ToString()+" "+trainPrefWeights.ToString()+" "+
				trainUserWeights.ToString()+" "+trainPrefFunctions.ToString()+" "+trainEventProps.ToString();
		}


		/// <summary>
		/// Same order and format for the test flags. All six default to true, giving "True True
		/// True True True True".
		/// </summary>
		public string ComposeTestingString(){
			return testRoomProps.ToString()+" "+testEventWeights.ToString()+" "+testPrefWeights.ToString()+" "+
				testUserWeights.ToString()+" "+testPrefFunctions.ToString()+" "+testEventProps.ToString();
		}

		/// <summary>
		/// Always six "False" tokens in the same layout, regardless of any loaded setting.
		/// </summary>
		public string ComposeInactiveString(){
			return false.ToString()+" "+false.ToString()+" "+false.ToString()+" "+
				false.ToString()+" "+false.ToString()+" "+false.ToString();
		}

		/// <summary>
		/// Returns null for every name. Settings can be read only through the typed properties.
		/// </summary>
		public string GetParameter(string name){
			return null;
		}

		/// <summary>
		/// These three are constants with no backing field or record: null, 0.0 and 0, whatever
		/// Load read.
		/// </summary>
		public string autoOrdering{get{return null;}}
		public double fracPresentValues{get{return 0.0;}}
		public int maxList{get{return 0;}}
		/// <summary>
		/// A null lease tells .NET remoting never to expire this object, so remote references to it
		/// stay valid for the life of the hosting application domain.
		/// </summary>
		public override object InitializeLifetimeService() 
		{
			return null;
		}
	}
}
