/*
 * Holds a scenario world state as a tree of nodes under an unnamed root node. Alongside the tree
 * it keeps property definitions, property associations, change and event listeners, a bumping
 * penalty function, and the vendor and order managers. The static Load methods parse scenario XML,
 * build the adapter through the private constructor, create definitions, associations and nodes,
 * and then run PostLoadInitialization while holding myLock. The Save methods walk the same tree
 * back into XML. Scoring writes the tree to a temporary file, runs an external optimizer process
 * and reads node and global scores back. myLock serialises loading, default-rule application,
 * backups and scoring.
 */
using System;
using System.IO;
using Ch.Elca.Iiop.Idl;
using System.Collections;
using System.Xml;
using System.Diagnostics;
using System.Threading;
using System.Globalization;

namespace SpaceTime.DataModel {
    /// <summary>
    /// Deriving from MarshalByRefObject lets .NET remoting clients work on this one instance by
    /// reference rather than on copies. IIdlEntity comes from the imported IIOP.NET library and
    /// marks the type for its IDL mapping.
    /// </summary>
    public class SpaceTimeDataAdapterImpl:MarshalByRefObject,SpaceTimeDataAdapter,IIdlEntity {
        /// <summary>
        /// Event codes that the Notify methods store in SpaceTimeEvent._eventID. Each Notify method
        /// sends exactly one of these codes, and listeners can tell events apart only by this
        /// number, so the values must stay distinct and unchanged.
        /// </summary>
        public const int EVENT_SCHEDULE_PUBLISHED=1;
        public const int EVENT_OPTIMIZATION_RECOMMENDED=2;
        public const int EVENT_ENDOF_WARGAMES=3;
        public const int EVENT_OPTIMIZATION_DONE=4;
        public const int EVENT_ELICITATION_DONE=5;
        public const int EVENT_ENDOF_BATCHLEARNING=6;
        public const int EVENT_VENDOR_OPTIMIZER_DONE=7;
        public const int EVENT_VENDOR_ELICITOR_DONE=8;
        public const int EVENT_ROOMS_REQUESTED=9;
        public const int EVENT_ROOMS_REQUEST_PROCESSED=10;
        public const int EVENT_VENDOR_ORDERS_PLACED=11;
        public const int EVENT_VENDOR_ORDERS_CONFIRMED=12;

	/// <summary>
	/// These paths are appended directly to _workingPath, so each one starts with a slash and
	/// expects a working path without a trailing one. The /save copy of the bump function is read
	/// on a backup load and written by SaveBackupHelper; the /db copy is read on a normal load.
	/// </summary>
	private static readonly String VENDOR_FILES = "/db/VendorFiles.ord";
        private static readonly String BUMP_FUNCTION_FILE = "/db/bumpFunction.cmr";
        private static readonly String BUMP_FUNCTION_FILE_BACKUP = "/save/bumpFunction.cmr";
        /// <summary>
        /// Names of money-valued properties on the grass node. InitializeInitialCostsAndBudgets
        /// reads and fills the initial and budget properties, and UpdateCurrentTotalCost reads and
        /// fills the current ones.
        /// </summary>
        private static readonly String PROP_INITIAL_ROOMS_COST = "initialRoomsCost";
        private static readonly String PROP_INITIAL_VENDORS_COST = "initialVendorsCost";
        private static readonly String PROP_TOTAL_INITIAL_COST = "totalInitialCost";
        private static readonly String PROP_CRISIS_BUDGET = "crisisBudget";
        private static readonly String PROP_TOTAL_BUDGET = "totalBudget";
        private static readonly String PROP_CURRENT_ROOMS_COST = "currentRoomsCost";
        private static readonly String PROP_CURRENT_VENDORS_COST = "currentVendorsCost";
        private static readonly String PROP_TOTAL_CURRENT_COST = "totalCurrentCost";
        /// <summary>
        /// Value stored as a node's ShownInGUI when its XML element has no shownInGui attribute.
        /// </summary>
        private static readonly String STR_DEFAULT = "default";

        /// <summary>
        /// Starts as true. The IsOptRecommended setter changes it and sends an event only when the
        /// value actually flips.
        /// </summary>
        private bool _optRecommendedHint;
        // This is a copy of the globalScore when an assignment (optimization) is done.
        private double _lastOptScore;

        // Optimization parameters
        private Parameters _params;

        // Vendor and orders management
        private SpaceTime.DataModel.VendorOrders.VendorsManager _vendorsManager;
        private SpaceTime.DataModel.VendorOrders.OrdersManager _ordersManager;
        /// <summary>
        /// Becomes true only at the end of InitializeVendorOrders, after both managers have been
        /// taken from the loader and every multiorder has been converted.
        /// </summary>
        private bool _vendorOrdersInitialized;

	// DATA MODEL MEMBERS

        private SpaceTimeNode _rootNode;
        /// <summary>
        /// Captured from the loaded document and written back by SaveToDocument, so a saved file
        /// keeps the same DOCTYPE system id and schema location as the file it was loaded from.
        /// </summary>
        private string _xsdPath;
	private string _dtdPath;

        // Default rules
        private XmlNode _roomDefaultRules;
        /// <summary>
        /// Each holds the ruleList element of room.rul or event.rul. Both stay null unless the
        /// defaultRules parameter is "true", or when a rule file has no ruleList root element.
        /// </summary>
        private XmlNode _eventDefaultRules;
        /// <summary>
        /// Created in PostLoadInitialization only when default rules are enabled.
        /// ApplyDefaultRulesToNodeHelper does nothing while this is null.
        /// </summary>
        private SpaceTimeMain.DefaultRuleApplication _defaultRuleManager;

        // Property definitions
        private ArrayList _propertyDefs;

        // Edge property definitions
        private ArrayList _edgePropertyDefs;

        // Properties association
        private ArrayList _associations;

        // Listeners
        private ArrayList _changeListeners;
        /// <summary>
        /// Plain ArrayLists that are enumerated directly by the notification methods. A listener
        /// must not add or remove listeners while it is being notified, because changing an
        /// ArrayList during enumeration makes the enumerator throw.
        /// </summary>
        private ArrayList _eventListeners;

        // Internal state
        private bool _suppressUpdate; // This component supresses updates if it is set
	/// <summary>
	/// Root directory for every file this class touches: db for inputs, save for backups, temp for
	/// scoring files and lib for the optimizer and rule function files.
	/// </summary>
	private string _workingPath;

        // Bumping penalty function associated with this component.
        private CertainPlf _bumpingPenFunc;
        /// <summary>
        /// Priority that is passed to the default-rule manager together with _bumpingPenFuncRules,
        /// and written as the priority attribute of the saved plf element.
        /// </summary>
        private int _bumpingPenFuncPrior;
        private double _bumpingPenFuncWeight;
        /// <summary>
        /// ruleList element kept from the loaded bump file. Because it belongs to that file's
        /// XmlDocument, SaveBumpingPenaltyFunction has to import it into the new document before
        /// appending it.
        /// </summary>
        private XmlNode _bumpingPenFuncRules;

        // Global score.
        private float _globalScore;

        // Settings for score
        private bool _scoreUpdateRequired;
        /// <summary>
        /// Score updater and its thread exist only for non-static adapters; they stay null when the
        /// adapter is built with isStatic set.
        /// </summary>
        private ScoreUpdater _scoreUpdater;
        private Thread _scoreUpdaterThread;
        /// <summary>
        /// Passed unchanged to the ScoreUpdater constructor as its delay argument.
        /// </summary>
        private static readonly int SCORE_UPDATE_DELAY = 1000;

	// Settings for backups
        private bool _backupRequired;
	/// <summary>
	/// Built with the backupFreq and backupDelay values of _params, which is why _params is created
	/// before the threads in the constructor.
	/// </summary>
	private BackupUpdater _backupUpdater;
	private Thread _backupThread;
	/// <summary>
	/// Stamped by the BackupRequired setter each time a backup is requested; clearing the flag
	/// leaves the stamp as it was.
	/// </summary>
	private DateTime _lastBackupRequestTime;

	/// <summary>
	/// Lock taken by Load, ApplyDefaultRulesToNode, SaveBackup and UpdateScore. The Helper methods
	/// take no lock and expect the caller to hold it already. C# lock is re-entrant for the thread
	/// that holds it, so ApplyDefaultRulesToNode can be reached from PostLoadInitialization while
	/// Load holds myLock.
	/// </summary>
	public object myLock = new object();

	// Costs calculation componente
	private CostsCalculator _costsCalculator;

	// Request rooms management
	private RoomRequestor _roomRequestor;

	// Optimizer process currently running
	private Process optimizerProcess = null;

	// A static adapter runs no background threads
	private bool _isStatic = false;

        // Creates a new data adapter with the specified root. 
        private SpaceTimeDataAdapterImpl(SpaceTimeNode rootNode, string workingPath, bool isStatic) {
            // The constructor is private, so instances come only from the static Load methods.
            // Those methods create the root node first and then call PostLoadInitialization after
            // the tree has been filled.
            _isStatic=isStatic;
            _rootNode=rootNode;
            _roomDefaultRules=null;
            _eventDefaultRules=null;
            _defaultRuleManager=null;
            _propertyDefs=new ArrayList();
            _edgePropertyDefs=new ArrayList();
            _associations=new ArrayList();
            _changeListeners=new ArrayList();
            _eventListeners=new ArrayList();
            _suppressUpdate=false;
            // The hint starts as true, so the first score that falls within the allowed loss flips
            // it to false and sends an optimization-recommended event carrying "false".
            _optRecommendedHint=true;
            _workingPath=workingPath;

            // Bumping penalty function default values.
            _bumpingPenFunc = null;
            _bumpingPenFuncPrior = 0;
            _bumpingPenFuncWeight = 0.0;
            _bumpingPenFuncRules = null;

            // Vendor and orders initialization
            _vendorsManager = null;
            _ordersManager = null;
            _vendorOrdersInitialized = false;

            // Both scores start as UNSCORED. While _lastOptScore stays UNSCORED,
            // UpdateScoresFromAssignmentString compares the new score against 1 instead.
            _globalScore = SpaceTimeNodeImpl.UNSCORED;
            _lastOptScore = SpaceTimeNodeImpl.UNSCORED;
            _scoreUpdateRequired = false;
            _backupRequired = false;

	    // Other parameters
	    _params=new ParametersImpl(_workingPath);

	    // A static adapter starts neither background thread and registers no ScoreUpdateListener.
	    // Its scores and backups change only when UpdateScore or SaveBackup is called directly.
	    if(!_isStatic) {
                // Background thread for updating node scores
                _scoreUpdater=new ScoreUpdater(this,SCORE_UPDATE_DELAY);
                ThreadStart _scoreUpdaterRunDelegate=new ThreadStart(_scoreUpdater.Run);
                _scoreUpdaterThread=new Thread(_scoreUpdaterRunDelegate);
                // The threads start here, while the tree is still empty. Load fills the tree
                // afterwards and holds myLock throughout node creation and PostLoadInitialization.
                _scoreUpdaterThread.Start();

	        // Background thread for updating the backup
	        _backupUpdater=new BackupUpdater(this,_params.backupFreq,_params.backupDelay);
	        ThreadStart _backupUpdaterRunDelegate=new ThreadStart(_backupUpdater.Run);
	        _backupThread=new Thread(_backupUpdaterRunDelegate);
	        _backupThread.Start();

                // Initialize change listeners.
                AddGlobalChangeListener(new ScoreUpdateListener());
	    }

	    // Costs calculation componente
	    _costsCalculator = null;

	    // Request rooms management component
	    _roomRequestor = new RoomRequestorImpl(this);
        }

	/// <summary>
	/// Load sets this to the same value the constructor already received. Changing it later
	/// redirects every file path built afterwards, including the backup, scoring and rule paths.
	/// </summary>
	public string WorkingPath {
	    get { return _workingPath; }
	    set { _workingPath = value; }
	}

	/**
	 * Post-loading initialization that requires the working path to be set.
	 */
	private void PostLoadInitialization(bool backup) {
	    // A backup load reads the bump function from /save, which is where SaveBackupHelper writes
	    // it. A normal load reads the /db copy.
	    string bumpingFile = backup ? BUMP_FUNCTION_FILE_BACKUP : BUMP_FUNCTION_FILE;
	    InitializeBumpingPenaltyFunction(WorkingPath + bumpingFile);

	    // Initialize the Costs Calculator
	    _costsCalculator = new CostsCalculator(this);
	    // The calculator has to be initialised before InitializeInitialCostsAndBudgets, which
	    // reads its MinimalTotalCost. Registering it as a change listener keeps it informed of
	    // later node changes.
	    _costsCalculator.Init();
	    AddGlobalChangeListener(_costsCalculator);

	    // Initialize the vendors and orders
	    if(backup) InitializeVendorOrders(null);
	    else InitializeVendorOrders(_workingPath + VENDOR_FILES);

	    // Initialize the initial and total costs and the budgets
	    InitializeInitialCostsAndBudgets();

	    // Load default node property rules.
	    string packagePath = null;
	    string packageName = null;
	    string className = null;

	    // Exact, case-sensitive comparison: only the string "true" enables default rules. Any
	    // other value skips the rule files and leaves the rule manager null.
	    if(_params.defaultRules.Equals("true")) {
		// Initialize rule manager.
		LoadRoomDefaultRules(_workingPath+"/db/room.rul");
		LoadEventDefaultRules(_workingPath+"/db/event.rul");
		// The function file, namespace and class for the rule manager come only from the event
		// rule list's attributes. A missing attribute gives null, and a missing event rule list
		// leaves all three null.
		if(_eventDefaultRules!=null) {
		    packagePath=GetXmlNodeValue(_eventDefaultRules.Attributes.GetNamedItem("functionFile"));
		    // The function file is resolved relative to the lib directory of the working path.
		    if(packagePath!=null) packagePath=_workingPath+"/lib/"+packagePath;
		    packageName=GetXmlNodeValue(_eventDefaultRules.Attributes.GetNamedItem("namespace"));
		    className=GetXmlNodeValue(_eventDefaultRules.Attributes.GetNamedItem("class"));
		}
		_defaultRuleManager=new SpaceTimeMain.DefaultRuleApplication(this,packagePath,className,packageName);

		// This runs only after the bump function, the vendors and the costs have been loaded,
		// because the grass node's rules use the bump rules and the vendor cost function rules.
		ApplyDefaultRulesToAllNodes();
	    }

	    // Listen for budget changes with the grass node.
	    AddGlobalChangeListener(new BudgetListener(GetNodeById(NODEID_GRASS)));
	}

	// Overriding InitializeLifetimeService, since we do not want our remote object to expire.
	public override Object InitializeLifetimeService() {
	    // Under .NET remoting a null lease means unlimited lifetime, so the server object lives
	    // until it is disconnected or the process ends.
	    return null;
	}

	public RoomRequestor GetRoomRequestor() {
	    return _roomRequestor;
	}

        public CertainPlf GetBumpingPenaltyFunction() {
            return _bumpingPenFunc;
        }

        public void SetBumpingPenaltyFunction(CertainPlf function) {
            _bumpingPenFunc = function;
        }

        public int GetBumpingPenaltyFunctionPriority() {
            return _bumpingPenFuncPrior;
        }

