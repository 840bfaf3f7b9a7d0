/*
 * Runs a remotable session that loads a world state, publishes it and the session itself over IIOP
 * and .NET TCP remoting, and drives external elicitor, optimizer and vendor tools around it. The
 * constructor parses a string-keyed option table, opens channels and loads data through
 * initializeDataModel, then may run one-shot modes that set TimeToQuit. Remote callers start work
 * through public methods, most of which start a thread. That work passes data to Opt.exe and
 * helper utilities through files under ../temp, ../db and ../elicitor, so the order of writes,
 * reads and deletes matters. Shared state is the data adapter, the running optimizer process
 * handle and the batch learning thread, and adapter events come back through Notify.
 */
namespace SpaceTimeMain{
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Threading;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters;

using Ch.Elca.Iiop;
using Ch.Elca.Iiop.Idl;
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;

/// <summary>
/// Extends MarshalByRefObject so remote callers reach this one published instance through a proxy;
/// as an EventListener registered with the adapter it receives adapter events in Notify.
/// </summary>
public class STMSession : MarshalByRefObject, EventListener, IIdlEntity {
    /// <summary>
    /// Fixed names under which initializeDataModel publishes the session and the data adapter with
    /// RemotingServices.Marshal.
    /// </summary>
    private const string STM_SERVICE_URI = "SpaceTimeSession";
    private const string SERVICE_URI = "SpaceTimeDataModel";
    /// <summary>
    /// Defaults, replaced when the IIOP_PORT or DOTNET_PORT option parses as an integer; they must
    /// be final before initializeDataModel opens the channels.
    /// </summary>
    private int IIOP_PORT = 8087;
    private int DOTNET_PORT = 8088;

    private SpaceTimeDataAdapterImpl dAdapt = null;
    /// <summary>
    /// Optimizer objective of the last what-if run that did not score below the current state.
    /// </summary>
    private double lastBestScore = 0.0;

    /// <summary>
    /// Process started by runInterruptableApplication, or null between runs; startOptStopThread
    /// polls this field to find something to kill.
    /// </summary>
    private Process optimizerProcess = null;
    /// <summary>
    /// Kept so a new batch start or an interrupt can abort a pass that is still running.
    /// </summary>
    private Thread batchThread = null;

    /// <summary>
    /// Counter behind getSeed; each heuristic elicitor run gets the next value.
    /// </summary>
    private int randSeed = 0;
    
    /// <summary>
    /// Start-up switches read from the option table; the test and just modes do their work in the
    /// constructor and then set timeToQuit.
    /// </summary>
    private bool useBackup = true;
    private bool testElicitor = false;
    private bool timeToQuit = false;
    private bool justRules = false;
    private bool justReadWrite = false;
    private bool justVendorElicitor = false;
    private bool justVendorOptimizer = false;

    /// <summary>
    /// Settings taken from the loaded world state by initializeDataModel; null until that has run.
    /// </summary>
    private Parameters parameters;
    /// <summary>
    /// Serialized world state stored by runOptimizer just before the what-if run.
    /// </summary>
    private string worldStateTempHolder = "";
    private string optimizerOutput = "";

    public Parameters param{
        get{ return parameters; }
        set{parameters = value;}
    }
    public SpaceTimeDataAdapterImpl dAdaptr{
        get{ return dAdapt;}
        set{dAdapt = value;}
    }

    public string tempHolder{
        get{ return worldStateTempHolder;}
        set{worldStateTempHolder = value;}
    }

    /// <summary>
    /// Read by the host to decide when to stop; set by the one-shot modes, by runElicitationForTest
    /// and by signalExit.
    /// </summary>
    public bool TimeToQuit{
        get{return timeToQuit;}
    }

    /// <summary>
    /// Starts from an empty option table, so every default applies.
    /// </summary>
    public STMSession() : this(new Hashtable()){
    }
    
    /// <summary>
    /// Prints the program name, OS, user and free memory read from the Memory performance counter,
    /// then a table of the option names the Hashtable constructor looks for.
    /// </summary>
    public static void printHelp(){
        PerformanceCounter availableMemory =
            new PerformanceCounter("Memory", "Available MBytes");
        Console.WriteLine(Process.GetCurrentProcess().MainModule.ModuleName +
            " running on " + Environment.OSVersion + ".\n");
        Console.WriteLine("Logged in as: " + Environment.UserName);
        Console.WriteLine("Available memory: " + availableMemory.NextValue() +
            " Megabytes");
        Console.WriteLine();
        Console.WriteLine("Parameter name\tValues\tDescription");
        Console.WriteLine("--------------\t------\t-----------");
        Console.WriteLine("IIOP_PORT=\t[int]\tSets the IIOP port.");
        Console.WriteLine("DOTNET_PORT=\t[int]\tSets the .NET port.");
        Console.WriteLine("USE_BACKUP=\t[bool]\tStart from backup.");
        Console.WriteLine("TEST_ELICITOR=\t[bool]\tRuns elicitation and quits.");
        Console.WriteLine("JUST_RULES=\t[bool]\tApplies rules and inheritance and quits.");
        Console.WriteLine("JUST_READ_WRITE=\t[bool]\tReads and writes the worldstate without inheritance or rules and quits.");
        Console.WriteLine("JUST_VENDOR_ELICITOR=\t[bool]\tRuns vendor elicitation and quits.");
        Console.WriteLine("JUST_VENDOR_OPTIMIZER=\t[bool]\tRuns vendor optimization and quits.");
    }

