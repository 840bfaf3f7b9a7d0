/*
 * Connects the DynamicLearning learner to a SpaceTime data model. Construction reads tuning
 * parameters, optionally loads rule files, learns initial distributions and writes them back
 * through WorldStateAdapter.flushUpdates. As a change listener, it turns edited or added SpaceTime
 * nodes into learner updates and flushes the results. getLearnedPUD converts learned distributions
 * into the data model's uncertainty format. The learner and the WorldStateAdapter share the
 * updatedNodes table, which collects learned properties until a flush writes them and clears the
 * table.
 */
using System.Collections;
using System.Xml;
using DynamicLearning;
using SpaceTime.DataModel;
using SpaceTimeMain;

namespace IntegratedDynamicLearning {
 public class IntegratedDynamicLearning:DynamicLearning.DynamicLearning, ChangeListener, Ch.Elca.Iiop.Idl.IIdlEntity {
     public bool newDefaultRules = true;

     /// <summary>
     /// Chains to the WorldStateAdapter constructor first, so ws and the listener registration
     /// exist before any parameter is read. Every failure in the body is only logged, which leaves
     /// a partly configured learner.
     /// </summary>
     public IntegratedDynamicLearning(SpaceTimeDataAdapter adapt):this(new WorldStateAdapter(adapt)) {
	 try {
	     Parameters ps = adapt.GetParameters();
	     System.Type pst = typeof(Parameters);
	     string lPUDp = "learnedPudGranularity";
	     try {
		 // If Parameters has no such int property, GetProperty returns null and the call throws.
		 // The empty catch keeps the field's existing default, and the same holds for each
		 // parameter below.
		 smoothingConstant = (int) pst.GetProperty(lPUDp, typeof(int)).GetValue(ps, null);
	     } catch (System.Exception) { }
	     string lHp = "learnedHistoGranularity";
	     try {
		 BinnedPUD.defaultBinCount = (int) pst.GetProperty(lHp, typeof(int)).GetValue(ps, null);
	     } catch (System.Exception) { }
	     string fPVp = "fracPresentValues";
	     try {
		 lowerThreshold = (double) pst.GetProperty(fPVp, typeof(double)).GetValue(ps, null);
	     } catch (System.Exception) { }
	     string fAVp = "fracAbsentValues";
	     try {
		 // The parameter is a fraction of absent values, so it is inverted into an upper
		 // threshold: 0.1 becomes 0.9.
		 upperThreshold = 1 - (double) pst.GetProperty(fAVp, typeof(double)).GetValue(ps, null);
	     } catch (System.Exception) { }
	     string wIVp = "weightInheritedValues";
	     try {
		 inheritWeight = (double) pst.GetProperty(wIVp, typeof(double)).GetValue(ps, null);
	     } catch (System.Exception) { }
	     System.Type dra = typeof(DefaultRuleApplication);
	     // New-style rule handling is detected by whether DefaultRuleApplication exposes a public
	     // loadRules method. Only without it are the rule files read here and later rewritten by
	     // flushUpdates.
	     newDefaultRules = (dra.GetMethod("loadRules") != null);
	     if (!newDefaultRules) {
		 string roomPath = adapt.WorkingPath + "/db/room.rul";
		 string eventPath = adapt.WorkingPath + "/db/event.rul";
		 DynamicLearning.RuleList rl = DynamicLearning.RuleList.readRuleList(roomPath, ws);
		 if (rl != null) {
		     // The keys "room" and "event" are the ones flushUpdates looks up when it saves
		     // modified rules.
		     ws.ruleLists.Add("room", rl);
		 }
		 DynamicLearning.RuleList el = DynamicLearning.RuleList.readRuleList(eventPath, ws);
		 if (el != null) {
		     ws.ruleLists.Add("event", el);
		 }
	     } else {
		 System.Console.Error.WriteLine("Y4+");
	     }
	     // Initial learning fills updatedNodes through the listener, and the flush then writes
	     // those values into the SpaceTime nodes and clears the table.
	     learnInitialPUDs();
	     ((WorldStateAdapter) ws).flushUpdates(this);
	 } catch (System.Exception e) {
	     System.Console.Error.WriteLine("IDL: " + e);
	 }
     }