        public void SetBumpingPenaltyFunctionPriority(int priority) {
            _bumpingPenFuncPrior = priority;
        }

        public double GetBumpingPenaltyFunctionWeight() {
            return _bumpingPenFuncWeight;
        }

        public void SetBumpingPenaltyFunctionWeight(double weight) {
            _bumpingPenFuncWeight = weight;
        }

        // Bumping penalty function methods.
        internal void InitializeBumpingPenaltyFunction(string filename) {
            // Every failure is caught and printed, including a missing file, malformed XML, a
            // missing weight or priority attribute, or an unparsable number. The fields set before
            // the failure keep their values; with no file at all, the constructor defaults (null
            // function, priority 0, weight 0.0) remain.
            try {
                XmlDocument doc=new XmlDocument();
                XmlTextReader txtreader=new XmlTextReader(filename);
                doc.Load(txtreader);
                txtreader.Close();
                // SelectSingleNode with a bare name on the document matches only when the document
                // element itself is bumpPenalty; any other root leaves all values unchanged.
                XmlNode root=doc.SelectSingleNode(XMLELEM_BUMP_PENALTY);
                if(root!=null) {
                    // Weight
                    SetBumpingPenaltyFunctionWeight(Double.Parse(root.Attributes.GetNamedItem(XMLATTR_WEIGHT).Value));
                    // Children are processed in order. With several plf children the last one's
                    // priority and function win, and with several ruleList children the last one
                    // is kept.
                    foreach(XmlNode functionNode in root.ChildNodes) {
                        if(XMLELEM_PLF.Equals(functionNode.Name)) {
                            SetBumpingPenaltyFunctionPriority(Int32.Parse(functionNode.Attributes.GetNamedItem(XMLATTR_PRIORITY).Value));
                            SetBumpingPenaltyFunction(LoadCertainPlf(functionNode));
                        } else if(XMLELEM_RULE_LIST.Equals(functionNode.Name)) {
                            _bumpingPenFuncRules=functionNode;
                        }
                    }
                }
            } catch(Exception e) {
                System.Console.Error.WriteLine("Error loading bumping penalty function file: "+e.Message);
            }
        }

        // Bumping penalty function methods.
        internal void SaveBumpingPenaltyFunction(string filename) {
            // The weight is always written. The function, its priority and the rules are written
            // only when a function is set, so rules loaded without a function are not saved. The
            // file is overwritten, and save errors are not caught here.
            XmlDocument doc=new XmlDocument();
            XmlElement root=doc.CreateElement(XMLELEM_BUMP_PENALTY);
            SetXmlNodeAttribute(root,XMLATTR_WEIGHT,GetBumpingPenaltyFunctionWeight()+"");
            if(GetBumpingPenaltyFunction()!=null) {
                XmlElement functionNode=CreateLinearFunctionElement(GetBumpingPenaltyFunction(),doc);
                SetXmlNodeAttribute(functionNode,XMLATTR_PRIORITY,GetBumpingPenaltyFunctionPriority()+"");
                root.AppendChild((XmlNode)functionNode);
                if(_bumpingPenFuncRules!=null) {
                    // The deep import copies the whole rule subtree into the new document, which
                    // is required because a node from another XmlDocument cannot be appended
                    // directly.
                    XmlNode rulesNode=(XmlNode)doc.ImportNode(_bumpingPenFuncRules,true);
                    root.AppendChild(rulesNode);
                }
            }
            doc.AppendChild(root);
            doc.Save(filename);
        }

        // Initializes the orders and vendors information.
        internal void InitializeVendorOrders(string vendorFiles) {
            // A null path selects the loader constructor without a file. Backup loads use it,
            // while normal loads pass the vendor file under db.
            SpaceTime.DataModel.VendorOrders.VendorOrdersLoader loader = null;
            if(vendorFiles==null) loader = new SpaceTime.DataModel.VendorOrders.VendorOrdersLoader(this);
            else loader = new SpaceTime.DataModel.VendorOrders.VendorOrdersLoader(vendorFiles,this);

            _vendorsManager = loader.PopVendorsManager();
            _ordersManager = loader.PopOrdersManager();
            // Every multiorder is converted once right after loading. The cast requires the loader
            // to return an OrdersManagerImpl.
            foreach (long id in _ordersManager.GetAllMultiorderIds())
                ((SpaceTime.DataModel.VendorOrders.OrdersManagerImpl)_ordersManager).ConvertMultiorder(id);

            _vendorOrdersInitialized = true;
        }

	// Initializes the initial costs and the budgets
	private void InitializeInitialCostsAndBudgets() {
	    // Calculate the rooms cost
	    int roomsCost = -1;
	    // -1 marks a cost that could not be determined. A stored "unknown" is replaced by the
	    // computed value and written back into the property. Example: rooms 5000 and vendors 2000
	    // give a total initial cost of 7000; a crisis budget of 1000 then gives a total budget of
	    // 8000. A missing rooms or vendors property leaves its cost at -1, and both totals become
	    // "unknown".
	    SpaceTimeProperty roomsCostProp = GetNodeById(NODEID_GRASS).GetProperty(PROP_INITIAL_ROOMS_COST);
	    if(roomsCostProp!=null) {
		if("unknown".Equals(roomsCostProp.StringValue)) {
        	    // This relies on _costsCalculator having been initialised in
        	    // PostLoadInitialization just before this call.
        	    roomsCost = _costsCalculator.MinimalTotalCost;
		    roomsCostProp.SetMoneyValue(roomsCost);
		}
		else roomsCost = roomsCostProp.MoneyValue;
	    }

	    // Calculate the vendors cost
	    int vendorsCost = -1;
	    SpaceTimeProperty vendorsCostProp = GetNodeById(NODEID_GRASS).GetProperty(PROP_INITIAL_VENDORS_COST);
	    if(vendorsCostProp!=null) {
		if("unknown".Equals(vendorsCostProp.StringValue)) {
		    // If there is no orders manager, vendorsCost stays -1 and the property keeps its
		    // "unknown" text.
		    SpaceTime.DataModel.VendorOrders.OrdersManagerImpl man = (SpaceTime.DataModel.VendorOrders.OrdersManagerImpl)GetOrdersManager();
		    if(man!=null) {
			vendorsCost = man.CalculateTotalCost();
			vendorsCostProp.SetMoneyValue(vendorsCost);
		    }
		} else vendorsCost = vendorsCostProp.MoneyValue;
	    }

	    // Set the total cost
	    SpaceTimeProperty totalCostProp = GetNodeById(NODEID_GRASS).GetProperty(PROP_TOTAL_INITIAL_COST);
	    if(totalCostProp!=null) {
		if(roomsCost!=-1 && vendorsCost!=-1) {
		    totalCostProp.SetMoneyValue(roomsCost+vendorsCost);
		} else {
		    totalCostProp.SetStringValue("unknown");
		}
	    }

	    // Set the budget
	    int budget = 0;
	    // The budget defaults to 0 when the property is missing or "unknown", so the total budget
	    // then equals the initial cost.
	    SpaceTimeProperty budgetProp = GetNodeById(NODEID_GRASS).GetProperty(PROP_CRISIS_BUDGET);
	    if(budgetProp != null && !"unknown".Equals(budgetProp.StringValue)) {
		UncertaintyDistributionData dist = budgetProp.GetUncertaintyData();
		// For an uncertain budget, the distribution's minimum is used, truncated to an int.
		// Example: a minimum of 999.7 counts as 999.
		if(dist != null) budget = (int)dist.GetMin();
		else budget = budgetProp.MoneyValue;
	    }

	    // Set the total budget
	    SpaceTimeProperty totalBudget = GetNodeById(NODEID_GRASS).GetProperty(PROP_TOTAL_BUDGET);
	    if(totalBudget!=null) {
		if(roomsCost!=-1 && vendorsCost!=-1) {
		    totalBudget.SetMoneyValue(roomsCost+vendorsCost+budget);
		} else {
		    totalBudget.SetStringValue("unknown");
		}
	    }
	}

	// Update the properties currentRoomsCost, currentVendorsCost and totalCurrentCost of the grass node
	internal void UpdateCurrentTotalCost() {
	    // Recomputes the current total as rooms plus vendors. Example: 3000 and 1500 give 4500.
	    // The total property is created on the grass node if it is missing, and it is marked as
	    // derived either way. If either part is missing or "unknown", nothing changes and any
	    // earlier total stays.
	    SpaceTimeNode grass = GetNodeById(NODEID_GRASS);
	    SpaceTimeProperty currentRoomsCost = grass.GetProperty(PROP_CURRENT_ROOMS_COST);
	    SpaceTimeProperty currentVendorsCost = grass.GetProperty(PROP_CURRENT_VENDORS_COST);
	    SpaceTimeProperty totalCurrentCost = grass.GetProperty(PROP_TOTAL_CURRENT_COST);
	    if(currentRoomsCost!=null && currentVendorsCost!=null &&
		!"unknown".Equals(currentRoomsCost.StringValue) && !"unknown".Equals(currentVendorsCost.StringValue)) {

		int totalCost = currentRoomsCost.MoneyValue + currentVendorsCost.MoneyValue;
		if(totalCurrentCost==null) {
		    totalCurrentCost = CreateProperty(PROP_TOTAL_CURRENT_COST);
		    totalCurrentCost.SetMoneyValue(totalCost);
		    ((SpaceTimePropertyImpl) totalCurrentCost).IsDerived = true;
		    grass.AddProperty(totalCurrentCost);
		}
		else {
		    totalCurrentCost.SetMoneyValue(totalCost);
		    ((SpaceTimePropertyImpl) totalCurrentCost).IsDerived = true;
		}
	    }
	}

	public bool VendorOrdersInitialized() {
	    return _vendorOrdersInitialized;
	}

        public SpaceTime.DataModel.VendorOrders.VendorsManager GetVendorsManager() {
            return _vendorsManager;
        }

        public SpaceTime.DataModel.VendorOrders.OrdersManager GetOrdersManager() {
            return _ordersManager;
        }

	public Parameters GetParameters() {
	    return _params;
	}

        public bool ScoreUpdateRequired {
            get { return _scoreUpdateRequired; }
            set { _scoreUpdateRequired = value; }
        }

        public bool BackupRequired {
            get { return _backupRequired; }
            // Setting the flag to true stamps the request time with DateTime.Now. Setting it to
            // false leaves the previous stamp in place.
            set { _backupRequired = value;
		if(value==true) LastBackupRequestTime = DateTime.Now;
	    }
        }

        public DateTime LastBackupRequestTime {
            get { return _lastBackupRequestTime; }
            set { _lastBackupRequestTime = value; }
        }

        public void UpdateTimeSlots(TimeSlot[] slots) {
            // Run through slots, and update the appropriate time slot of the node.
            for(int i=0;i<slots.Length;i++) {
                // Each slot's Room must name an existing node. An unknown name makes GetNodeById
                // return null, and the call that follows throws. Both the slot and the node must
                // be the Impl classes for the casts to succeed.
                SpaceTimeNodeImpl room=(SpaceTimeNodeImpl)GetNodeById(((TimeSlotImpl)slots[i]).Room);
                room.UpdateTimeSlot(slots[i]);
            }
        }

        public void VendorEmailArrived(string subject,string body) {
        }

        // Creates a new edge which is not yet bound to the world state.
        public SpaceTimeEdge CreateEdge(string target,string edgeType) {
            // The edge is not attached to any node; the caller adds it with AddEdge.
            return new SpaceTimeEdgeImpl(target,edgeType);
        }

        // Creates a new property which is not yet bound to the world state.
        public SpaceTimeProperty CreateProperty(string propertyType) {
            // The definition is looked up among node definitions first and then among edge
            // definitions. An undefined type gets a null definition.
            SpaceTimePropertyImpl property=new SpaceTimePropertyImpl(propertyType);
            SpaceTimeNodePropertyDef propertyDef=GetPropertyDefinition(propertyType);
            property.SetPropertyDefinition(propertyDef);
            return property;
        }

        public void AddGlobalChangeListener(ChangeListener listener) {
            // Duplicates are detected by reference, so adding the same listener twice keeps one
            // entry. Listeners are notified in the order they were added.
            for(int i=0;i<_changeListeners.Count;i++) {
                if(_changeListeners[i]==listener) return;
            }
            _changeListeners.Add(listener);
        }

        public void RemoveGlobalChangeListener(ChangeListener listener) {
            // Removes the first entry that matches by reference. Because Add rejects duplicates,
            // there is at most one such entry.
            for(int i=0;i<_changeListeners.Count;i++) {
                if(_changeListeners[i]==listener) {
                    _changeListeners.RemoveAt(i);
                    return;
                }
            }
        }

        public void AddEventListener(EventListener listener) {
            for(int i=0;i<_eventListeners.Count;i++) {
                if(_eventListeners[i]==listener) return;
            }
            _eventListeners.Add(listener);
        }

        public void RemoveEventListener(EventListener listener) {
            for(int i=0;i<_eventListeners.Count;i++) {
                if(_eventListeners[i]==listener) {
                    _eventListeners.RemoveAt(i);
                    return;
                }
            }
        }

        public void NotifySchedulePublished(string url) {
            // Every Notify method builds a new event carrying its code and a string value: a URL,
            // a message, a file name or "". There is no try block here, so an exception from one
            // listener skips the remaining listeners and reaches the caller.
            SpaceTimeEvent evt=new SpaceTimeEventImpl();
            evt._eventID=EVENT_SCHEDULE_PUBLISHED;
            evt._value=url;
            foreach(EventListener listen in _eventListeners) {
                listen.Notify(evt);
            }
        }

        public void NotifyElicitationDone(string url) {
            SpaceTimeEvent evt=new SpaceTimeEventImpl();
            evt._eventID=EVENT_ELICITATION_DONE;
            evt._value=url;
            foreach(EventListener listen in _eventListeners) {
                listen.Notify(evt);
            }
        }

        public void NotifyOptimizationRecommended(string message) {
            SpaceTimeEvent evt=new SpaceTimeEventImpl();
            evt._eventID=EVENT_OPTIMIZATION_RECOMMENDED;
            evt._value=message;
            foreach(EventListener listen in _eventListeners) {
                listen.Notify(evt);
            }
        }

        public void NotifyOptimizationDone() {
            SpaceTimeEvent evt=new SpaceTimeEventImpl();
            evt._eventID=EVENT_OPTIMIZATION_DONE;
            evt._value="";
            foreach(EventListener listen in _eventListeners) {
                listen.Notify(evt);
            }
        }

	public void NotifyRoomsRequested() {
	    SpaceTimeEvent evt = new SpaceTimeEventImpl();
	    evt._eventID = EVENT_ROOMS_REQUESTED;
	    evt._value = "";
	    foreach(EventListener listen in _eventListeners) {
		listen.Notify(evt);
	    }
	}

	public void NotifyRoomsRequestProcessed(bool newRooms) {
	    SpaceTimeEvent evt = new SpaceTimeEventImpl();
	    evt._eventID = EVENT_ROOMS_REQUEST_PROCESSED;
	    // bool.ToString produces "True" or "False", capitalised, unlike the lower-case
	    // optimization hint strings.
	    evt._value = newRooms.ToString();
	    foreach(EventListener listen in _eventListeners) {
		listen.Notify(evt);
	    }
	}