    /// <summary>
    /// Each known option is parsed from its string value, echoed and removed from the caller's
    /// table, so whatever remains afterwards is reported as not understood. A value that fails to
    /// parse leaves that field at its default; for example a value of abc for IIOP_PORT makes
    /// Int32.Parse throw, the port stays 8087 and the key is still removed. Inside this constructor
    /// the name parameters means the option table, not the field.
    /// </summary>
    public STMSession(Hashtable parameters){
        if (parameters["IIOP_PORT"] != null) {
            try {
                IIOP_PORT = Int32.Parse((string) parameters["IIOP_PORT"]);
            } catch {
                Console.WriteLine("IIOP port argument invalid. Using default value.");
            }
            Console.WriteLine("IIOP port set to " + IIOP_PORT);
            parameters.Remove("IIOP_PORT");
        }

        if (parameters["DOTNET_PORT"] != null) {
            try {
                DOTNET_PORT = Int32.Parse((string) parameters["DOTNET_PORT"]);
            } catch {
                Console.WriteLine(".NET port argument invalid. Using default value.");
            }
            Console.WriteLine(".NET port set to " + DOTNET_PORT);
            parameters.Remove("DOTNET_PORT");
        }

        if (parameters["USE_BACKUP"] != null){
            try{
                useBackup = Boolean.Parse((string)parameters["USE_BACKUP"]);
            }catch{
                Console.WriteLine("Invalid argument in use_backup. Assuming false.");
            }
        
            if (useBackup){
                Console.WriteLine("System will use the backed up state.");
            }else{
                Console.WriteLine("System will *not* use the backed up state.");
            }
            parameters.Remove("USE_BACKUP");
        }

        if (parameters["TEST_ELICITOR"] != null){
            try{
                testElicitor = Boolean.Parse((string)parameters["TEST_ELICITOR"]);
            }catch{
                Console.WriteLine("Invalid argument in test_elicitor. Assuming false.");
            }
        
            if (testElicitor){
                Console.WriteLine("System will test the elicitor and quit.");
            }else{
                Console.WriteLine("System will *not* test the elicitor.");
            }
            parameters.Remove("TEST_ELICITOR");
        }

        if (parameters["JUST_RULES"] != null){
            try{
                justRules = Boolean.Parse((string)parameters["JUST_RULES"]);
            }catch{
                Console.WriteLine("Invalid argument in just_rules. Assuming false.");
            }
        
            if (justRules){
                Console.WriteLine("System will run inheritance, apply rules and then quit.");
            }else{
                Console.WriteLine("System will *not* run inheritance, apply rules and then quit.");
            }
            parameters.Remove("JUST_RULES");
        }

        if (parameters["JUST_READ_WRITE"] != null){
            try{
                justReadWrite = Boolean.Parse((string)parameters["JUST_READ_WRITE"]);
            }catch{
                Console.WriteLine("Invalid argument in just_read_write. Assuming false.");
            }
        
            if (justReadWrite){
                Console.WriteLine("System will just read and write the worldstate and then quit.");
            }else{
                Console.WriteLine("System will *not* read and write the worldstate and then quit.");
            }
            parameters.Remove("JUST_READ_WRITE");
        }

        if (parameters["JUST_VENDOR_ELICITOR"] != null){
            try{
                justVendorElicitor = Boolean.Parse((string)parameters["JUST_VENDOR_ELICITOR"]);
            }catch{
                Console.WriteLine("Invalid argument in just_vendor_elicitor. Assuming false.");
            }
        
            if (justVendorElicitor){
                Console.WriteLine("System will just run vendor elicitation and then quit.");
            }else{
                Console.WriteLine("System will *not* run vendor elicitation and then quit.");
            }
            parameters.Remove("JUST_VENDOR_ELICITOR");
        }

       if (parameters["JUST_VENDOR_OPTIMIZER"] != null){
            try{
                justVendorOptimizer = Boolean.Parse((string)parameters["JUST_VENDOR_OPTIMIZER"]);
            }catch{
                Console.WriteLine("Invalid argument in just_vendor_optimizer. Assuming false.");
            }
        
            if (justVendorOptimizer){
                Console.WriteLine("System will just run vendor optimizer and then quit.");
            }else{
                Console.WriteLine("System will *not* run vendor optimizer and then quit.");
            }
            parameters.Remove("JUST_VENDOR_OPTIMIZER");
        }
 
        // Keys left here matched none of the options above; they are listed and otherwise ignored.
        if (parameters.Count > 0){
            Console.WriteLine("System did not understand the following parameters:");
            foreach (String key in parameters.Keys){
                Console.WriteLine("\t" + key);
            }

            Console.WriteLine("Ignoring these parameters.");
        }

        // initializeDataModel must run before param is read, because it is what assigns the
        // parameters field.
        FileUtilities.createFolders();
        initializeDataModel();
        if (param.debugModeOn){
            FileUtilities.createDebugFolder();
        }
        worldStateTempHolder = "";
        optimizerOutput = "";
        FileUtilities.saveOriginalWorldstate();

        // For JUST_RULES the file written here is the mode's whole output, as that branch further
        // down only sets timeToQuit.
        dAdapt.SaveInheritedStpToFile("../temp/inheritedAndRuleApplied.stp", false, false);
        // Several modes may be enabled together; they run in this fixed order, all on the
        // constructor's thread.
        if (testElicitor){
            Console.WriteLine("Running appropriate elicitors...");
            runElicitationForTest();
        }
        if (justVendorOptimizer){
            Console.WriteLine("Running vendor optimization...");
            VendorUtilities.runVendorOptimizer(dAdapt, false);
            timeToQuit = true;
        }
        if (justVendorElicitor){
            Console.WriteLine("Running vendor elicitor...");
            // Called directly rather than on a new thread, so vendor elicitation finishes before
            // the constructor returns.
            startVendorElicitationThread();
            timeToQuit = true;
        }
        if (justRules){
            timeToQuit = true;
        }
        if (justReadWrite){
            dAdapt.SaveToFile("../temp/justreadandwrite.stp", false, false);
            timeToQuit = true;
        }
    }