     public IntegratedDynamicLearning(WorldStateAdapter adapt):base(adapt, new UncertainMathAdapter()) {
	 // Registers the adapter so that learned values are recorded in its updatedNodes table.
	 registerListener(adapt);
     }

     /// <summary>
     /// Uses the WorldStateAdapter overload, so parameters, rule files and initial learning are all
     /// skipped.
     /// </summary>
     public static DynamicLearning.DynamicLearning getDynamicLearning(SpaceTimeDataAdapter adapter) {
	 IntegratedDynamicLearning dyn = new IntegratedDynamicLearning(new WorldStateAdapter(adapter));
	 return dyn;
     }

     /// <summary>
     /// Absent and unknown distributions have no piece form, so they surface as exceptions that
     /// flushUpdates maps to "absent" and "unknown" strings.
     /// </summary>
     public UncertaintyDistributionData getLearnedPUD(SpaceTimeNode node, string propName) {
	 PUD pud = getLearnedPUD(node.Name, propName);
	 if (pud == AbsentPUD.Instance) {
	     throw new AbsentPUDException();
	 } else if (pud == UnknownPUD.Instance) {
	     throw new UnknownPUDException();
	 }
	 ArrayList items = new ArrayList();
	 for (int i = 0; i < pud.PieceCount; i++) {
	     // Zero-probability pieces are dropped, and bounds become strings. For example, pieces
	     // 0–10 at 0.5, 10–20 at 0 and 20–30 at 0.5 yield two items.
	     if (pud.getProb(i) > 0) {
		 ItemImpl item = new ItemImpl(((float) pud.getProb(i)),
			 pud.getLow(i).ToString(),
			 pud.getHigh(i).ToString(),
			 null);
		 items.Add(item);
	     }
	 }
	 return new UncertaintyDistributionDataImpl(items);
     }

     public void WorldStateNodeChanged(SpaceTimeNode node, NodeChangeSummary changeSummary) {
	 // Notifications that carry no property changes are ignored.
	 if (changeSummary._propertiesChanged == null) {
	     return;
	 }
	 if (!WorldState.specialNodeNames.Contains(node.Name)) {
	     Node n = (Node) ws.nodes[node.Name];
	     ArrayList l = (ArrayList) ws.updatedNodes[n];
	     foreach (Change c in changeSummary._propertiesChanged) {
		 string propName = c._sourceId;
		 // A changed property that is already pending in updatedNodes ends the handler without a
		 // flush. One such case is a value written back by flushUpdates before it clears the
		 // table.
		 if (l != null && l.Contains(propName)) {
		     return;
		 }
		 // Special properties are neither learned from nor written back.
		 if (!WorldStateAdapter.specialPropNames.Contains(propName)) {
		     ArrayPUD d1 = NodeAdapter.parseArrayPUDFromSpaceTimeNode(propName, node);
		     updateIntrinsicPropertyValue(n, propName, d1);
		 }
	     }
	 }
	 ((WorldStateAdapter) ws).flushUpdates(this);
     }

     public void WorldStateNodeAdded(SpaceTimeNode node) {
	 // The node is wrapped in a new NodeAdapter, which links it under its parent and parses its
	 // properties before the learner uses it.
	 learnFromNovelNode(new NodeAdapter((WorldStateAdapter) ws, node));
     }

     public void WorldStateGlobalScoreUpdated(double score) {
     }

     public void WorldStateNodeScoreUpdated(string nodeId, double score) {
     }

     public static void Main(string[] args) {
	 XmlDocument doc = new XmlDocument();
	 // Expects the path of a SpaceTime XML document as the first argument. No flush follows, so
	 // learned values are not written back.
	 doc.Load(args[0]);
	 SpaceTimeDataAdapter ssp = SpaceTimeDataAdapterImpl.LoadXml(doc.OuterXml);
	 WorldStateAdapter wsi = new WorldStateAdapter(ssp);
	 IntegratedDynamicLearning dl = new IntegratedDynamicLearning(wsi);

	 dl.learnInitialPUDs();
	 System.Environment.Exit(0);	// the model's update threads would keep the process alive
     }
 }
}