        public void NotifyVendorOptimizerDone() {
            SpaceTimeEvent evt=new SpaceTimeEventImpl();
            evt._eventID=EVENT_VENDOR_OPTIMIZER_DONE;
            evt._value="";
            foreach(EventListener listen in _eventListeners) {
                listen.Notify(evt);
            }
        }

        public void NotifyVendorOrdersPlaced() {
            SpaceTimeEvent evt=new SpaceTimeEventImpl();
            evt._eventID=EVENT_VENDOR_ORDERS_PLACED;
            evt._value="";
            foreach(EventListener listen in _eventListeners) {
                listen.Notify(evt);
            }
        }

        public void NotifyVendorOrdersConfirmed() {
            SpaceTimeEvent evt=new SpaceTimeEventImpl();
            evt._eventID=EVENT_VENDOR_ORDERS_CONFIRMED;
            evt._value="";
            foreach(EventListener listen in _eventListeners) {
                listen.Notify(evt);
            }
        }

        public void NotifyVendorElicitorDone(string filename) {
            SpaceTimeEvent evt=new SpaceTimeEventImpl();
            evt._eventID=EVENT_VENDOR_ELICITOR_DONE;
            evt._value=filename;
            foreach(EventListener listen in _eventListeners) {
                listen.Notify(evt);
            }
        }

        public void NotifyEndOfWargames() {
            SpaceTimeEvent evt=new SpaceTimeEventImpl();
            evt._eventID=EVENT_ENDOF_WARGAMES;
            evt._value="";
            foreach(EventListener listen in _eventListeners) {
                listen.Notify(evt);
            }
        }

        public void NotifyEndOfBatchLearning(string url) {
            SpaceTimeEvent evt=new SpaceTimeEventImpl();
            evt._eventID=EVENT_ENDOF_BATCHLEARNING;
            evt._value=url;
            foreach(EventListener listen in _eventListeners) {
                listen.Notify(evt);
            }
        }

        // Clears all event and change handlers.
        public void Unbind() {
            // After this call, no notifications reach earlier listeners. That includes the
            // internal ScoreUpdateListener, CostsCalculator and BudgetListener added during
            // construction and loading.
            _changeListeners.Clear();
            _eventListeners.Clear();
            ArrayList leaf_nodes=new ArrayList();
            GetLeafNodes(_rootNode,leaf_nodes);
        }

        // Returns if updates by entities other than components are allowed.
        internal bool IsUpdateSuppressed() {
            return _suppressUpdate;
        }

        // Notifies all the listeners of the node change.
        public void NotifyNodeChange(SpaceTimeNode node,NodeChangeSummary summary) {
            // Any exception from a listener is caught and printed, and the listeners after it are
            // skipped for this change.
            try {
                System.Collections.IEnumerator i=_changeListeners.GetEnumerator();
                while(i.MoveNext()) {
                    ChangeListener listen=(ChangeListener)i.Current;
                    listen.WorldStateNodeChanged(node,summary);
                }
            } catch(Exception e) {
                System.Console.WriteLine(e);
            }
        }

        // Notifies all the listeners of the node score update.
        public void NotifyNodeScoreUpdated(SpaceTimeNode node) {
            // Unlike NotifyNodeChange, there is no try block here, so a throwing listener
            // propagates to the code that set the score.
            System.Collections.IEnumerator i=_changeListeners.GetEnumerator();
            while(i.MoveNext()) {
                ChangeListener listen=(ChangeListener)i.Current;
                listen.WorldStateNodeScoreUpdated(node.Name,node.Score);
            }
        }

        // Notifies all the listeners of the global score update.
        public void NotifyGlobalScoreUpdated() {
            // Every listener receives the current _globalScore, which
            // UpdateScoresFromAssignmentString sets just before calling this method.
            System.Collections.IEnumerator i=_changeListeners.GetEnumerator();
            while(i.MoveNext()) {
                ChangeListener listen=(ChangeListener)i.Current;
                listen.WorldStateGlobalScoreUpdated(_globalScore);
            }
        }

	public long GetScenarioStart() {
	    // Returns -1 when there is no room node or it has no start property; the int value is
	    // widened to long.
	    SpaceTimeNode room_node = _rootNode.FindChild(NODEID_ROOM);
	    if(room_node==null) {
		return -1;
	    }
	    SpaceTimeProperty start_prop = room_node.GetProperty("start");
	    if(start_prop==null) {
		return -1;
	    }
	    return start_prop.IntValue;
	}

	// Method that shift the scenario in time by the specified number of seconds
	// The number of seconds is positive or negative
	public void ShiftTime(int seconds) {
	    // Update the start of the scenario first
            SpaceTimeNode room_node = _rootNode.FindChild(NODEID_ROOM);
            // Shifts every time value by the same offset, in this order: the room start, temporal
            // node properties, event starts, then order times. Example: seconds = -3600 moves a
            // start of 7200 to 3600. The orders step requires InitializeVendorOrders to have run,
            // because it uses _ordersManager.
            if(room_node != null) {
		SpaceTimeProperty start_prop = room_node.GetProperty("start");
            	if(start_prop != null) {
		    // A missing room node or start property skips only this step; the other shifts still
		    // run.
		    start_prop.SetIntValue(start_prop.IntValue + seconds);
		}
	    }

	    // Modify properties that are temporal, such as res limits, and start prefs
	    ShiftTimeProperties(_rootNode, seconds);

	    // Modify the start time of the events assigned, and to be processed
	    ShiftEventsStart(seconds);

	    // Modify the start time of the orders
	    ShiftOrdersTimes(seconds);
	}

	// Shift temporal properties, such as resource limits and preferencial times
	private void ShiftTimeProperties(SpaceTimeNode node, int seconds) {
	    // Only local properties are shifted, while the recursion visits every node. An inherited
	    // function is therefore shifted once, at the node that owns it.
	    for(int i=0;i<node.GetLocalPropertyCount();i++) {
		SpaceTimeProperty property = node.GetLocalProperty(i);
		// Only resourceLimit and startPref are shifted, and only their certain piecewise function
		// form. Uncertain forms and duration properties keep their values.
		if("resourceLimit".Equals(property.PropertyType) || "startPref".Equals(property.PropertyType)) {
		    CertainPlf plf = property.GetCertainPlf();
		    if(plf!=null) ((CertainPlfImpl)plf).ShiftX(seconds);
		}
	    }

	    int children = node.GetChildrenCount();
	    for(int i=0;i<children;i++) {
		SpaceTimeNode child = node.GetChild(i);
		ShiftTimeProperties(child, seconds);
	    }
	}

	// Shift the start time of the events, taking into consideration
	// the edges 'assignTo' and 'fixedTo'
	private void ShiftEventsStart(int seconds) {
	    // The assignTo edge is preferred. If an event has both assignTo and fixTo, only the
	    // assignTo edge's start moves. Durations are left unchanged.
	    DMEnumerator enumerator = GetRequests().GetEnumerator();
	    while(enumerator.MoveNext()) {
		SpaceTimeNode eventNode = (SpaceTimeNode)enumerator.Current();
		SpaceTimeEdge audienceEdge = eventNode.GetEdge(XMLATTRVAL_ASSIGNTO);
		if(audienceEdge==null) {
		    audienceEdge = eventNode.GetEdge(XMLATTRVAL_FIXTO);
		}

		if(audienceEdge!=null) {
		    // Test for assignedStart property
		    SpaceTimeProperty start = audienceEdge.GetProperty(XMLATTRVAL_ASSIGNEDSTART);
		    // If not found, test for fixedStart property
		    if(start==null) start = audienceEdge.GetProperty(XMLATTRVAL_FIXEDSTART);

		    // If the property is found, update its value
		    if(start!=null) {
			// Example: an assignedStart of 3600 shifted by 600 becomes 4200.
			start.SetIntValue(start.IntValue + seconds);
		    }
		}
	    }
	}

	// Shift the start time of the orders
	private void ShiftOrdersTimes(int seconds) {
	    // Find all the orders and shift the start time
	    long[] orders = _ordersManager.GetAllOrderIds();
	    // Regular orders, confirmed orders and multiorders are kept in separate collections, so
	    // each collection is shifted on its own. The OrderImpl cast is needed because SetStartTime
	    // is called on the Impl class.
	    for(int i=0;i<orders.Length;i++) {
		SpaceTime.DataModel.VendorOrders.OrderImpl order = (SpaceTime.DataModel.VendorOrders.OrderImpl) _ordersManager.GetOrder(orders[i]);
		order.SetStartTime(order.StartTime + seconds);
	    }

	    // Find all the premodeled orders and shift the start time
	    orders = _ordersManager.GetAllConfirmedOrderIds();
	    for(int i=0;i<orders.Length;i++) {
		SpaceTime.DataModel.VendorOrders.OrderImpl order = (SpaceTime.DataModel.VendorOrders.OrderImpl) _ordersManager.GetConfirmedOrder(orders[i]);
		order.SetStartTime(order.StartTime + seconds);
	    }

	    // Find all the multiorders and shift the start time
	    orders = _ordersManager.GetAllMultiorderIds();
	    for(int i=0;i<orders.Length;i++) {
		SpaceTime.DataModel.VendorOrders.Multiorder order = _ordersManager.GetMultiorder(orders[i]);
		order.StartTime = order.StartTime + seconds;
	    }
	}

	/// <summary>
	/// Returns -1 when the room node or its duration property is missing.
	/// </summary>
	public long GetScenarioDuration() {
	    SpaceTimeNode room_node=_rootNode.FindChild(NODEID_ROOM);
	    if(room_node==null) {
		return -1;
	    }
	    SpaceTimeProperty duration_prop=room_node.GetProperty("duration");
	    if(duration_prop==null) {
		return -1;
	    }
	    return duration_prop.IntValue;
	}

	public long GetScenarioStop() {
	    // The two values are added without checking for -1. Example: start 1000 with no duration
	    // gives 999, and with neither value the result is -2.
	    return GetScenarioStart()+GetScenarioDuration();
	}

        public float GetGlobalScore() {
            return _globalScore;
        }

        public DMArrayList GetRooms() {
            // Returns the leaves under the node named room, as collected by GetLeafNodes.
            return GetLeafNodesById(NODEID_ROOM);
        }

        public DMArrayList GetPeople() {
            return GetLeafNodesById(NODEID_PERSON);
        }

        public DMArrayList GetRequests() {
            return GetLeafNodesById(NODEID_REQUEST);
        }

        public DMArrayList GetLeafNodesById(string id) {
            // Returns an empty list when no node carries the id. If the named node has no
            // children, the list holds that node itself.
            ArrayList leafNodes=new ArrayList();
            SpaceTimeNode parent=_rootNode.FindChild(id);
            if(parent!=null) {
                GetLeafNodes(parent,leafNodes);
            }
            return (DMArrayList)new DMArrayListImpl(leafNodes);
        }

        public SpaceTimeNode GetNodeById(string id) {
            return _rootNode.FindChild(id);
        }

        public int PdefCount() {
            return _propertyDefs.Count;
        }

        public SpaceTimeNodePropertyDef PdefAt(int index) {
            return (SpaceTimeNodePropertyDef)_propertyDefs[index];
        }

        public int EpdefCount() {
            return _edgePropertyDefs.Count;
        }

        public SpaceTimeNodePropertyDef EpdefAt(int index) {
            return (SpaceTimeNodePropertyDef)_edgePropertyDefs[index];
        }

        public int AssociationsCount() {
            return _associations.Count;
        }

        public SpaceTimeNodeAssociation AssociationAt(int index) {
            return (SpaceTimeNodeAssociation)_associations[index];
        }

        public SpaceTimeProperty GetProperty(SpaceTimeNode node,string propertyType) {
            if(node==null || propertyType==null) return null;
            // Walks from the node up through its parents and returns the first local property of
            // the requested type. A node's own value therefore overrides its ancestors'. Example:
            // a room with no local capacity gets the capacity defined on the room node above it.
            for(SpaceTimeNode current=node;current!=null;current=current.Parent) {
                int numberOfProperties=current.GetLocalPropertyCount();
                for(int i=0;i<numberOfProperties;i++) {
                    SpaceTimeProperty property=(SpaceTimeProperty)current.GetLocalProperty(i);
                    if(propertyType.Equals(property.PropertyType)) {
                        return property;
                    }
                }
            }
            return null;
        }

        // Collects all leaf nodes under specified node into provided list.
        private void GetLeafNodes(SpaceTimeNode node,ArrayList list) {
            // A childless node counts as a leaf unless it is named grass, so grass never appears
            // in any leaf list.
            int numChildren=node.GetChildrenCount();
            if(numChildren==0 && !NODEID_GRASS.Equals(node.Name)) {
                list.Add(node);
                return;
            }
            for(int i=0;i<numChildren;i++) {
                SpaceTimeNode child=(SpaceTimeNode)node.GetChild(i);
                GetLeafNodes(child,list);
            }
        }

        public string GetPropertyAssociationType(string requestPref) {
            if(requestPref==null) return null;
            // The associations are scanned in load order and the first match on requestPref wins.
            // The two lookups below follow the same rule and return the weight name or the room
            // property name instead.
            int associationsSize=_associations.Count;
            for(int i=0;i<associationsSize;i++) {
                SpaceTimeNodeAssociation assoc=(SpaceTimeNodeAssociation)_associations[i];
                if(requestPref.Equals(assoc.RequestPref)) {
                    return assoc.AssocType;
                }
            }
            return null;
        }

        public string GetAssociatedWeightName(string propertyName) {
            if(propertyName==null) return null;
            int associationsSize=_associations.Count;
            for(int i=0;i<associationsSize;i++) {
                SpaceTimeNodeAssociation assoc=(SpaceTimeNodeAssociation)_associations[i];
                if(propertyName.Equals(assoc.RequestPref)) {
                    return assoc.RequestWeight;
                }
            }
            return null;
        }

        public string GetAssociatedPropertyName(string propertyName) {
            if(propertyName==null) return null;
            int associationsSize=_associations.Count;
            for(int i=0;i<associationsSize;i++) {
                SpaceTimeNodeAssociation assoc=(SpaceTimeNodeAssociation)_associations[i];
                if(propertyName.Equals(assoc.RequestPref)) {
                    return assoc.Prop;
                }
            }
            return null;
        }

        public bool IsPropertyAssociated(string propertyName) {
            // Returns true when the name matches an association's preference name or its weight
            // name; null returns false.
            if(propertyName==null) return false;
            int associationsSize=_associations.Count;
            for(int i=0;i<associationsSize;i++) {
                SpaceTimeNodeAssociation assoc=(SpaceTimeNodeAssociation)_associations[i];
                if(propertyName.Equals(assoc.RequestPref)) {
                    return true;
                }
                if(propertyName.Equals(assoc.RequestWeight)) {
                    return true;
                }
            }
            return false;
        }

        private SpaceTimeNodePropertyDef GetPropertyDefinition(string propertyType) {
            // Node definitions are searched before edge definitions, so an id defined in both
            // lists resolves to the node definition.
            for(int i=0;i<_propertyDefs.Count;i++) {
                SpaceTimeNodePropertyDef def=(SpaceTimeNodePropertyDef)_propertyDefs[i];
                if(def.Id.Equals(propertyType)) {
                    return def;
                }
            }
            for(int i=0;i<_edgePropertyDefs.Count;i++) {
                SpaceTimeNodePropertyDef def=(SpaceTimeNodePropertyDef)_edgePropertyDefs[i];
                if(def.Id.Equals(propertyType)) {
                    return def;
                }
            }
            return null;
        }