    /// <summary>
    /// Registers both channels on the configured ports, loads the adapter from the backup or from
    /// ../db/worldstate.stp depending on useBackup, publishes adapter and session, prints counts,
    /// copies the adapter's parameters and subscribes to its events.
    /// </summary>
    private void initializeDataModel(){
        IiopChannel iiop_ch = new IiopChannel(IIOP_PORT);
        ChannelServices.RegisterChannel(iiop_ch);

        TcpChannel dotnet_ch = new TcpChannel(DOTNET_PORT);
        ChannelServices.RegisterChannel(dotnet_ch);

        if (useBackup){
            dAdapt = SpaceTimeDataAdapterImpl.LoadBackup(Environment.CurrentDirectory + "/../");
        }else{
            dAdapt = SpaceTimeDataAdapterImpl.Load("../db/worldstate.stp", 
                Environment.CurrentDirectory + "/../");
        }
        
        // From here both objects can be reached remotely under their fixed URIs over the
        // registered channels.
        RemotingServices.Marshal(dAdapt, SERVICE_URI);
        RemotingServices.Marshal(this, STM_SERVICE_URI);
      
        int numPeople = dAdapt.GetPeople().Count();
        // Only chooses wording: a count of exactly one prints "one person", any other count, zero
        // included, prints as a number.
        if (numPeople == 1){
            Console.WriteLine("Worldstate file read with "
                + dAdapt.GetRequests().Count() + " requests, "
                + dAdapt.GetRooms().Count() + " rooms, and one person.");            
        }else{
            Console.WriteLine("Worldstate file read with "
                + dAdapt.GetRequests().Count() + " requests, "
                + dAdapt.GetRooms().Count() + " rooms, and "
                + numPeople + " people.");
        }

        parameters = dAdapt.GetParameters();

        //attach to event notifications from the data adapter
        dAdapt.AddEventListener(this);
    }

    /// <summary>
    /// Saves a backup before any temp files or folders are removed, then flags the host to quit.
    /// </summary>
    public void signalExit(){
        dAdapt.SaveBackup();
        FileUtilities.cleanupTempFiles();
        FileUtilities.cleanupFolders();
        timeToQuit = true;
    }

    /// <summary>
    /// Rounds the sum of the two time settings; for example 12.4 plus 3.3 gives 15.7 and returns
    /// 16, and since Math.Round rounds halves to even, a sum of 2.5 returns 2.
    /// </summary>
    public int getOptimizerTimeEstimate(){
        int estimate = (int) Math.Round(param.optTime + 
            param.frictTime);
        return estimate;
    }

    /// <summary>
    /// Returns at once; elicitation runs on a new thread and reports back through
    /// NotifyElicitationDone.
    /// </summary>
    public void runElicitation(){
        Thread elicitationThread = new Thread(new ThreadStart(
            startElicitationThread));
        elicitationThread.Start();
    }

    /// <summary>
    /// Runs elicitation on the constructor's thread; its one caller invokes it only when
    /// testElicitor is set, so the quit flag is set after the run.
    /// </summary>
    private void runElicitationForTest(){
        startElicitationThread();
        if (testElicitor){
            Console.WriteLine("Time to quit :)");
            timeToQuit = true;
        }
    }

    /// <summary>
    /// Serializes the inherited world state through a temp file into a string, then runs the
    /// elicitors chosen in param in the order heuristic, auxiliary, search, room cost. They hand
    /// results on through ../temp/elicitationList.txt and ../temp/searchElicitorOutput.txt, which
    /// unifyElicitationLists combines using param.noQuestions before the adapter is notified.
    /// </summary>
    private void startElicitationThread(){
        // Deleted first so a list from an earlier run is not taken as output of this one; the
        // search elicitor below runs only if the file exists again.
        File.Delete("../temp/elicitationList.txt");
        dAdapt.SaveInheritedStpToFile("../temp/temp.tmp", false, false);
        StreamReader sr = new StreamReader("../temp/temp.tmp");
        string worldState = sr.ReadToEnd();
        sr.Close();
        File.Delete("../temp/temp.tmp");
        
        if (param.heuristicElicit){
            Console.WriteLine("Running heuristic elicitor...");
            ElicitationUtilities.runHeuristicElicitor(worldState, param, 
                getSeed());
        }
        if (param.auxElicit){
            // An existing file is reused as it is rather than overwritten with the current state.
            if (!File.Exists("../temp/toBeElicitedWorldState.stp")){
                StreamWriter sw = new StreamWriter(
                    "../temp/toBeElicitedWorldState.stp");
                sw.WriteLine(worldState);
                sw.Flush();
                sw.Close();
            }
            Console.WriteLine("Running auxiliary elicitor...");
            // Only the constructor call is made; the created object is not kept.
            new HeuristicQuestionGenerator("../temp/toBeElicitedWorldState.stp", 
                param.roomPropSignificances);
            File.Delete("../temp/toBeElicitedWorldState.stp");
        }
        if (param.searchElicit){
            // Search needs a list from heuristic or auxiliary elicitation, and it is also skipped
            // when no list file was produced.
            if (param.heuristicElicit || param.auxElicit){
                Console.WriteLine("Running search elicitor...");
                if (File.Exists("../temp/elicitationList.txt")){
                    ElicitationUtilities.runSearchElicitor(
                        param, worldState, "../temp/elicitationList.txt", 
                        "../temp/searchElicitorOutput.txt", false);
                }
            }else{
                Console.WriteLine("Even though search elicitor was requested " 
                    + "to be run, heuristic elicitor was not run. Search " 
                    + "elicitor requires heuristic or auxiliary elicitor's "
                    + "output and therefore will not be run.");
            }
            // Scratch files in ../elicitor are removed whenever search was requested, even when it
            // was skipped.
            File.Delete("../elicitor/getHappiness.stp");
            File.Delete("../elicitor/newWorldState.stp");
            File.Delete("../elicitor/temp01.stp");
            File.Delete("../elicitor/temp02.stp");
            File.Delete("../elicitor/worldstateOptimized.stp");
        }
        if (param.roomCostElicitor){
            Console.WriteLine("Running room cost elicitor");
            // Without a search run this time, the output file is removed so elicitRoomCosts is not
            // handed output left from an earlier search.
            if (!param.searchElicit){
                File.Delete("../temp/searchElicitorOutput.txt");
            }
            ElicitationUtilities.elicitRoomCosts(dAdapt, 
                "../temp/searchElicitorOutput.txt");
        }
        ElicitationUtilities.unifyElicitationLists(param.noQuestions,
            "../temp/searchElicitorOutput.txt", param.debugModeOn);
        // Intermediate outputs are removed after unification so the next run starts without them.
        File.Delete("../temp/searchElicitorOutput.txt");
        File.Delete("../temp/toBeElicitedWorldState.stp_out");

        dAdapt.NotifyElicitationDone("../temp/elicitorStrings.xml");

        // In stand-alone mode the questions are also shown locally through the UI program.
        if (parameters.standAloneModeOn){
            displayRoomElicitorQuestions("elicitorStrings.xml");
        }       
    }

    /// <summary>
    /// Starts vendorOrdersUI.exe with the room question display command and the given file under
    /// ../temp.
    /// </summary>
    private static void displayRoomElicitorQuestions(string outputFile){
        ProcessStartInfo psiAdaptive = new ProcessStartInfo(
            "vendorOrdersUI.exe", "xmlRoomQuestionsDisplay ../temp/"
            + outputFile);
        ProcessStarter.runApplicationSilent(psiAdaptive, true);
    }

    /// <summary>
    /// Returns at once; the commit runs on its own thread.
    /// </summary>
    public void commitWorldstate(){
        Thread worldstateThread = new Thread(new ThreadStart(
            commitWorldstateThread));
        worldstateThread.Start();
    }

    /// <summary>
    /// Moves the current vendor and world state files into ../temp as .old copies, writes the
    /// adapter's state to ../db/worldstate.stp, publishes vendor orders, computes deltas from
    /// param.baChangesPath, saves a backup and notifies listeners. Each .old target is deleted
    /// first because File.Move throws when the destination already exists, and a missing source
    /// file makes File.Move throw and end the thread before anything is saved.
    /// </summary>
    private void commitWorldstateThread(){
        FileUtilities.backupOldWorldState();
        FileUtilities.backupOldVendorInfo();

        File.Delete("../temp/vendors.old");
        File.Move("../db/vendors.ord", "../temp/vendors.old");
        File.Delete("../temp/worldstate.old");
        File.Move("../db/worldstate.stp", "../temp/worldstate.old");
        dAdapt.SaveToFile("../db/worldstate.stp", false, false);
        VendorOrdersLoader.Publish(dAdapt.GetVendorsManager(), 
            dAdapt.GetOrdersManager(), dAdapt.WorkingPath);
        string deltas = FileUtilities.generateDeltas(param.baChangesPath);
        dAdapt.SaveBackup();
        dAdapt.NotifySchedulePublished(deltas);
    }

    /// <summary>
    /// Writes the current state to ../temp/toBeScored.stp and scores it with a short optimizer run;
    /// -6.0 comes back when no score can be read.
    /// </summary>
    public double getScore(){
        dAdapt.SaveToFile("../temp/toBeScored.stp", false, false);
        double score = runOptimizerAndGetScore();
        return score;
    }