        // Retrieves the type information about the given type of property.
        // Returns null if the property type is not defined.
        private string GetPropertyValueType(string propertyType) {
            // Uses the same search order as GetPropertyDefinition and returns the definition's
            // type string, such as int, money, str or plf, which LoadProperty switches on.
            for(int i=0;i<_propertyDefs.Count;i++) {
                SpaceTimeNodePropertyDef def=(SpaceTimeNodePropertyDef)_propertyDefs[i];
                if(def.Id.Equals(propertyType)) {
                    return def.Type;
                }
            }
            for(int i=0;i<_edgePropertyDefs.Count;i++) {
                SpaceTimeNodePropertyDef def=(SpaceTimeNodePropertyDef)_edgePropertyDefs[i];
                if(def.Id.Equals(propertyType)) {
                    return def.Type;
                }
            }
            return null;
        }

        // Clears the scores out of the node and its decendant's data.
        public void FlushScores() {
            // Delegates to the root node, which covers the whole tree.
            _rootNode.FlushAllScores();
        }

        private void Debug_PrintTree() {
        }

        public void LoadRoomDefaultRules(string filename) {
            // File and parse errors are not caught here. They propagate through
            // PostLoadInitialization and out of Load, where only XmlException is caught.
            XmlTextReader txtreader=new XmlTextReader(filename);
            XmlDocument doc=new XmlDocument();
            doc.Load(txtreader);
            // The field becomes null when the file's root element is not ruleList.
            _roomDefaultRules=doc.SelectSingleNode(XMLELEM_RULE_LIST);
        }

        public void LoadEventDefaultRules(string filename) {
            XmlTextReader txtreader=new XmlTextReader(filename);
            XmlDocument doc=new XmlDocument();
            doc.Load(txtreader);
            _eventDefaultRules=doc.SelectSingleNode(XMLELEM_RULE_LIST);
        }

        // Applies default rules to all nodes in world state.
        public void ApplyDefaultRulesToAllNodes() {
            // Rooms and events are processed first and the grass node last. Each call takes myLock
            // separately.
            ApplyDefaultRulesToAllRooms();
            ApplyDefaultRulesToAllEvents();
	    ApplyDefaultRulesToNode(GetNodeById(NODEID_GRASS));
        }

        // Applies default rules to all rooms in world state.
        public void ApplyDefaultRulesToAllRooms() {
            DMArrayList rooms=GetRooms();
            DMEnumerator enumerator=rooms.GetEnumerator();
            while(enumerator.MoveNext()) {
                SpaceTimeNode node=(SpaceTimeNode)enumerator.Current();
                ApplyDefaultRulesToNode(node);
            }
        }

        // Applies default rules to all events in world state.
        public void ApplyDefaultRulesToAllEvents() {
            DMArrayList requests=GetRequests();
            DMEnumerator enumerator=requests.GetEnumerator();
            while(enumerator.MoveNext()) {
                SpaceTimeNode node=(SpaceTimeNode)enumerator.Current();
                ApplyDefaultRulesToNode(node);
            }
        }

        // Applies all applicable default rules to the given node and its properties.
        public void ApplyDefaultRulesToNode(SpaceTimeNode node) {
	    // Takes myLock so rule application cannot overlap with loading, scoring or backups.
	    lock(myLock) {
		ApplyDefaultRulesToNodeHelper(node);
	    }
	}

	// Applies all applicable default rules to the given node and its properties, don't do the locking
        private void ApplyDefaultRulesToNodeHelper(SpaceTimeNode node) {
	    // The guards return early when rules are disabled, when the node is null or not allowed
	    // rules, or when there is no rule manager. DefaultRulesAllowed is set only once CreateNode
	    // has finished building the node.
	    if(_params.defaultRules.Equals("true")) {
		if(node==null || !node.DefaultRulesAllowed) return;
		if(_defaultRuleManager==null) return;

		// Check if it is the grass node
		if(node.Name.Equals(NODEID_GRASS)) {
		    // Apply rules for the bumping penalty function
		    if(_bumpingPenFuncRules!=null) {
			// The grass node gets only the bumping rules and the vendor cost rules. It returns
			// before its own properties are reset.
			_defaultRuleManager.applyBumpingRules(this, _bumpingPenFuncRules, GetBumpingPenaltyFunctionPriority());
		    }

		    // Apply rules for the vendor costs
		    if(_vendorsManager!=null) {
			// The cast requires the vendors manager to be a VendorsManagerImpl, which is the class
			// that exposes the cost function rules.
			XmlNode costFunctionRules = ((SpaceTime.DataModel.VendorOrders.VendorsManagerImpl) _vendorsManager).CostFunctionRules;
			if(costFunctionRules!=null) {
			    _defaultRuleManager.applyCostRules(this, costFunctionRules, _vendorsManager.GetCostFunctionPriority());
			}
		    }
		    
		    return;
		}
		
		// Checked after the grass branch, so grass still gets its rules even when neither rule
		// file was loaded.
		if(_roomDefaultRules==null && _eventDefaultRules==null) return;

		// If it is not leaf node, we don't want to change the properties of the node.
		if(node.GetChildrenCount() > 0) return;
		// Suppress updates on the node to prevent a recursive calculation.
		((SpaceTimeNodeImpl)node).SuppressUpdate();
		// Delete all the properties of the node for which a default value exists, to force
		// a recalculation
		node.ResetDefaultProperties();
		// Add information about node name so that it can be referred to from rules.
		ArrayList nodeNameList=new ArrayList();
		// The rules receive the node only through this one-element list holding its name.
		nodeNameList.Add(node.Name);
		// Apply rules for the appropriate type.
		if(_roomDefaultRules!=null && node.IsA(NODEID_ROOM)) {
		    // The maximum capacity is recomputed after the room rules have run.
		    _defaultRuleManager.applyRoomRules(this,_roomDefaultRules,nodeNameList);
		    ((SpaceTimeNodeImpl)node).CalcMaxCapacity();
		} else if(_eventDefaultRules!=null && node.IsA(NODEID_REQUEST)) {
		    _defaultRuleManager.applyEventRules(this,_eventDefaultRules,nodeNameList);
		} else {
		    ((SpaceTimeNodeImpl)node).ResumeUpdate();
		    // A leaf that is neither a room nor a request has already had its default properties
		    // reset above, and no rules run to recreate them.
		    return;
		}
		((SpaceTimeNodeImpl)node).ResumeUpdate();
	    }
        }

        public bool IsOptRecommended {
            get { return _optRecommendedHint; }
            set {
                // The optimization-recommended event is sent only on a real change. Example: true
                // to false sends "false"; false to false sends nothing.
                bool previousVal=_optRecommendedHint;
                _optRecommendedHint=value;
                if(previousVal!=_optRecommendedHint) {
		    string message = _optRecommendedHint ? OPT_RECOMMENDED : OPT_NOT_RECOMMENDED;
                    NotifyOptimizationRecommended(message);
                }
            }
        }

	public static readonly String OPT_RECOMMENDED = "true";
	public static readonly String OPT_NOT_RECOMMENDED = "false";

	public String GetOptimizationHint() {
		// Returns the same strings that the setter sends as the event value.
		if(!_optRecommendedHint) {
			return OPT_NOT_RECOMMENDED;
		}

		return OPT_RECOMMENDED;
	}

        // Used to set the optimization score to unknown
        internal void SetLastOptScoreToUnknown() {
            // While the score is UNSCORED, UpdateScoresFromAssignmentString measures score loss
            // against 1 instead of the last optimized score.
            _lastOptScore = SpaceTimeNodeImpl.UNSCORED;
        }

        // Merges the results of an assignment operation.
        public void MergeOptimizationResults(DMArrayList assignments,double score) {
            // Steps run in this order: store the new score, merge the assignments, clear the hint
            // (which sends an event only if it was true), then send the optimization-done event.
            _lastOptScore=score;
            MergeAssignments(assignments);
            IsOptRecommended=false;
            NotifyOptimizationDone();
        }

        // Merges a set of assignments into the model as done internally for automated
        // assignment.
        // Note: Global score notifications should be dispatched independantly.
        public void MergeAssignments(DMArrayList assignments) {
            // Each assignment's event name must name an existing node. A missing node gives null,
            // and GetAssignmentInformation then throws on it.
            int count=assignments.Count();
            for(int i=0;i<count;i++) {
                Assignment assignment=(Assignment)assignments.GetAt(i);
                SpaceTimeNodeImpl eventNode=(SpaceTimeNodeImpl)GetNodeById(assignment._eventName);
                // Determine if this event needs to be updated.
                bool updateNode=true;
                // An unassigned node reports room "" and start and duration -1, so any real
                // assignment differs from it and gets written.
                Assignment storedAssignment=GetAssignmentInformation(eventNode);
                // All seven fields must match for the node to be skipped. Example: the same room
                // and start with a new duration of 1800 still rewrites both edges.
                if(  storedAssignment._duration==assignment._duration
                  && storedAssignment._durationFixed==assignment._durationFixed
                  && storedAssignment._eventName.Equals(assignment._eventName)
                  && storedAssignment._roomFixed==assignment._roomFixed
                  && storedAssignment._roomName.Equals(assignment._roomName)
                  && storedAssignment._startTime==assignment._startTime
                  && storedAssignment._startTimeFixed==assignment._startTimeFixed )
                {
                    updateNode=false;
                }
                // The edge removals, the new edge and its properties all happen while updates are
                // suppressed, so only ResumeUpdate triggers a recalculation.
                if(updateNode) {
                    // Suppress updates, because we are about to make a series of changes, each of which
                    // will provoke an update, which would be redundant.
                    eventNode.SuppressUpdate();
                    // Remove assign and fix edges, since no longer needed, in case they are present.
                    eventNode.RemoveEdge(XMLATTRVAL_ASSIGNTO);
                    // Both edge kinds are removed first, so the node ends up with exactly one of
                    // assignTo or fixTo.
                    eventNode.RemoveEdge(XMLATTRVAL_FIXTO);
                    // Recreate edge.
                    String edgeName=assignment._roomFixed ? XMLATTRVAL_FIXTO : XMLATTRVAL_ASSIGNTO;
                    // The edge is created as fixTo when the room is fixed and assignTo otherwise.
                    // The start and duration properties below follow the same rule with their own
                    // fixed flags.
                    SpaceTimeEdge edge=new SpaceTimeEdgeImpl(assignment._roomName,edgeName);
                    // Add start information.
                    String startName=assignment._startTimeFixed ? XMLATTRVAL_FIXEDSTART : XMLATTRVAL_ASSIGNEDSTART;
                    SpaceTimeProperty startProp=new SpaceTimePropertyImpl(startName);
                    ((SpaceTimePropertyImpl)startProp).SetPropertyDefinition(GetPropertyDefinition(startName));
                    // The property definition is looked up by the property name, such as
                    // assignedStart or fixedStart, so the definition has to exist for the type
                    // information to be present.
                    startProp.SetIntValue(assignment._startTime);
                    edge.AddProperty(startProp);
                    // Add duration information.
                    String durationName=assignment._durationFixed ? XMLATTRVAL_FIXEDDURATION : XMLATTRVAL_ASSIGNEDDURATION;
                    SpaceTimeProperty durationProp=new SpaceTimePropertyImpl(durationName);
                    ((SpaceTimePropertyImpl)durationProp).SetPropertyDefinition(GetPropertyDefinition(durationName));
                    durationProp.SetIntValue(assignment._duration);
                    edge.AddProperty(durationProp);
                    // Add to node.
                    eventNode.AddEdge(edge);
                    // Resume updates.
                    eventNode.ResumeUpdate();
                }
            }
        }

        // Gets the information stored in the given node about what its assignment state is.
        private Assignment GetAssignmentInformation(SpaceTimeNode node) {
            // ret is a struct that is filled field by field. Its defaults describe an unassigned
            // event: room "", start and duration -1, and no fixed flags.
            Assignment ret;
            ret._roomName="";
            ret._eventName=node.Name;
            ret._duration=-1;
            ret._startTime=-1;
            ret._roomFixed=false;
            ret._durationFixed=false;
            ret._startTimeFixed=false;
            // assignTo is preferred over fixTo, and only a fixTo edge sets roomFixed.
            SpaceTimeEdge edge=node.GetEdge(XMLATTRVAL_ASSIGNTO);
            if(edge==null) {
                edge=node.GetEdge(XMLATTRVAL_FIXTO);
                if(edge==null) {
                    return ret;
                } else {
                    ret._roomFixed=true;
                }
            }
            // The assigned property is preferred over the fixed one, and only a fixed property
            // sets its flag. A missing property leaves its value at -1.
            SpaceTimeProperty assignedStart=edge.GetProperty(XMLATTRVAL_ASSIGNEDSTART);
            if(assignedStart==null) {
                assignedStart=edge.GetProperty(XMLATTRVAL_FIXEDSTART);
                if(assignedStart!=null) {
                    ret._startTimeFixed=true;
                }
            }
            SpaceTimeProperty assignedDuration=edge.GetProperty(XMLATTRVAL_ASSIGNEDDURATION);
            if(assignedDuration==null) {
                assignedDuration=edge.GetProperty(XMLATTRVAL_FIXEDDURATION);
                if(assignedDuration!=null) {
                    ret._durationFixed=true;
                }
            }
            // With an edge present, the room is the edge's target even when it has no start or
            // duration properties.
            ret._roomName=edge.Target;
            if(assignedStart!=null) {
                ret._startTime=assignedStart.IntValue;
            }
            if(assignedDuration!=null) {
                ret._duration=assignedDuration.IntValue;
            }
            return ret;
        }

        // Returns a space time world state model given its location in xml.
        public static SpaceTimeDataAdapterImpl Load(string input, string workingPath) {
            // A normal load: not from a backup, and with background threads running.
            return Load(input, false, workingPath, false);
        }

        // Returns a space time world state model without background score and backup threads.
        public static SpaceTimeDataAdapterImpl LoadStatic(string input, string workingPath) {
            // Loads the same way but without the score and backup threads or the
            // ScoreUpdateListener.
            return Load(input, false, workingPath, true);
        }

        // Returns a space time world state model read from the given xml file.
        private static SpaceTimeDataAdapterImpl Load(string input, bool backup, string workingPath, bool isStatic) {
            // Only XmlException is caught, which prints the message and returns null. A missing
            // input file or any error raised during PostLoadInitialization propagates to the
            // caller.
            try {
                XmlTextReader txtreader=new XmlTextReader(input);
                XmlDocument doc=new XmlDocument();
                doc.Load(txtreader);
                // The reader is closed before the adapter is built, so the input file is no longer
                // held open during initialisation.
                txtreader.Close();
                return Load(doc.DocumentElement, backup, workingPath, isStatic);
            } catch(XmlException e) {
                System.Console.Error.Write("Could not load data: "+e.Message);
            }
            return null;
        }