    /// <summary>
    /// Runs on the caller's thread: backs up, writes the what-if world with fixAssigned passed
    /// through, runs the optimizer, then merges its assignments either directly or after the
    /// TalnoTixUtilities step. Nothing is merged here when the what-if run returns empty or when
    /// passToAPI succeeds; in the latter case Notify's rooms-request case merges either a fresh run
    /// or the saved ../temp/sentToGUI.stp.
    /// </summary>
    public void runOptimizer(Boolean fixAssigned){
        Console.WriteLine("Running the optimizer.");

        dAdapt.SaveBackup();

        dAdapt.SaveInheritedStpToFile("../temp/whatIfWorld.stp", fixAssigned, false);
        // Same state as a string, with the same fixAssigned setting as the file above.
        tempHolder = dAdapt.SaveAsString(fixAssigned, false);

        ProcessStarter.killProcess("vendorOrdersUI"); // need to release file

        string whatIfResults = runWhatIfOnOptimizer();
        if (whatIfResults == ""){
            return; // rejected: nothing to merge
        }

        // Compared as text: only the exact string false skips the TalnoTix step, while False or
        // any other value goes on to it.
        if (param.talnoTix.Equals("false")){
            MergingUtilities.mergeAssignments(whatIfResults, dAdapt);
            return;
        }

        // This copy ignores fixAssigned; generateDataForTalnoTix reads it together with
        // ../temp/sentToGUI.stp, which the what-if run just wrote.
        dAdapt.SaveInheritedStpToFile("../temp/toTalnoTix.stp", false, false);
        ObjectTuple talnoTixData = TalnoTixUtilities.generateDataForTalnoTix(
            "../temp/toTalnoTix.stp", "../temp/sentToGUI.stp",
            param.minExpectedGain, param.numRoomRequests, 
            param.accEventScore);
        // A null in either tuple slot means, per the message below, no room is worth requesting,
        // so the optimizer's assignments are merged as they are.
        if (talnoTixData.first == null || talnoTixData.second == null){
            if (param.debugModeOn){
                Console.WriteLine("As no rooms could increase the overall score by at least " 
                    + param.minExpectedGain + ", TalnoTix won't be consulted.");
            }
            MergingUtilities.mergeAssignments(whatIfResults, dAdapt);
        }else{
            if (param.debugModeOn){
                Console.WriteLine("System determined that it could "
                    + "potentially improve the quality by requesting rooms.");
            }
            
            bool success = TalnoTixUtilities.passToAPI(talnoTixData, dAdapt);

            if (!success){
                if (param.debugModeOn){
                    Console.WriteLine("Problem encountered in contacting "
                        + "TalnoTix. No rooms will be requested.");
                }
                MergingUtilities.mergeAssignments(whatIfResults, dAdapt);
            }
        }
    }

    /// <summary>
    /// Returns at once; stopping runs on a new thread because it may wait for the optimizer process
    /// to appear.
    /// </summary>
    public void stopOptimizer(){
        Thread thr = new Thread(new ThreadStart(startOptStopThread));
        thr.Start();
    }

    /// <summary>
    /// Tells listeners optimization is done, then polls optimizerProcess every half second. count
    /// passes 10.0 only after the 21st sleep, at 10.5, so the wait gives up after about 10.5
    /// seconds.
    /// </summary>
    private void startOptStopThread(){
	dAdapt.NotifyOptimizationDone();

        double count = 0.0;
        while (optimizerProcess == null){
            Thread.Sleep(500);
            count += 0.5;
            if (count > 10.0){
                break;
            }
        }

        // Kill throws if the process has already exited; the empty catch below treats that as a
        // finished run.
        if (optimizerProcess != null){
            try{
                if (optimizerProcess.Id >= 0){
                    optimizerProcess.Kill(); // the mailslot is Windows-only
                }
            }catch{
                // it had ended already
            }
            // Cleared here as well as in runInterruptableApplication so a later stop request does
            // not act on this handle.
            optimizerProcess = null;
            Console.WriteLine("Optimizer terminated by user.");
        }else{
            Console.WriteLine("Signal received to terminate the "
                + "optimizer but optimizer process not detected in "
                + "10 seconds. Ignoring request.");
        }
    }

    /// <summary>
    /// Runs Opt.exe on ../temp/whatIfWorld.stp, which the caller must write first, and reads the
    /// assignments it writes. After notifying listeners it returns an empty string when the output
    /// lacks node text or scores below the current state; otherwise it records the score, writes
    /// the output to ../temp/sentToGUI.stp and returns it.
    /// </summary>
    private string runWhatIfOnOptimizer(){
        // A placeholder without node text is written first, so if the optimizer leaves the file
        // untouched the run counts as failed.
        StreamWriter sw = new StreamWriter("../temp/assignments.stp");
        sw.WriteLine("uninitalized");
        sw.Flush();
        sw.Close();

        ProcessStartInfo startInfo = new ProcessStartInfo();
        startInfo.FileName = "Opt.exe";
        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
        startInfo.WorkingDirectory = "../lib";
        
        // Two file paths, the two fixed flags noted inline, then step, time, granularity and
        // scoring settings, all passed positionally as space-separated values, so the order must
        // not change.
        startInfo.Arguments = "../temp/whatIfWorld.stp ../temp/assignments.stp" 
            + " 0" // n = global computation of #floors (0 = no)
            + " 1" // z = upper bound on the number of floors to consider
            + " "
            + parameters.optSteps
            + " " + parameters.optTime
            + " " + parameters.startTimeGran
            + " " + parameters.durationGran
            + " " + parameters.accEventScore
            + " " + parameters.minUnlockGains
            + " " + parameters.movingPenaltyValue
            + " " + parameters.minScore
            + " " + parameters.minimumEventGain
            + " " + parameters.serviceScore;

        runInterruptableApplication(startInfo, 
            "what if scenario on Optimizer");
        
        if (param.debugModeOn){
            Console.WriteLine("Optimizer process ended so continuing with sending the assignment list!");
        }

        // The output is read from a fresh copy; the old copy is deleted first because File.Copy
        // without overwrite throws when the target exists.
        File.Delete("../temp/whatIfAssignmentsCopy.stp");
        File.Copy("../temp/assignments.stp", "../temp/whatIfAssignmentsCopy.stp");
        StreamReader assignReader = new StreamReader("../temp/whatIfAssignmentsCopy.stp");
        string results = assignReader.ReadToEnd();
        assignReader.Close();

	// Case-insensitive search for the text node anywhere in the output; output with no such text
	// is treated as a failed run.
	if (results.ToLower().IndexOf("node") == -1){
	    Console.Write("The optimizer was not able to produce assignments.");
            optimizerOutput = "";
            dAdapt.NotifyOptimizationDone();
	    return optimizerOutput;
	}
        // getScore runs the optimizer again on the current adapter state for a baseline. Only a
        // strictly lower score is rejected, so an optimizer score of 41.0 against a baseline of
        // 41.0 passes and 40.9 does not.
        double optScore = getScoreFromAssignmentString(results);
        double preScore = getScore();
        if (param.debugModeOn){
            Console.WriteLine("Pre-optimization score: " + preScore);
        }
        if (optScore < preScore){
            optimizerOutput = "";
            Console.WriteLine("Optimizer could not improve the score.");
            dAdapt.NotifyOptimizationDone();
	    return optimizerOutput;            
        }

        if (param.debugModeOn){
            Console.WriteLine("Post-optimization score: " + optScore);
        }
        lastBestScore = optScore;

        sw = new StreamWriter("../temp/sentToGUI.stp");
        sw.WriteLine(results);
        sw.Flush();
        sw.Close();
        
        optimizerOutput = results;
        // optimizerOutput is set and then cleared, so it is empty after every return; the results
        // reach the caller through the return value.
        if (optimizerOutput != ""){
            Console.WriteLine("Optimizer produced an output!");
            optimizerOutput = "";
        }
        Console.WriteLine("End of run optimizer");
        return results;
    }

    /// <summary>
    /// Scores ../temp/toBeScored.stp with Opt.exe given a short fixed argument list; the empty name
    /// keeps runInterruptableApplication silent. Returns -6.0 when the output lacks node text,
    /// otherwise whatever getScoreFromAssignmentString reads, which may also be -6.0.
    /// </summary>
    private double runOptimizerAndGetScore(){
        ProcessStartInfo startInfo = new ProcessStartInfo();
        startInfo.FileName = "Opt.exe";
        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
        startInfo.WorkingDirectory = "../lib";
        startInfo.Arguments = "../temp/toBeScored.stp ../temp/toBeScoredAssn.stp 0 1 0 0"; 

        runInterruptableApplication(startInfo, "");

        StreamReader assignReader;
        try {
            assignReader = new StreamReader("../temp/toBeScoredAssn.stp");
        }catch{
            assignReader = new StreamReader("../temp/toBeScoredAssn.stp");
        }
        string results = assignReader.ReadToEnd();        
        assignReader.Close();
        if (results.ToLower().IndexOf("node") == -1){
            return -6.0;
        }
        double optScore = getScoreFromAssignmentString(results);

        File.Delete("../temp/toBeScoredAssnTemp.stp");

        return optScore;
    }

    /// <summary>
    /// Parses the output as XML and takes the obj attribute of a scenario element directly under a
    /// top-level optimization element; an optimization root holding a scenario with obj set to 12.5
    /// gives 12.5. Unparseable XML, no scenario, or an empty or non-numeric obj gives -6.0, and
    /// with several scenarios the last one decides.
    /// </summary>
    private double getScoreFromAssignmentString(string assignStr){ 
        XmlDocument assignXml = new XmlDocument();
        try{
            assignXml.LoadXml(assignStr);
        }catch{
            return -6.0;
        }

        double score = -6.0;

        // The document's ChildNodes include the root element, so this loop finds the optimization
        // root.
        foreach (XmlNode node1 in assignXml.ChildNodes){
            if (node1.Name == "optimization"){
                foreach (XmlNode node2 in node1.ChildNodes){
                    if (node2.Name == "scenario"){
                        if (node2.Attributes != null
                            && node2.Attributes["obj"] != null
                            && node2.Attributes["obj"].Value != ""){
                            // With a null provider the current culture decides the decimal
                            // separator; NumberStyles.Float also allows signs and exponents. A
                            // failed TryParse leaves score at 0, hence the reset to -6.0.
                            if (!Double.TryParse(node2.Attributes["obj"].Value, 
				         System.Globalization.NumberStyles.Float,
				         null, out score)){
                                score = -6.0;
                            }
                        }else{
                            score = -6.0;
                        }
                    }
                }
            }
        }
        return score;
    }