	// Loads a backup
        public static SpaceTimeDataAdapterImpl LoadBackup(string workingPath) {
	    // Prefers the saved world state and loads it with backup set. Otherwise it falls back to
	    // the db file as a normal load, which also reads vendors and the bump function from db.
	    string saveFile = workingPath+"/save/worldstate.stp";
	    if(File.Exists(saveFile)) {
		return Load(saveFile, true, workingPath, false);
	    } else {
		System.Console.WriteLine("WARNING! Backup files not found, using /db/worldstate.stp (normal startup)");
		return Load(workingPath+"/db/worldstate.stp", false, workingPath, false);
	    }
        }

        // Returns a space time world state model given an input string of xml in the
        // format of a scenario.act xml file.
        public static SpaceTimeDataAdapterImpl LoadXml(string xml) {
            try {
                XmlDocument doc=new XmlDocument();
                doc.LoadXml(xml);
                // Uses the empty string as the working path, so every file path built later starts
                // directly at /db, /save, /temp or /lib.
                return Load(doc.DocumentElement, false, "");
            } catch(XmlException e) {
                System.Console.Error.Write("Could not load data: "+e.Message);
            }
            return null;
        }

        // Returns a space time world state model given the root xml element of a
        // scenario.act xml file.
        private static SpaceTimeDataAdapterImpl Load(XmlElement scenarioElement, bool backup, string workingPath) {
            // Forwards with isStatic false, so an adapter loaded from an XML string runs the
            // background threads.
            return Load(scenarioElement, backup, workingPath, false);
        }

        // Returns a space time world state model given the root xml element of a
        // scenario.act xml file.
        private static SpaceTimeDataAdapterImpl Load(XmlElement scenarioElement, bool backup, string workingPath, bool isStatic) {
            // The root node has no adapter and no name. FindChild on it is how every top-level
            // node id is resolved.
            SpaceTimeNode rootNode=new SpaceTimeNodeImpl(null,null,true);
            // The constructor starts the background threads here, before any node exists.
            SpaceTimeDataAdapterImpl adapter=new SpaceTimeDataAdapterImpl(rootNode, workingPath, isStatic);

	    // Working path
	    adapter.WorkingPath = workingPath;

            // Held through node creation and PostLoadInitialization, so threads or callers that
            // take myLock wait until the adapter is fully initialised.
            lock(adapter.myLock) {
                // Perform loading.
                try {
		    // Get the DTD and XSD paths
	            adapter._dtdPath = scenarioElement.OwnerDocument.DocumentType.SystemId;
		    // Also get the xsd path
		    adapter._xsdPath = scenarioElement.GetAttribute("noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance");

                    // Create property definitions.
                    XmlNodeList pdefList=scenarioElement.SelectNodes("//pdef | //epdef");
                    // The descendant searches find pdef and epdef elements anywhere in the
                    // document and return them in document order. The element name then chooses
                    // between the node and edge definition lists.
                    for(int i=0;i<pdefList.Count;i++) {
                        XmlNode pdefNode=pdefList.Item(i);
                        string id=GetXmlNodeValue(pdefNode.Attributes.GetNamedItem(XMLATTR_ID));
                        string type=GetXmlNodeValue(pdefNode.Attributes.GetNamedItem(XMLATTR_TYPE));
                        string label=GetXmlNodeValue(pdefNode.Attributes.GetNamedItem(XMLATTR_LABEL));
		        string category=null;
		        if(pdefNode.Attributes.GetNamedItem(XMLATTR_CATEGORY)!=null) {
			    category=GetXmlNodeValue(pdefNode.Attributes.GetNamedItem(XMLATTR_CATEGORY));
		        }
		        bool hidden = false;
		        if(pdefNode.Attributes.GetNamedItem(XMLATTR_HIDDEN)!=null) {
			    // Boolean.Parse accepts "true" or "false" in any case; other text throws a
			    // FormatException, which is not caught by the XmlException handler.
			    hidden=Boolean.Parse(GetXmlNodeValue(pdefNode.Attributes.GetNamedItem(XMLATTR_HIDDEN)));
		        }
		        string editable = null;
		        if(pdefNode.Attributes.GetNamedItem(XMLATTR_EDITABLE)!=null) {
			    editable=GetXmlNodeValue(pdefNode.Attributes.GetNamedItem(XMLATTR_EDITABLE));
		        }
		        string serviceCat = GetXmlNodeValue(pdefNode.Attributes.GetNamedItem(XMLATTR_SERVICE_CATEGORY));
                        XmlNodeList allowedValuesNodes=pdefNode.SelectNodes(XMLELEM_VALUE);
                        int numAllowedValues=allowedValuesNodes.Count;
                        string[] allowedValues=null;
                        // With no value children, allowedValues stays null rather than an empty
                        // array, and SaveToDocument writes no value elements for such a
                        // definition.
                        if(numAllowedValues>0) {
                            allowedValues=new string[numAllowedValues];
                            for(int v=0;v<numAllowedValues;v++) {
                                allowedValues[v]=allowedValuesNodes[v].InnerText.Trim();
                            }
                        }
                        if(XMLELEM_PDEF.Equals(pdefNode.Name)) {
                            adapter._propertyDefs.Add(new SpaceTimeNodePropertyDefImpl(id,type,label,category,hidden, editable, serviceCat, allowedValues));
                        } else if(XMLELEM_EPDEF.Equals(pdefNode.Name)) {
                            adapter._edgePropertyDefs.Add(new SpaceTimeNodePropertyDefImpl(id,type,label,category,hidden, editable, serviceCat, allowedValues));
                        }
                    }
                    // Create property associations.
                    XmlNodeList assocList=scenarioElement.SelectNodes("//assoc");
                    // Associations are kept in document order. The association lookups return the
                    // first match, so an earlier assoc wins over a later one with the same
                    // requestPref.
                    for(int i=0;i<assocList.Count;i++) {
                        XmlNode assocNode=assocList.Item(i);
                        string prop=GetXmlNodeValue(assocNode.Attributes.GetNamedItem(XMLATTR_ROOMP));
                        string weightName=GetXmlNodeValue(assocNode.Attributes.GetNamedItem(XMLATTR_REQUESTWEIGHT));
                        string name=GetXmlNodeValue(assocNode.Attributes.GetNamedItem(XMLATTR_REQUESTPREF));
                        string assocType=GetXmlNodeValue(assocNode.Attributes.GetNamedItem(XMLATTR_ASSOCTYPE));
                        adapter._associations.Add(new SpaceTimeNodeAssociationImpl(prop,weightName,name,assocType));
                    }
                    // Create nodes
                    XmlNodeList nodeList=scenarioElement.SelectNodes("//node");
                    // Nodes are created in document order. A node's isA parent must already exist
                    // when its element is reached; otherwise the node is attached to the root.
                    // SaveNodeChildren writes parents before children, which keeps this order on
                    // reload.
                    for(int i=0;i<nodeList.Count;i++) {
                        XmlNode node=nodeList.Item(i);
                        CreateNode(node,adapter);
                    }
                } catch(XmlException e) {
                    System.Console.Error.Write("Could not load data: "+e.Message);
                    return null;
                }
		
	        // Initialize the post-loading properties
	        adapter.PostLoadInitialization(backup);
            }
            // With an XmlException the method returns null from inside the lock, and
            // PostLoadInitialization is not run.
            return adapter;
        }

        // Creates a node from XmlElement and saves it into the data model.  If a node
        // with the same id is present in the data model, the node is replaced.
        // CAUTION: Node replacement may have side effects.
        // Returns the new SpaceTimeNode representation.
        private static SpaceTimeNode CreateNode(XmlNode nodeElem,SpaceTimeDataAdapterImpl dataAdapter) {
            string elementName=nodeElem.Name;
            // Any element other than node gives null, which the string overload of CreateNode
            // returns to its caller.
            if(!XMLELEM_NODE.Equals(elementName)) {
                return null;
            }
            string id=GetXmlNodeValue(nodeElem.Attributes.GetNamedItem(XMLATTR_ID));
            string active=GetXmlNodeValue(nodeElem.Attributes.GetNamedItem(XMLATTR_ACTIVE));
	    string shownInGuiStr = GetXmlNodeValue(nodeElem.Attributes.GetNamedItem(XMLATTR_SHOWN_IN_GUI),STR_DEFAULT);
            // When the id already exists, the same object is released and then refilled. It is
            // re-attached at its old index under the isA parent, so its position among its
            // siblings is kept. The active attribute affects only newly created nodes.
            SpaceTimeNode node=dataAdapter.GetNodeById(id);
            int parentIndex=-1;
            if(node!=null) {
                // Note: Keep pointer to node, so that the soon-to-be-orphaned node continues
                // to exist if another object still refers to it.
                parentIndex=node.GetParentIndex();
                node.Release();
            } else {
                // The constructor with the active flag is used only when the attribute is present;
                // its text must parse with Boolean.Parse.
                if(active!=null) {
                    // An inactive node must be represented by a new object;
                    node=new SpaceTimeNodeImpl(dataAdapter,id,Boolean.Parse(active));
                } else {
                    // We already checked existence; skip checks
                    node=new SpaceTimeNodeImpl(dataAdapter,id);
                }
            }
	    // Set shownInGui attribute
	    node.ShownInGUI = shownInGuiStr;
            // Stays false unless an isA edge names a parent that exists, and a false value
            // attaches the node to the root.
            bool hierarchyFound=false;
            XmlNodeList childList=nodeElem.ChildNodes;
            for(int i=0;i<childList.Count;i++) {
                XmlNode child=childList.Item(i);
                string childName=child.Name;
                // Children are dispatched on name: edge, p and slotlist. Every other child element
                // is ignored.
                if(XMLELEM_EDGE.Equals(childName)) {
                    string type=GetXmlNodeValue(child.Attributes.GetNamedItem(XMLATTR_TYPE));
                    string target=GetXmlNodeValue(child.Attributes.GetNamedItem(XMLATTR_TO));
                    SpaceTimeEdge edge=new SpaceTimeEdgeImpl(target,type);
                    XmlNodeList edgeChildList=child.ChildNodes;
                    for(int j=0;j<edgeChildList.Count;j++) {
                        XmlNode edgeChild=edgeChildList.Item(j);
                        string edgeChildName=edgeChild.Name;
                        if(XMLELEM_EP.Equals(edgeChildName)) {
                            SpaceTimeProperty property=LoadProperty(dataAdapter,edgeChild);
                            edge.AddProperty(property);
                        }
                    }
                    // An isA edge becomes the node's ParentEdge and is not added to its edge list.
                    // If the parent is not found, that edge is dropped and the node is attached at
                    // the top level.
                    if(type!=null && type.Equals(XMLATTRVAL_ISA)) {
                        // Parent edge, add node into tree.
                        SpaceTimeNode parentNode=dataAdapter._rootNode.FindChild(target);
                        if(parentNode!=null) {
                            // Attach to data model.
                            if(parentIndex>=0) {
                                // parentIndex is at least zero only for a node being replaced,
                                // which puts it back in its former position.
                                parentNode.AddChildAt(node,parentIndex);
                            } else {
                                parentNode.AddChild(node);
                            }
			    node.ParentEdge=edge;
			    hierarchyFound=true;
                        }
                    } else {
                        // Every non-isA edge, including assignTo and fixTo, goes into the node's
                        // edge list together with its ep properties.
                        node.AddEdge(edge);
                    }
                } else if(XMLELEM_P.Equals(childName)) {
                    // Properties are appended in document order; LoadProperty handles the value
                    // parsing.
                    SpaceTimeProperty property=LoadProperty(dataAdapter,child);
                    node.AddProperty(property);
                } else if(XMLELEM_SLOTLIST.Equals(childName)) {
                    XmlNodeList slotList=child.ChildNodes;
                    foreach(XmlNode slotNode in slotList) {
                        // Fetch slot fields.
                        int fCost=Int32.Parse(slotNode.Attributes[XMLATTR_FCOST].Value);
                        int sCost=Int32.Parse(slotNode.Attributes[XMLATTR_SCOST].Value);
                        double probability=Double.Parse(slotNode.Attributes[XMLATTR_PROB].Value);
                        long start=Int64.Parse(slotNode.Attributes[XMLATTR_START].Value);
                        // Construct slot.
                        TimeSlotImpl slot=new TimeSlotImpl(sCost,fCost,probability,start);
                        // The slot records its node's id as its room, which UpdateTimeSlots later
                        // uses to find the node again.
                        slot.Room=id;
                        // Add into node.
                        ((SpaceTimeNodeImpl)node).UpdateTimeSlot(slot);
                    }
                }
            }
            // If node had no parent, make it a top-level node.
            if(!hierarchyFound) {
                dataAdapter._rootNode.AddChild(node);
            }
	    // Set only after the node has been completely built and attached.
	    node.DefaultRulesAllowed = true;
            return node;
        }

	// Create a node, given the XML
        public SpaceTimeNode CreateNode(String xml) {
		try {
			XmlDocument doc = new XmlDocument();
			// No DTD or external entity is resolved while the fragment is parsed.
			doc.XmlResolver = null;
			doc.LoadXml(xml);
			XmlElement nodeElem = doc.DocumentElement;

        		// Runs without taking myLock, so it can overlap with background scoring or
        		// backups.
        		SpaceTimeNode node = CreateNode(nodeElem, this);
			if(node == null) {
				return null;
			}

			// Listeners hear WorldStateNodeAdded only after a successful creation. Any exception,
			// including one from a listener, makes the method return null.
			foreach(ChangeListener change in _changeListeners) {
				change.WorldStateNodeAdded(node);
			}

        		return node;
		} catch(Exception) {
			// If there was an error, return null
			return null;
		}
	}