    /// <summary>
    /// Starts the process, records it in optimizerProcess so startOptStopThread can kill it, and
    /// blocks until it exits, which a kill also causes. With a non-empty appName it prints the
    /// start and the elapsed time.
    /// </summary>
    private void runInterruptableApplication(ProcessStartInfo psi, string appName){
        ProcessStarter.resolveFileName(psi);
        Process proc = new Process();
        proc.StartInfo = psi;
        DateTime interval = System.DateTime.Now;
        // Stored before Start so a concurrent stop request can find the handle during start-up.
        optimizerProcess = proc;

        proc.Start();
        if (appName != ""){
            Console.WriteLine("Starting " + appName + ".");
        }
        proc.WaitForExit();
        DateTime interval2 = System.DateTime.Now;
        optimizerProcess = null;

        if (appName != ""){
            System.TimeSpan diff = interval2.Subtract(interval);
            string diffString = ((int) diff.TotalSeconds).ToString();
            
            // Runs under one second print diff.Milliseconds, so 0.35 seconds prints 350
            // milliseconds; longer runs print whole seconds cut down by the int cast, so 3.9
            // seconds prints 3 seconds.
            if (diff.TotalSeconds < 1){
                Console.WriteLine(appName + " run completed. The run took " 
                    + diff.Milliseconds.ToString() + " milliseconds.");
            }else{
                Console.WriteLine(appName + " run completed. The run took " 
                    + diffString + " seconds.");
            }
        }
    }

    /// <summary>
    /// Counts pud tags in the serialized state and takes at most batchQuestEvalNum of them. With
    /// searchElicit set it returns the rounded product batchImpTime times that count times
    /// batchQuestEvalTime, plus 5; otherwise noAlternativeSchedules plus 5. Example: 30 puds, a
    /// limit of 20, and times 0.5 and 2 give 20, so 25 is returned.
    /// </summary>
    public int getBatchLearningTimeEstimate(){
        int preVendorPostTime = 5; 
        int numPuds = countPuds(dAdapt.SaveAsString(false, false));
        int maxNumPuds = Math.Min(numPuds, parameters.batchQuestEvalNum);
        int estimate = (int) Math.Round(parameters.batchImpTime * maxNumPuds 
            * parameters.batchQuestEvalTime); 

        if (parameters.searchElicit){
            return estimate+preVendorPostTime;
        }

        return parameters.noAlternativeSchedules + preVendorPostTime;
    }

    /// <summary>
    /// Counts case-sensitive occurrences of the exact opening pud tag text, searching again from
    /// one past each match; an empty string gives 0.
    /// </summary>
    private int countPuds(string worldState){
        int num = 0;
        for (int i = worldState.IndexOf("<pud>"); i != -1;
            i = worldState.IndexOf("<pud>", i+1)){
            num++;
        }
        return num;
    }

    /// <summary>
    /// An unfinished pass is aborted before the new one starts, so the new pass replaces it.
    /// </summary>
    public void startBatchLearning(){
	if (batchThread != null && batchThread.IsAlive){
	    batchThread.Abort();
	}
        batchThread = new Thread(new ThreadStart(startBatchLearningThread));
        batchThread.Start();
    }

    /// <summary>
    /// Listeners are notified once the elicitors finish; an abort skips this, which is why
    /// interruptBatchLearning sends the notification itself.
    /// </summary>
    private void startBatchLearningThread(){
        Console.WriteLine("Starting batch learning...");
        Console.WriteLine(">One-shot default rule learning.");
        Console.WriteLine(">Integrated elicitor with more processing.");
        runBatchLearningElicitors();
        Console.WriteLine("Batch learning completed.");
        dAdapt.NotifyEndOfBatchLearning("../temp/elicitorStrings.xml");
    }

    /// <summary>
    /// Same file hand-offs as startElicitationThread, but the order is heuristic, search, room
    /// cost, then auxiliary, the search elicitor is called with true as its last argument and
    /// requires the heuristic elicitor alone, and nothing is printed per elicitor.
    /// </summary>
    private void runBatchLearningElicitors(){
        File.Delete("../temp/elicitationList.txt");
        dAdapt.SaveInheritedStpToFile("../temp/temp.tmp", false, false);
        StreamReader sr = new StreamReader("../temp/temp.tmp");
        string worldState = sr.ReadToEnd();
        sr.Close();
        File.Delete("../temp/temp.tmp");

        if (param.heuristicElicit){
            ElicitationUtilities.runHeuristicElicitor(worldState, param, 
                getSeed());
        }

        if (param.searchElicit){
            if (param.heuristicElicit){
                if (File.Exists("../temp/elicitationList.txt")){
                    ElicitationUtilities.runSearchElicitor(param,
                        worldState, "../temp/elicitationList.txt", 
                        "../temp/searchElicitorOutput.txt", true);
                }
            }else{
                Console.WriteLine("Even though search elicitor was "
                    + "requested to be run, heuristic elicitor was not "
                    + "run. Search elicitor requires "
                    + "heuristic elicitor's output and therefore will "
                    + "not be run.");
            }
            File.Delete("../elicitor/getHappiness.stp");
            File.Delete("../elicitor/newWorldState.stp");
            File.Delete("../elicitor/temp01.stp");
            File.Delete("../elicitor/temp02.stp");
            File.Delete("../elicitor/worldstateOptimized.stp");
        }
        if (param.roomCostElicitor){
            // The old search output is dropped unless both heuristic and search ran in this pass,
            // matching the search precondition above.
            if (!param.searchElicit || !param.heuristicElicit){
                File.Delete("../temp/searchElicitorOutput.txt");
            }
            ElicitationUtilities.elicitRoomCosts(dAdapt, 
                "../temp/searchElicitorOutput.txt");
        }
        if (param.auxElicit){
            if (!File.Exists("../temp/toBeElicitedWorldState.stp")){
                StreamWriter sw = new StreamWriter(
                    "../temp/toBeElicitedWorldState.stp");
                sw.WriteLine(worldState);
                sw.Flush();
                sw.Close();
            }
            new HeuristicQuestionGenerator("../temp/toBeElicitedWorldState.stp", 
                param.roomPropSignificances);
            File.Delete("../temp/toBeElicitedWorldState.stp");
        }
        ElicitationUtilities.unifyElicitationLists(param.noQuestions, 
            "../temp/searchElicitorOutput.txt", param.debugModeOn);
        File.Delete("../temp/searchElicitorOutput.txt");
        File.Delete("../temp/toBeElicitedWorldState.stp_out");

        if (parameters.standAloneModeOn){
            displayRoomElicitorQuestions("elicitorStrings.xml");
        }
    }