        public static SpaceTimeProperty LoadProperty(SpaceTimeDataAdapterImpl dataAdapter,XmlNode propertyElem) {
            // Missing attributes give null, which leaves priority at its default and the default
            // flag unchanged.
            string type=GetXmlNodeValue(propertyElem.Attributes.GetNamedItem(XMLATTR_TYPE));
            string priority=GetXmlNodeValue(propertyElem.Attributes.GetNamedItem(XMLATTR_PRIORITY));
            string isDefault=GetXmlNodeValue(propertyElem.Attributes.GetNamedItem(XMLATTR_DEFAULT));
            // Initialize property.
            SpaceTimeProperty property=new SpaceTimePropertyImpl(type);
            // The definition is attached before the value is parsed. An undefined type leaves it
            // null.
            SpaceTimeNodePropertyDef propertyDef=dataAdapter.GetPropertyDefinition(type);
            ((SpaceTimePropertyImpl)property).SetPropertyDefinition(propertyDef);
            // Ascertain basic type of property and pull property information based on it.
            string valueType=dataAdapter.GetPropertyValueType(type);
            // An undefined property type returns here with only its type set; the priority and
            // default attributes are not read.
            if(valueType==null) {
                System.Console.Error.WriteLine("No property definition exists for property "+type);
                return property;
            }
            // Check for unknown or absent literal values
            string propVal=propertyElem.InnerText.Trim();
            // The literals "unknown" and "absent" are stored as strings whatever the declared
            // type, so an int property can still read as unknown.
            if(propVal!=null && (propVal.Equals("unknown") || propVal.Equals("absent"))) {
                property.SetStringValue(propVal);
            } else {
                // Check if it is a literal integer value
                if("int".Equals(valueType)) {
                    if(propVal!=null && propVal.Length>0) {
                        try {
                            // An unparsable number is reported on standard error and leaves the
                            // property without a value.
                            property.SetIntValue(Int32.Parse(propVal));
                        } catch(Exception) {
                            System.Console.Error.WriteLine("Integer property "+type+" could not be interpreted as an integer.");
                        }
                    }
                // Else, check if it is a literal integer value for money
                } else if("money".Equals(valueType)) {
                    if(propVal!=null && propVal.Length>0) {
                        try {
                            // Money values are parsed as Int32 like ints but stored through
                            // SetMoneyValue, so "12.50" fails and is reported.
                            property.SetMoneyValue(Int32.Parse(propVal));
                        } catch(Exception) {
                            System.Console.Error.WriteLine("Integer property "+type+" could not be interpreted as an integer.");
                        }
                    }
		// Check if it is a literal string
	        } else if("str".Equals(valueType)) {
		    if(propVal!=null && propVal.Length>0) {
			// Empty text leaves a str property without a value rather than setting it to an empty
			// string.
			property.SetStringValue(propVal);
		    }
                // Else, look for sub-elements defining functions
                } else if("plf".Equals(valueType)) {
                    // Run through all sub nodes.
                    XmlNodeList nodeList=propertyElem.ChildNodes;
                    int nodeListLength=nodeList.Count;
                    // Only the first plf child is used; the break ends the search.
                    for(int i=0;i<nodeListLength;i++) {
                        XmlNode subNode=nodeList.Item(i);
                        string nodeName=subNode.Name;
                        if(XMLELEM_PLF.Equals(nodeName)) {
                            // Process PLF element.
                            CertainPlf plf=LoadCertainPlf(subNode);
			    // Check if this is a resource limit, start time preference, or duration
			    // preference, in which case, we need to set the linear function accordingly
			    string associationType = dataAdapter.GetPropertyAssociationType(type);
			    // Resource limit by default
			    int funcType = 3;
			    // The function kind depends on the property's association type: start selects 4,
			    // duration selects 5, and anything else, including no association, keeps 3.
			    if(associationType!=null) {
				if(associationType.Equals("start")) {
				    funcType = 4;
				} else if(associationType.Equals("duration")) {
				    funcType = 5;
				}
			    }
                            property.SetCertainPlf(plf, funcType);
                            break;
                        }
                    }
                }
            }
	    // Process PLFS and PUDs.
            object plfOrPud=LoadPlfPudProperties(propertyElem);
            // Matching is on the exact runtime type, so only these three classes are stored. Any
            // other object returned from LoadPlfPudProperties is ignored.
            if(plfOrPud!=null) {
                System.Type plfOrPudType=plfOrPud.GetType();
                if(plfOrPudType.Equals(typeof(YUncertainPlfImpl))) {
                    property.SetYUncertainPlf((YUncertainPlf)plfOrPud);
                } else if(plfOrPudType.Equals(typeof(UncertainPlfImpl))) {
                    property.SetUncertainPlf((UncertainPlf)plfOrPud);
                } else if(plfOrPudType.Equals(typeof(UncertaintyDistributionDataImpl))) {
                    property.SetUncertaintyData((UncertaintyDistributionData)plfOrPud);
                }
            }
	    // Process priority
	    if(priority!=null) {
		// Int32.Parse throws on non-numeric text. An absent priority becomes maxPriority + 1,
		// which CreatePropertyElem leaves out when saving, so the attribute stays absent across a
		// round trip.
		property.Priority = Int32.Parse(priority);
	    } else {
		property.Priority = dataAdapter.GetParameters().maxPriority+1;
	    }
	    // Process default flag
            if(isDefault!=null) {
		property.IsDefault = Boolean.Parse(isDefault);
	    }
            return property;
        }

        // Load a plf from a plf xml element
        public static CertainPlf LoadCertainPlf(XmlNode plfElement) {
	    // The function is first read as y-uncertain and then converted; the cast requires
	    // LoadYUncertainPlf to return a YUncertainPlfImpl.
	    YUncertainPlf yPlf = LoadYUncertainPlf(plfElement);
	    return ((YUncertainPlfImpl)yPlf).ConvertToCertainPlf();
        }

	// Load a YUncertainPLF from a plf xml element
        public static YUncertainPlf LoadYUncertainPlf(XmlNode yplfElement) {
            XmlNodeList nodeList=yplfElement.ChildNodes;
            int numNodes=nodeList.Count;
            // Children are read as position pairs, an x value and then a y value, and an odd
            // trailing child is dropped. Example: 5 children give 4, which form two points.
            numNodes-=numNodes%2;
            // Lists for storing the data.
            ArrayList x=new ArrayList();
            ArrayList y=new ArrayList();
            // Run through all nodes to get data.
            for(int i=0;i<numNodes;i+=2) {
                XmlNode v1Node=nodeList.Item(i);
                XmlNode v2Node=nodeList.Item(i+1);
                // Parsed with the current culture, matching the way CreateLinearFunctionElement
                // writes numbers by string concatenation.
                double xvalue=double.Parse(v1Node.InnerText);
                UncertaintyDistributionData yvalue=null;
                XmlNode pudNode=v2Node.SelectSingleNode(XMLELEM_PUD);
                if(pudNode!=null) {
                    yvalue=LoadUncertaintyData(pudNode);
                } else { // Single valued
                    // A y value without a nested pud is a single value built from its trimmed
                    // text.
                    yvalue=new UncertaintyDistributionDataImpl(v2Node.InnerText.Trim());
                }
                x.Add((double)xvalue);
                y.Add(yvalue);
            }
            return new YUncertainPlfImpl(x,y);
        }

        // Loads a UPLF from an xml description
        public static UncertainPlf LoadUncertainPlf(XmlNode uplfElement) {
            // Every child must carry a prob attribute and a plf child. A missing attribute makes
            // float.Parse throw on null, and a missing plf makes LoadYUncertainPlf throw.
            XmlNodeList nodeList=uplfElement.ChildNodes;
            int numSegments=nodeList.Count;
            // Lists for storing the data.
            ArrayList probs=new ArrayList();
            ArrayList yPlfs=new ArrayList();
            // Run through all nodes to get data.
            for(int i=0;i<numSegments;i++) {
                XmlNode currPlfNode=nodeList.Item(i);
                float probability=float.Parse(GetXmlNodeValue(currPlfNode.Attributes.GetNamedItem(XMLATTR_PROB)));
                XmlNode yplfNode=currPlfNode.SelectSingleNode(XMLELEM_PLF);
                YUncertainPlf yplf=LoadYUncertainPlf(yplfNode);
                probs.Add((float)probability);
                yPlfs.Add(yplf);
            }
            return new UncertainPlfImpl(probs,yPlfs);
        }

	// Load the probability density from the XML element
        private static UncertaintyDistributionData LoadUncertaintyData(XmlNode pudElement) {
            // Only piece children are read. A piece whose prob is missing or does not parse is
            // skipped, so the result can hold fewer items than the element has pieces, or none.
            ArrayList items=new ArrayList();
            ArrayList pieceNodes=new ArrayList();

            foreach(XmlNode n in pudElement.ChildNodes) {
                if(n.Name.Equals(XMLELEM_PIECE)) { 
                    pieceNodes.Add(n);
                }
            }

            foreach(XmlNode pieceElement in pieceNodes) {
                try {
                    float uncertainty=float.Parse(GetXmlNodeValue(pieceElement.Attributes.GetNamedItem(XMLATTR_PROB)));
                    string low=GetXmlNodeValue(pieceElement.Attributes.GetNamedItem(XMLATTR_LOW));
                    string high=GetXmlNodeValue(pieceElement.Attributes.GetNamedItem(XMLATTR_HIGH));
                    string nominal=GetXmlNodeValue(pieceElement.Attributes.GetNamedItem(XMLATTR_NOMINAL));
                    items.Add(new ItemImpl(uncertainty,low,high,nominal));                    
                } catch (Exception) {                    
                    // Unable to construct item from the given data.
                }

            }
            return new UncertaintyDistributionDataImpl(items);
        }

	// Load a plf or a pud, which are properties of the element
	// we are trying to load
        private static object LoadPlfPudProperties(XmlNode propertyElement) {
            // Only the first pud or plf child is considered. A pud whose first piece contains a
            // plf is read as an uncertain function and any other pud as a distribution; a pud with
            // no piece gives null.
            XmlNode pudOrPlfNode=null;
            XmlNodeList childrenNodes=propertyElement.ChildNodes;
            // Find components.
            foreach(XmlNode node in childrenNodes) {
                if(node.Name.Equals(XMLELEM_PUD) || node.Name.Equals(XMLELEM_PLF)) {
                    pudOrPlfNode=node;
                    break;
                }
            }
            if(pudOrPlfNode==null) {
                return null;
            }
            if(pudOrPlfNode.Name.Equals(XMLELEM_PUD)) {
                XmlNode pieceNode=pudOrPlfNode.SelectSingleNode(XMLELEM_PIECE);
                if(pieceNode!=null) {
                    if(pieceNode.SelectSingleNode(XMLELEM_PLF)!=null) {
                        return LoadUncertainPlf(pudOrPlfNode);
                    } else {
                        return LoadUncertaintyData(pudOrPlfNode);
                    }
                }
                return null;
            } else {
                // A plf gives a certain function when the conversion succeeds, and otherwise the
                // y-uncertain function itself.
                YUncertainPlfImpl yplf=(YUncertainPlfImpl)LoadYUncertainPlf(pudOrPlfNode);
                CertainPlf plf=yplf.ConvertToCertainPlf();
                if(plf!=null) {
                    return plf;
                } else {
                    return yplf;
                }
            }
        }

        // Saves the SpaceTimeNodeImpl root node to the given file.
        public void Save(string filename) {
            // Same as SaveToFile with both fix flags off, writing only local properties.
            Save(filename,false);
        }

        // Saves the SpaceTimeNodeImpl root node to the given file.
        public void Save(string filename,bool restoreOriginal) {
            SaveToFile(filename,false,false);
        }

        // Saves the scenario tree to a backup directory with auxiliary orders files.
        public void SaveBackup() {
	    // Takes myLock so the backup cannot run while the tree is being loaded, scored or changed
	    // by rules.
	    lock(myLock) {
		SaveBackupHelper();
	    }
	}

	// Saves the scenario tree to a backup directory with auxiliary orders files without locking
        public void SaveBackupHelper() {
	    // Reset
	    _backupRequired = false;

	    // The flag is cleared through the field, not the property, so LastBackupRequestTime is
	    // unchanged. Vendors and orders are saved first, then the world state, then the bump
	    // function, all under /save where LoadBackup reads them.
	    SpaceTime.DataModel.VendorOrders.VendorOrdersLoader.Backup(GetVendorsManager(), GetOrdersManager(), _workingPath);
	    SaveToFile(_workingPath+"/save/worldstate.stp",false,false);
	    SaveBumpingPenaltyFunction(_workingPath + BUMP_FUNCTION_FILE_BACKUP);
        }

        // Saves the scenario into the stp file, with the option of fixing all assigned or unassigned nodes.
        public void SaveToFile(string filename, bool fixAssigned, bool fixUnassigned) {
            SaveToFile(filename,fixAssigned,fixUnassigned,false);
        }

        // Saves the scenario into the stp file, with the option of fixing all assigned or unassigned nodes.
        public void SaveToFile(string filename,bool fixAssigned,bool fixUnassigned,bool restoreOriginal) {
            // An IOException is swallowed and nothing is written. Other exceptions, such as an
            // access-denied error, propagate to the caller.
            XmlDocument doc=SaveToDocument(fixAssigned,fixUnassigned,false);
            try {
                doc.Save(filename);
            } catch(IOException) {
                // Unable to save.
            }
        }

        // Saves the scenario into the stp file.  If associated properties exist in sub
        // nodes, the properties are inherited so the resultant
        public void SaveInheritedStpToFile(string filename, bool fixAssigned, bool fixUnassigned) {
            SaveInheritedStpToFile(filename,fixAssigned,fixUnassigned,false);
        }

        // Saves the scenario into the stp file.  If associated properties exist in sub
        // nodes, the properties are inherited so the resultant
        public void SaveInheritedStpToFile(string filename, bool fixAssigned, bool fixUnassigned, bool restoreOriginal) {
            // Passing true makes SaveNode write every property visible through inheritance on each
            // node, not only local ones.
            XmlDocument doc=SaveToDocument(fixAssigned,fixUnassigned,true);
            try {
                doc.Save(filename);
            } catch(IOException) {
                // Unable to save.
            }
        }

        // Saves the scenario into a string.
        public string SaveAsString(bool fixAssigned,bool fixUnassigned) {
            return SaveAsString(fixAssigned,fixUnassigned,false);
        }

        // Saves the scenario into a string.
        public string SaveAsString(bool fixAssigned,bool fixUnassigned,bool restoreOriginal) {
            // Returns null only when saving to the string writer raises an IOException.
            XmlDocument doc=SaveToDocument(fixAssigned,fixUnassigned,false);
            try {
                StringWriter strw=new StringWriter();
                doc.Save(strw);
                string ret=strw.ToString();
                strw.Close();
                return ret;
            } catch(IOException) {
                // Unable to save.
            }
            return null;
        }

        // Saves the scenario into a string, returning the xml representing the node.
        public String GetNodeXml(String nodeId) {
            return GetNodeXml(nodeId,false);
        }

        // Saves the scenario into a string, returning the xml representing the node.
        public String GetNodeXml(String nodeId,bool restoreOriginal) {
            // Returns null for an unknown id. The element is never appended to the document, but
            // WriteTo can still serialise it, producing indented XML for this single node.
            SpaceTimeNode node=GetNodeById(nodeId);
            if(node==null) {
                return null;
            }
            XmlDocument doc=new XmlDocument();
            XmlElement nodeElem=doc.CreateElement(XMLELEM_NODE);
            SetXmlNodeAttribute(nodeElem,XMLATTR_ID,nodeId);
            SaveNode(nodeElem,node,false,false,false);
            try {
                StringWriter strw=new StringWriter();
                XmlTextWriter ret=new XmlTextWriter(strw);
                ret.Formatting=Formatting.Indented;
                nodeElem.WriteTo(ret);
                string xml=strw.ToString();
                ret.Close();
                strw.Close();
                return xml;
            } catch(IOException) {
                // Caused by unable to create xml from node, which should not happen.
            }
            return null;
        }

        private XmlDocument SaveToDocument(bool fixAssigned,bool fixUnassigned,bool propageteInheritedProps) {
            XmlDocument doc=new XmlDocument();
            // The DOCTYPE reuses the system id captured at load; its root name is scenario.
            XmlDocumentType docType=doc.CreateDocumentType("scenario",null,_dtdPath,null);
            doc.AppendChild(docType);
            XmlElement rootNode=doc.CreateElement(XMLELEM_SCENARIO);
            rootNode.SetAttribute("xmlns:xsi","http://www.w3.org/2001/XMLSchema-instance");
	    // The three-argument SetAttribute places noNamespaceSchemaLocation in the XML Schema
	    // instance namespace, which serialises with the xsi prefix declared on the line above.
	    rootNode.SetAttribute("noNamespaceSchemaLocation","http://www.w3.org/2001/XMLSchema-instance",_xsdPath);
            doc.AppendChild(rootNode);
            // Save property definitions.		
            int propDefSize=_propertyDefs.Count;
            // Optional fields are written only when present. hidden is written only when true, so
            // an absent attribute and false both load back as false.
            for(int i=0;i<propDefSize;i++) {
                SpaceTimeNodePropertyDef propDef=(SpaceTimeNodePropertyDef)_propertyDefs[i];
                XmlElement propDefNode=doc.CreateElement(XMLELEM_PDEF);
                SetXmlNodeAttribute(propDefNode,XMLATTR_ID,propDef.Id);
                SetXmlNodeAttribute(propDefNode,XMLATTR_TYPE,propDef.Type);                                
                if(propDef.Label!=null) {
                    SetXmlNodeAttribute(propDefNode,XMLATTR_LABEL,propDef.Label);
                }
		if(propDef.Category!=null) {
		    SetXmlNodeAttribute(propDefNode,XMLATTR_CATEGORY,propDef.Category);
		}
		if(propDef.ServiceCategory!=null) {
		    SetXmlNodeAttribute(propDefNode,XMLATTR_SERVICE_CATEGORY,propDef.ServiceCategory);
		}
		if(propDef.IsHidden) {
		    SetXmlNodeAttribute(propDefNode,XMLATTR_HIDDEN,propDef.IsHidden+"");
		}
		if(propDef.IsEditable!=null) {
		    SetXmlNodeAttribute(propDefNode,XMLATTR_EDITABLE,propDef.IsEditable);
		}
                string[] allowedValues=propDef.GetAllowedValues();
                if(allowedValues!=null) {
                    for(int j=0;j<allowedValues.Length;j++) {
                        XmlElement valueElem=doc.CreateElement(XMLELEM_VALUE);
                        valueElem.InnerText=allowedValues[j];
                        propDefNode.AppendChild(valueElem);
                    }
                }
                rootNode.AppendChild(propDefNode);
            }
            // Save edge property definitions.
            int edgePropDefSize=_edgePropertyDefs.Count;
            // Edge definitions are written with only their id and type, so other fields read for
            // them at load time are not written back.
            for(int i=0;i<edgePropDefSize;i++) {
                SpaceTimeNodePropertyDef propDef=(SpaceTimeNodePropertyDef)_edgePropertyDefs[i];
                XmlElement propDefNode=doc.CreateElement(XMLELEM_EPDEF);
                SetXmlNodeAttribute(propDefNode,XMLATTR_ID,propDef.Id);
                SetXmlNodeAttribute(propDefNode,XMLATTR_TYPE,propDef.Type);
                rootNode.AppendChild(propDefNode);
            }
            // Save property association definitions.
            int numAssocs=_associations.Count;
            for(int i=0;i<numAssocs;i++) {
                SpaceTimeNodeAssociation assoc=(SpaceTimeNodeAssociation)_associations[i];
                XmlElement assocNode=doc.CreateElement(XMLELEM_ASSOC);
                SetXmlNodeAttribute(assocNode,XMLATTR_ROOMP,assoc.Prop);
                SetXmlNodeAttribute(assocNode,XMLATTR_REQUESTPREF,assoc.RequestPref);
                SetXmlNodeAttribute(assocNode,XMLATTR_REQUESTWEIGHT,assoc.RequestWeight);
                SetXmlNodeAttribute(assocNode,XMLATTR_ASSOCTYPE,assoc.AssocType);
                rootNode.AppendChild(assocNode);
            }
            // Definitions and associations come first, so on reload they exist before any node
            // property looks them up.
            SaveNodeChildren(rootNode,rootNode,_rootNode,fixAssigned,fixUnassigned,propageteInheritedProps);
            return doc;
        }

        // Saves the children of given xml document node.
        private void SaveNodeChildren(XmlElement elem,XmlElement rootElem,SpaceTimeNode node,
                bool fixAssigned,bool fixUnassigned,bool propageteInheritedProps) {
            // Each node element is appended directly under the scenario element, in pre-order, so
            // parents always come before their children. The hierarchy is carried only by isA
            // edges, not by nesting.
            int numChildren=node.GetChildrenCount();
            for(int i=0;i<numChildren;i++) {
                SpaceTimeNode child=node.GetChild(i);
                XmlElement xmlChild=rootElem.OwnerDocument.CreateElement(XMLELEM_NODE);
                SaveNode(xmlChild,child,fixAssigned,fixUnassigned,propageteInheritedProps);
                rootElem.AppendChild(xmlChild);
                SaveNodeChildren(xmlChild,rootElem,child,fixAssigned,fixUnassigned,propageteInheritedProps);
            }
        }

        // Saves the attributes and children of the given node into the given xml element.
        private void SaveNode(XmlElement elem,SpaceTimeNode node,bool fixAssigned,bool fixUnassigned,bool propageteInheritedProps) {
            // Writes the id, an optional shownInGui and active attribute, the isA edge, any
            // synthesised fixTo edge, properties, slots and edges, in that order.
            XmlDocument doc=elem.OwnerDocument;
            SetXmlNodeAttribute(elem,XMLATTR_ID,node.Name);
            // shownInGui is written only for leaf room nodes other than the room node itself.
            if(node.IsA(NODEID_ROOM) && node.GetChildrenCount()==0 && !NODEID_ROOM.Equals(node.Name)) {
                SetXmlNodeAttribute(elem,XMLATTR_SHOWN_IN_GUI,node.ShownInGUI);
            }
            // The active attribute is written only when the loaded element had one, so a file
            // without it stays without it.
            if(!((SpaceTimeNodeImpl)node).ActiveAttrAbsent) {
                SetXmlNodeAttribute(elem,XMLATTR_ACTIVE,node.Active+"");
            }
            SpaceTimeEdge parentEdge=node.ParentEdge;
            // The isA edge is written with just its target and type; any properties the parent
            // edge holds are not written.
            if(parentEdge!=null) {
                XmlElement parentEdgeElem=doc.CreateElement(XMLELEM_EDGE);
                SetXmlNodeAttribute(parentEdgeElem,XMLATTR_TO,parentEdge.Target);
                SetXmlNodeAttribute(parentEdgeElem,XMLATTR_TYPE,XMLATTRVAL_ISA);
                elem.AppendChild(parentEdgeElem);
            }
            // Print out default fixed edges
            if(fixUnassigned && node.GetChildrenCount()==0) {
                // Searches upwards through the ancestors; only leaves under the request node
                // qualify.
                SpaceTimeNode p=node.Parent;
                while(p!=null) {
                    if(NODEID_REQUEST.Equals(p.Name)) {
                        SpaceTimeEdge fixToEdge=node.GetEdge(XMLATTRVAL_FIXTO);
                        SpaceTimeEdge assignToEdge=node.GetEdge(XMLATTRVAL_ASSIGNTO);
                        // An event that already has an assignTo or fixTo edge keeps it and gets no
                        // synthetic edge.
                        if(assignToEdge!=null || fixToEdge!=null) {
                            break;
                        }
                        XmlElement grassEdgeElem=doc.CreateElement(XMLELEM_EDGE);
                        SetXmlNodeAttribute(grassEdgeElem,XMLATTR_TO,NODEID_GRASS);
                        SetXmlNodeAttribute(grassEdgeElem,XMLATTR_TYPE,XMLATTRVAL_FIXTO);
                        elem.AppendChild(grassEdgeElem);
                        XmlElement startEdgeElem=doc.CreateElement(XMLELEM_EP);
                        SetXmlNodeAttribute(startEdgeElem,XMLATTR_TYPE,XMLATTRVAL_FIXEDSTART);
                        // The synthetic edge fixes the event to the grass node, with fixedStart
                        // set to the scenario start and fixedDuration set to the literal 3600.
                        startEdgeElem.AppendChild(doc.CreateTextNode(GetScenarioStart()+""));
                        grassEdgeElem.AppendChild(startEdgeElem);
                        XmlElement durationEdgeElem=doc.CreateElement(XMLELEM_EP);
                        SetXmlNodeAttribute(durationEdgeElem,XMLATTR_TYPE,XMLATTRVAL_FIXEDDURATION);
                        durationEdgeElem.AppendChild(doc.CreateTextNode("3600"));
                        grassEdgeElem.AppendChild(durationEdgeElem);
                        break;
                    }
                    SpaceTimeNode parent=p.Parent;
                    p=parent;
                }
            }
            // Print attributes.
            if(propageteInheritedProps) {
                // In inherited mode, each name from GetPropertyNames is resolved with
                // node.GetProperty, so an ancestor's property is copied into this node's element.
                DMArrayList propertyNames=node.GetPropertyNames();
                DMEnumerator enumerator=propertyNames.GetEnumerator();
                while(enumerator.MoveNext()) {
                    SpaceTimeProperty nodeProperty=node.GetProperty((string)enumerator.Current());
                    elem.AppendChild(CreatePropertyElem(XMLELEM_P,elem,nodeProperty,doc,fixAssigned,fixUnassigned));
                }
            } else {
                int numProperties=node.GetLocalPropertyCount();
                for(int i=0;i<numProperties;i++) {
                    SpaceTimeProperty nodeProperty=node.GetLocalProperty(i);
                    elem.AppendChild(CreatePropertyElem(XMLELEM_P,elem,nodeProperty,doc,fixAssigned,fixUnassigned));
                }
            }
            // Print slot information.
            if(node.TimeSlotsCount()!=0) {
                // Each slot is written with the same four attributes that CreateNode requires when
                // reading it back.
                XmlElement slotElem=doc.CreateElement(XMLELEM_SLOTLIST);
                for(int i=0;i<node.TimeSlotsCount();i++) {
                    TimeSlot ts=node.TimeSlotAt(i);
                    XmlElement slot=doc.CreateElement(XMLELEM_SLOT);
                    SetXmlNodeAttribute(slot,XMLATTR_FCOST,ts.fCost+"");
                    SetXmlNodeAttribute(slot,XMLATTR_SCOST,ts.sCost+"");
                    SetXmlNodeAttribute(slot,XMLATTR_PROB,ts.Probability+"");
                    SetXmlNodeAttribute(slot,XMLATTR_START,ts.Start+"");
                    slotElem.AppendChild(slot);
                }
                elem.AppendChild(slotElem);
            }
            // Print edges.
            int numEdges=node.GetEdgeCount();
            for(int i=0;i<numEdges;i++) {
                SpaceTimeEdge nodeEdge=node.GetEdgeAt(i);
                string type=nodeEdge.Type;
                XmlElement edgeElem=doc.CreateElement(XMLELEM_EDGE);
                SetXmlNodeAttribute(edgeElem,XMLATTR_TO,nodeEdge.Target);
                if(type!=null) {
                    // With fixAssigned, assignTo edges are written as fixTo. Their assignedStart
                    // and assignedDuration properties are renamed in CreatePropertyElem.
                    if(fixAssigned && type.Equals(XMLATTRVAL_ASSIGNTO)) {
                        SetXmlNodeAttribute(edgeElem,XMLATTR_TYPE,XMLATTRVAL_FIXTO);
                    } else {
                        SetXmlNodeAttribute(edgeElem,XMLATTR_TYPE,type);
                    }
                }
                elem.AppendChild(edgeElem);
                int numEdgeProperties=nodeEdge.GetPropertyCount();
                for(int j=0;j<numEdgeProperties;j++) {
                    SpaceTimeProperty nodeProperty=nodeEdge.GetPropertyAt(j);
                    edgeElem.AppendChild(CreatePropertyElem(XMLELEM_EP,edgeElem,nodeProperty,doc,fixAssigned,fixUnassigned));
                }
            }
        }

        // Saves an linear function
        internal static XmlElement CreateLinearFunctionElement(CertainPlf functionData,XmlDocument docContext) {
            // Writes the points as alternating v1 and v2 elements, the layout LoadYUncertainPlf
            // reads back in pairs.
            XmlElement functionElement=docContext.CreateElement(XMLELEM_PLF);
            // Note: size()>=1
            for(int i=0;i<functionData.Size();i++) {
                XmlElement v1Node=docContext.CreateElement(XMLELEM_V1);
                XmlElement v2Node=docContext.CreateElement(XMLELEM_V2);
                v1Node.InnerText=functionData.GetX(i)+"";
                v2Node.InnerText=functionData.GetY(i)+"";
                functionElement.AppendChild(v1Node);
                functionElement.AppendChild(v2Node);
            }
            return functionElement;
        }

        // Saves a piecewise linear function
        internal static XmlElement CreateLinearFunctionElement(YUncertainPlf functionData,XmlDocument docContext) {
            // Same layout, but each y value is written either as a literal or as a nested pud.
            XmlElement functionElement=docContext.CreateElement(XMLELEM_PLF);
            // Note: size()>=1
            for(int i=0;i<functionData.Size();i++) {
                XmlElement v1Node=docContext.CreateElement(XMLELEM_V1);
                XmlElement v2Node=docContext.CreateElement(XMLELEM_V2);
                v1Node.InnerText=functionData.GetX(i)+"";
		UncertaintyDistributionData myData = functionData.GetY(i);
		AppendNormalizedUncertaintyElem(v2Node, myData, docContext);
                functionElement.AppendChild(v1Node);
                functionElement.AppendChild(v2Node);
            }
            return functionElement;
        }

        // Saves a piecewise uncertain linear function
        internal static XmlElement CreateLinearFunctionElement(UncertainPlf functionData,XmlDocument docContext) {
            // Writes a pud whose pieces each carry a prob and a nested plf, so
            // LoadPlfPudProperties recognises it as an uncertain function.
            XmlElement functionElement=docContext.CreateElement(XMLELEM_PUD);
            // Note: size()>=1
            for(int i=0;i<functionData.Size();i++) {
                XmlElement uncertaintyElement=docContext.CreateElement(XMLELEM_PIECE);
                SetXmlNodeAttribute(uncertaintyElement,XMLATTR_PROB,functionData.GetItemProb(i)+"");                
                uncertaintyElement.AppendChild(CreateLinearFunctionElement(functionData.GetItem(i),docContext));
                functionElement.AppendChild(uncertaintyElement);
            }
            return functionElement;
        }
        

        // Appends uncertainty definition to element.  If uncertaintyData is singular, the element
        // is simply the low value.  If multiple values exist, a pud element is created.
        private static void AppendNormalizedUncertaintyElem(XmlElement element,UncertaintyDistributionData uncertaintyData,XmlDocument docContext) {
            // A singular distribution is written as the Low value of its first item, which
            // LoadYUncertainPlf reads back as a single value.
            if(uncertaintyData.IsSingular()) {
                // If there is no uncertainty, simply append the value.
                element.InnerText=uncertaintyData.GetItem(0).Low;
            } else {
                // Else, create a PUD element and append it to the element.
                XmlElement uncertaintyElement=CreateUncertaintyElem(uncertaintyData,docContext);
                element.AppendChild(uncertaintyElement);
            }
        }