    /// <summary>
    /// Aborts a live batch thread and deletes its list file; listeners are notified either way,
    /// since an aborted thread never reaches its own notification.
    /// </summary>
    public void interruptBatchLearning(){
	if (batchThread != null && batchThread.IsAlive){
	    Console.WriteLine("Batch learning terminated.");
	    File.Delete("../temp/elicitationList.txt");
	    batchThread.Abort();
	}
        dAdapt.NotifyEndOfBatchLearning("../temp/elicitorStrings.xml");
    }

    /// <summary>
    /// Returns at once; vendor elicitation writes ../temp/vendorQuestions.xml on its own thread.
    /// </summary>
    public void runVendorElicitor(){
        Thread vendorElicitorThread = new Thread(new ThreadStart(
            startVendorElicitationThread));
        vendorElicitorThread.Start();
    }

    /// <summary>
    /// Both steps run on the caller's thread: the XML is applied to the adapter, then vendor
    /// extraction runs with true, as in startVendorExtractorThread.
    /// </summary>
    public void processVOP(string xmlString){
	VOPtoAPI.processXML(xmlString, dAdapt);
	VendorExtractor.doExtraction(dAdapt, true);
    }

    private void startVendorElicitationThread(){
        Console.WriteLine("Trying now");
        string outputFile = "../temp/vendorQuestions.xml";
        VendorUtilities.runVendorElicitor(dAdapt, outputFile);
    }

    public void runVendorExtractor(){
        Thread vendorExtractorThread = new Thread(new ThreadStart(
            startVendorExtractorThread));
        vendorExtractorThread.Start();
    }

    private void startVendorExtractorThread(){
	bool makelist = true;
        VendorExtractor.doExtraction(dAdapt, makelist);
    }

    public void runVendorOptimizer(){
        Thread vendorOptimizerThread = new Thread(new ThreadStart( 
            startVendorOptimizerThread));
        vendorOptimizerThread.Start();
    }

    /// <summary>
    /// Unlike runVendorOptimizer this blocks the caller and writes its result to
    /// ../temp/voOrders.xml.
    /// </summary>
    public void runVendorOptimizerForOutput(){
        string outputFile = "../temp/voOrders.xml";
        VendorUtilities.runVendorOptimizer(dAdapt, outputFile);
    }

    private void startVendorOptimizerThread(){
        VendorUtilities.runVendorOptimizer(dAdapt);
    }

    /// <summary>
    /// Increments before returning, so the first seed handed out is 1 and each later call gets the
    /// next integer.
    /// </summary>
    private int getSeed(){
        randSeed++;
        return randSeed;
    }

    /// <summary>
    /// Returning null gives the published session an infinite remoting lease, so it stays reachable
    /// for the life of the process.
    /// </summary>
    public override Object InitializeLifetimeService(){
        return null;
    }

    /// <summary>
    /// Acts only on the rooms-request-processed event; any other event ID passes through the switch
    /// with no effect. A value of true, in any case, rewrites the what-if world without fixed
    /// assignments and reruns the optimizer, merging only a non-empty result; any other value
    /// merges the assignments saved in ../temp/sentToGUI.stp by the earlier run.
    /// </summary>
    public void Notify(SpaceTimeEvent stEvent){
        switch(stEvent._eventID){
            case SpaceTimeDataAdapterImpl.EVENT_ROOMS_REQUEST_PROCESSED:
                if (stEvent._value.ToLower() == "true"){ //which rooms needed true or false
                    dAdapt.SaveInheritedStpToFile("../temp/whatIfWorld.stp", false, false);
                    string whatIfResults = runWhatIfOnOptimizer();
                    if (whatIfResults != ""){
                        MergingUtilities.mergeAssignments(whatIfResults, dAdapt);
                    }
                }else{
                    StreamReader assignReader = new StreamReader("../temp/sentToGUI.stp");
                    string results = assignReader.ReadToEnd();
                    assignReader.Close();
                    MergingUtilities.mergeAssignments(results, dAdapt);
                }
                break;
        }
    }
}

/// <summary>
/// Holder of nine string fields, each starting empty; the long constructor fills them in parameter
/// order.
/// </summary>
public class StringGroup{
    public string personToContact = "";
    public string assignmentID = "";
    public string roomID = "";
    public string preference = "";
    public string attrib = "";
    public string userWeight = "";
    public string preferenceWeight = "";
    public string requestWeight = "";
    public string questionType = "";
    
    public StringGroup(){
    }

    public StringGroup(string personID, string ID, string room, string pref,
        string atr, string uw, string pw, string rw, string q){
        personToContact = personID;
        assignmentID = ID;
        roomID = room;
        preference = pref;
        attrib = atr;
        userWeight = uw;
        preferenceWeight = pw;
        requestWeight = rw;
        questionType = q;
    }
}

}