        // Create an uncertainty element.
        internal static XmlElement CreateUncertaintyElem(UncertaintyDistributionData uncertaintyData,XmlDocument docContext) {
            XmlElement uncertaintyElement=docContext.CreateElement(XMLELEM_PUD);
            for(int i=0;i<uncertaintyData.Size();i++) {
                Item currItem=uncertaintyData.GetItem(i);
                XmlElement itemElement=docContext.CreateElement(XMLELEM_PIECE);
                SetXmlNodeAttribute(itemElement,XMLATTR_PROB,currItem.Uncertainty+"");
                SetXmlNodeAttribute(itemElement,XMLATTR_LOW,currItem.Low);
                SetXmlNodeAttribute(itemElement,XMLATTR_HIGH,currItem.High);
                // nominal is the only optional attribute; prob, low and high are always written.
                if(currItem.Nominal!=null) {
                    SetXmlNodeAttribute(itemElement,XMLATTR_NOMINAL,currItem.Nominal);
                }
                uncertaintyElement.AppendChild(itemElement);
            }
            return uncertaintyElement;
        }

        // Create a property element.  Inline or nested valued.
        private XmlElement CreatePropertyElem(string propertyTag,XmlElement elem,SpaceTimeProperty nodeProperty,
                XmlDocument docContext,bool fixAssigned,bool fixUnassigned) {
            XmlElement propertyNode=docContext.CreateElement(propertyTag);
            string type=nodeProperty.PropertyType;
	    // Make exceptions for certain cases
	    if(fixAssigned || fixUnassigned) {
		// With either fix flag, assignedStart and assignedDuration on edge properties are written
		// under their fixed names; node properties keep their type.
		if(XMLELEM_EP.Equals(propertyTag) && XMLATTRVAL_ASSIGNEDSTART.Equals(type)) {
		    SetXmlNodeAttribute(propertyNode, XMLATTR_TYPE, XMLATTRVAL_FIXEDSTART);
		} else if(XMLELEM_EP.Equals(propertyTag) && XMLATTRVAL_ASSIGNEDDURATION.Equals(type)) {
		    SetXmlNodeAttribute(propertyNode, XMLATTR_TYPE, XMLATTRVAL_FIXEDDURATION);
		} else {
		    SetXmlNodeAttribute(propertyNode,XMLATTR_TYPE,type);
		}
	    } else {
                SetXmlNodeAttribute(propertyNode,XMLATTR_TYPE,type);
	    }
            // The literal value is written as text when present. The function forms below may be
            // added to the same element as well.
            if (nodeProperty.ContainsValue()) {
                // Simple literal value property.
                // Note: assignedValue is not literal, it gets assigned during the optimization step.                
                propertyNode.InnerText=nodeProperty.StringValue;
            }
            if (nodeProperty.IsDefault) {
                SetXmlNodeAttribute(propertyNode,XMLATTR_DEFAULT,nodeProperty.IsDefault+"");
            }
            // A priority of -1 or maxPriority + 1 is left out; the latter is the value
            // LoadProperty assigns when the attribute is absent.
            if (nodeProperty.Priority!=-1 && nodeProperty.Priority!=_params.maxPriority+1) {
                SetXmlNodeAttribute(propertyNode,XMLATTR_PRIORITY,nodeProperty.Priority+"");
            }
            // Handle function forms of properties, note that properties may have many
            // possible forms present simultaneously.
            CertainPlf plfData=nodeProperty.GetCertainPlf();
            // Each function form that is present is appended. A property holding several forms
            // writes several child elements.
            if(plfData!=null) {
                propertyNode.AppendChild(CreateLinearFunctionElement(plfData,docContext));
            }
            YUncertainPlf yplfData=nodeProperty.GetYUncertainPlf();
            if(yplfData!=null) {
                propertyNode.AppendChild(CreateLinearFunctionElement(yplfData,docContext));
            }
            UncertainPlf uplfData=nodeProperty.GetUncertainPlf();
            if(uplfData!=null) {
                propertyNode.AppendChild(CreateLinearFunctionElement(uplfData,docContext));
            }
            UncertaintyDistributionData puData=nodeProperty.GetUncertaintyData();
            if(puData!=null) {
                AppendNormalizedUncertaintyElem(propertyNode,puData,docContext);
            }
            return propertyNode;
        }

        /// <summary>
        /// A missing attribute gives null, which the load code uses to mean not specified.
        /// </summary>
        private static string GetXmlNodeValue(XmlNode node) {
            if(node==null) {
                return null;
            }
            return node.Value;
        }

        /// <summary>
        /// Returns the supplied default instead of null when the attribute is missing.
        /// </summary>
        private static string GetXmlNodeValue(XmlNode node,string defaultValue) {
            if(node==null) {
                return defaultValue;
            }
            return node.Value;
        }

        private static void SetXmlNodeAttribute(XmlElement node,string name,string val) {
            // Appending replaces any existing attribute with the same name, and SetAttribute then
            // stores the value on it, so the element ends up with a single attribute of that name.
            XmlAttribute attr=node.OwnerDocument.CreateAttribute(name);
            node.Attributes.Append(attr);
            node.SetAttribute(name,val);
        }


        // Updates the score of the nodes in this tree and all decendants.
        public void UpdateScore() {
	    // The lock is held for the whole external optimizer run, so loading, rule application and
	    // backups wait until scoring finishes.
	    lock(myLock) {
		UpdateScoreHelper();
	    }
	}

	// Updates the score of the nodes in this tree and all decendants (without locking)
        public void UpdateScoreHelper()	 {
            // Saves the tree to a temporary file, runs the optimizer, copies its output to a
            // second name, reads that copy and applies the node and global scores. Any exception
            // is printed with its stack trace, leaving the scores unchanged.
            try {
                string filename=_workingPath+"/temp/ScoringThread_toBeScored.stp";
                SaveToFile(filename,false,false);
                ProcessStartInfo psi=new ProcessStartInfo();
                psi.FileName=_workingPath+"/lib/Opt.exe";
                psi.WindowStyle=ProcessWindowStyle.Hidden;
                psi.WorkingDirectory=_workingPath+"/lib";
                string assignFilename=_workingPath+"/temp/ScoringThread_toBeScoredAssn.stp";
                string assignFilenameRead=_workingPath+"/temp/ScoringThread_toBeScoredAssnTemp.stp";
                // The optimizer receives the input path, the output path, and four fixed numeric
                // arguments.
                psi.Arguments="\""+filename+"\" \""+assignFilename+"\" 0 1 0 0";
                // The empty application name keeps the run from printing start or timing messages.
                runInterruptableApplication(psi,"");
                if(File.Exists(assignFilenameRead)) {
                    File.Delete(assignFilenameRead);
                }
                // An old copy is deleted first because File.Copy throws when the target exists.
                // The copy is what gets read.
                File.Copy(assignFilename,assignFilenameRead);
                StreamReader r=new StreamReader(assignFilenameRead);
                string assignmentStr=r.ReadToEnd();
                r.Close();
                // Output without the text "node" in any case returns before parsing, and the three
                // temporary files are kept.
                if(assignmentStr.ToLower().IndexOf("node")==-1) {
                    return;
                }
                UpdateScoresFromAssignmentString(assignmentStr);
                File.Delete(assignFilenameRead);
                File.Delete(assignFilename);
                File.Delete(filename);
            } catch(Exception e) {
                System.Console.WriteLine("Unable to compute scores using the optimizer "+e.StackTrace);
            }
        }

        // Updates the scores of the nodes in this tree and all decendants using information
        // output by the optimization program.
        private void UpdateScoresFromAssignmentString(string assignStr) {
            // -6.0 is the global score used when the document does not parse or the last scenario
            // element lacks a usable obj attribute.
            double obj = -6.0;

	    XmlDocument doc=new XmlDocument();

	    try {
	    	doc.LoadXml(assignStr);
	    } catch {
		obj = -6.0;
	    }

	    // The expected shape is optimization, then scenario, then node. When there are several
	    // scenario elements, the last one's obj becomes the global score.
	    foreach(XmlNode opt in doc.ChildNodes) {
		if(opt.Name=="optimization") {
		   foreach(XmlNode scenario in opt.ChildNodes) {
			if(scenario.Name=="scenario") {
			    // An empty or missing obj, or one that TryParse rejects, resets the score to the
			    // fallback.
			    if(scenario.Attributes != null && scenario.Attributes["obj"]!=null && scenario.Attributes["obj"].Value!="") {
			       if(!Double.TryParse(scenario.Attributes["obj"].Value, NumberStyles.Float, null, out obj)) {
				  obj = -6.0;
			       }
			    }
			    else {
				obj = -6.0;
			    }

			    foreach(XmlNode node in scenario.ChildNodes) {
				if(node.Name=="node") {
				   UpdateNodeScore(node);
				}
			    }
			}
		   }
		}
	    }

	    // The global score is set and announced even when parsing failed, in which case it is
	    // -6.0.
	    _globalScore = (float) obj;
            NotifyGlobalScoreUpdated();

            // Optimization is recommended when the loss from the baseline exceeds the allowed
            // amount. Example: baseline 120, new score 100, maximumScoreLoss 10; a loss of 20
            // exceeds 10, so the hint becomes true. With no optimized score yet, the baseline is
            // 1.
            double bestOptScore=_lastOptScore==SpaceTimeNodeImpl.UNSCORED ? 1 : _lastOptScore;
	    if(bestOptScore-obj> _params.maximumScoreLoss) {
                IsOptRecommended=true;
            } else {
                IsOptRecommended=false;
            }
        }

        // Parses the xml result of a node from the optimization XML assignment file
        // storing the result in the appropriate status field in the node object
        private void UpdateNodeScore(XmlNode node) {
	   // The id attribute is required; a node element without it throws, which ends
	   // UpdateScoreHelper through its catch.
	   String id = node.Attributes["id"].Value;
	   foreach(XmlNode edge in node.ChildNodes) {
		if(edge.Name=="edge") {
		   foreach(XmlNode ep in edge.ChildNodes) {
			if(ep.Name==XMLELEM_EP) {
				// Only the first assignedValue edge property found in any edge is used; the return
				// stops the search.
				if(ep.Attributes != null && ep.Attributes["type"]!=null && ep.Attributes["type"].Value=="assignedValue") {
					// Parsed with the current culture. An unknown node id is ignored, so the score
					// is dropped silently.
					double val = double.Parse(ep.InnerText);

					SpaceTimeNode targetNode = GetNodeById(id);
					if(targetNode!=null) {
						targetNode.Score = val;
					}

					return;
				}
			}
		   }
		}
	   }
        }

        private void runInterruptableApplication(ProcessStartInfo psi,string appName) {
            // Starts the process and blocks until it exits. optimizerProcess refers to the running
            // process in the meantime and is reset to null afterwards.
            Process inputProcess=new Process();
            inputProcess.StartInfo=psi;
            DateTime processStartTime=DateTime.Now;
            optimizerProcess=inputProcess;
            inputProcess.Start();
            if(appName!="") {
                System.Console.WriteLine("Starting "+appName+".");
            }
            inputProcess.WaitForExit();
            DateTime processEndTime=DateTime.Now;
            optimizerProcess=null;
            if(appName!="") {
                TimeSpan ts=processEndTime.Subtract(processStartTime);
                string duration=ts.Seconds+"";
                // Seconds and Milliseconds are TimeSpan components, not totals. Example: a run of
                // 0.25 s prints 250 milliseconds, and a run of 65 s has Seconds 5.
                if(ts.Seconds<1) {
                    System.Console.WriteLine(appName+" run completed. The run took "+ts.Milliseconds+" milliseconds.");
                } else {
                    System.Console.WriteLine(appName+" run completed. The run took "+duration+" seconds.");
                }
            }
        }


        /// <summary>
        /// Attribute names used both when reading and when writing scenario and bump files.
        /// Changing one breaks reading files written with the old name.
        /// </summary>
        private static readonly String XMLATTR_SHOWN_IN_GUI="shownInGui";
        private static readonly String XMLATTR_ID="id";
        private static readonly String XMLATTR_TYPE="type";
        private static readonly String XMLATTR_LABEL="label";
        private static readonly String XMLATTR_HIDDEN="hidden";
        private static readonly String XMLATTR_EDITABLE="editable";
        private static readonly String XMLATTR_CATEGORY="category";
        private static readonly String XMLATTR_SERVICE_CATEGORY="serviceCategory";
        private static readonly String XMLATTR_TO="to";
        private static readonly String XMLATTR_ROOMP="roomP";
        private static readonly String XMLATTR_REQUESTWEIGHT="requestWeight";
        private static readonly String XMLATTR_REQUESTPREF="requestPref";
        private static readonly String XMLATTR_ASSOCTYPE="assocType";
        private static readonly String XMLATTR_ACTIVE="active";
        private static readonly String XMLATTR_NOMINAL="nominal";
        private static readonly String XMLATTR_PRIORITY="priority";
        private static readonly String XMLATTR_WEIGHT="weight";
        private static readonly String XMLATTR_DEFAULT="default";

        /// <summary>
        /// Edge types and edge property names. The assigned and fixed pairs are swapped by the fix
        /// options when saving.
        /// </summary>
        private static readonly String XMLATTRVAL_ISA="isA";
        private static readonly String XMLATTRVAL_ASSIGNTO="assignTo";
        private static readonly String XMLATTRVAL_FIXTO="fixTo";
        private static readonly String XMLATTRVAL_ASSIGNEDSTART="assignedStart";
        private static readonly String XMLATTRVAL_ASSIGNEDDURATION="assignedDuration";
        private static readonly String XMLATTRVAL_FIXEDSTART="fixedStart";
        private static readonly String XMLATTRVAL_FIXEDDURATION="fixedDuration";

        /// <summary>
        /// Element names shared by the reader and writer; load and save must use the same names.
        /// </summary>
        private static readonly String XMLELEM_RULE_LIST="ruleList";
        private static readonly String XMLELEM_BUMP_PENALTY="bumpPenalty";
        private static readonly String XMLELEM_PDEF="pdef";
        private static readonly String XMLELEM_EPDEF="epdef";
        private static readonly String XMLELEM_VALUE="value";
        private static readonly String XMLELEM_ASSOC="assoc";
        private static readonly String XMLELEM_NODE="node";
        private static readonly String XMLELEM_EDGE="edge";
        private static readonly String XMLELEM_SLOTLIST="slotlist";
        private static readonly String XMLELEM_SLOT="slot";
        private static readonly String XMLELEM_SCENARIO="scenario";
        private static readonly String XMLELEM_P="p";
        private static readonly String XMLELEM_EP="ep";
        private static readonly String XMLELEM_PLF="plf";
        private static readonly String XMLELEM_V1="v1";
        private static readonly String XMLELEM_V2="v2";
        private static readonly String XMLELEM_PUD="pud";
        private static readonly String XMLELEM_PIECE="piece";

        /// <summary>
        /// Attribute names for probabilities, pieces and slots. prob is used by slots, pieces and
        /// uncertain function segments alike.
        /// </summary>
        private static readonly String XMLATTR_PROB="prob";
        private static readonly String XMLATTR_LOW="low";
        private static readonly String XMLATTR_HIGH="high";
        private static readonly String XMLATTR_FCOST="fCost";
        private static readonly String XMLATTR_SCOST="sCost";
        private static readonly String XMLATTR_START="start";

        /// <summary>
        /// Ids of the special top-level nodes resolved with FindChild. grass is excluded from leaf
        /// lists and carries the cost, budget and bumping data.
        /// </summary>
        private static readonly String NODEID_ROOM="room";
        private static readonly String NODEID_PERSON="person";
        private static readonly String NODEID_REQUEST="request";
        private static readonly String NODEID_GRASS="grass";
    }
}
