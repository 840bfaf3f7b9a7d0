/*
 * Learns binned probability distributions (PUDs) for the properties of the inner nodes of a
 * WorldState tree, and for the props of its rule effects, from the distributions held by leaf
 * nodes. The constructor derives a bin count per property. learnInitialPUDs then resets the
 * inner-node and rule-effect PUDs and feeds in every leaf. Each change to a leaf or inner node
 * subtracts the old binned contribution from every ancestor PUD holding that property and adds the
 * new one. It also clears that ancestor's cached Current entry and notifies registered listeners,
 * which getLearnedPUD and the listeners rely on to see fresh values.
 */
using System.Collections;
using System.Xml;

namespace DynamicLearning {
 public class DynamicLearning {
     /// <summary>
     /// Receives learnedPropertyValue callbacks each time an ancestor PUD changes; Main registers
     /// the WorldState itself here.
     /// </summary>
     ArrayList listeners = new ArrayList();

     public void registerListener(LearnedValueListener lvl) {
	 listeners.Add(lvl);
     }

     public void unregisterListener(LearnedValueListener lvl) {
	 listeners.Remove(lvl);
     }

     public void notifyListeners(Node n, string propName) {
	 foreach (LearnedValueListener lvl in listeners) {
	     lvl.learnedPropertyValue(n, propName);
	 }
     }

     /// <summary>
     /// Tuning values: the smoothing constant and the two thresholds are used only by
     /// getLearnedPUD, and inheritWeight scales every inherited contribution.
     /// </summary>
     public int smoothingConstant = 15;
     public double lowerThreshold = 0.2;
     public double upperThreshold = 0.8;
     public double inheritWeight = 0.2;
     public WorldState ws = null;
     Smoother smoother = null;

     public DynamicLearning(WorldState ws) : this(ws, new TrivialSmoother()) { }

     public DynamicLearning(WorldState ws, Smoother smoother) {
	 this.ws = ws;
	 this.smoother = smoother;
	 // If a property lacks a bound, the exception is caught and only its stack trace is printed,
	 // so later properties get no bin count.
	 try {
	     findBinningParams();
	 } catch (System.Exception e) {
	     System.Console.Error.WriteLine("fBP: " + e.StackTrace);
	 }
     }

     public void findBinningParams() {
	 foreach (string s in ws.learnLower.Keys) {
	     int low = (int) ws.learnLower[s];
	     int high = (int) ws.learnUpper[s];
	     // One bin per integer in the range, capped at the default: bounds 1 and 10 give 10 bins
	     // unless defaultBinCount is smaller.
	     int bc = high - low + 1;
	     if (bc < BinnedPUD.defaultBinCount) {
		 ws.learnBinCount[s] = bc;
	     } else {
		 ws.learnBinCount[s] = BinnedPUD.defaultBinCount;
	     }
	 }
     }

     public void learnInitialPUDs() {
	 foreach (Node root in ws.roots) {
	     foreach (Node town in root.getNonLeafDesc()) {
		 // Keys are copied before the loop because assigning into Props while enumerating its own
		 // keys would throw.
		 ArrayList al = new ArrayList(town.Props.Keys);
		 foreach (string prop in al) {
		     int lower = (int) ws.learnLower[prop];
		     int upper = (int) ws.learnUpper[prop];
		     int binCount = (int) ws.learnBinCount[prop];
		     // Every inner-node PUD is replaced with a fresh fixed-count binned PUD, so the leaf
		     // pass below accumulates into these new objects.
		     BinnedPUD pud = BinnedPUD.createFixedCountBins(lower, upper, binCount);
		     town.Props[prop] = pud;
		 }
	     }
	 }
	 foreach (RuleList rl in ws.ruleLists.Values) {
	     foreach (RuleEffect re in rl.rules) {
		 foreach (string prop in new ArrayList(re.Props.Keys)) {
		     int lower = (int) ws.learnLower[prop];
		     int upper = (int) ws.learnUpper[prop];
		     int binCount = (int) ws.learnBinCount[prop];
		     BinnedPUD pud = BinnedPUD.createFixedCountBins(lower, upper, binCount);
		     re.Props[prop] = pud;
		 }
	     }
	 }
	 foreach (Node root in ws.roots) {
	     foreach (Node leaf in root.LeafDesc) {
		 learnFromNovelNode(leaf);
	     }
	 }
     }

     /// <summary>
     /// Treats every property of the leaf as newly seen (no old value), routing it by whether the
     /// leaf inherits it.
     /// </summary>
     public void learnFromNovelNode(Node leaf) {
	 foreach (string propName in leaf.Props.Keys) {
	     ArrayPUD pud = (ArrayPUD) leaf.Props[propName];
	     if (leaf.inheritsProp(propName)) {
		 addInheritedPropertyValue(leaf, propName, pud);
	     } else {
		 addIntrinsicPropertyValue(leaf, propName, pud);
	     }
	 }
     }

     public PUD getLearnedPUD(string nodeName, string propName) {
	 Node n = (Node) ws.nodes[nodeName];
	 // Current acts as a cache that the update methods clear for a property whenever its PUD
	 // changes; this method does not fill it.
	 if (n.Current.Contains(propName)) {
	     return (PUD) n.Current[propName];
	 }
	 PUD spud = (PUD) n.Props[propName];
	 PUD cpud = spud.conform(lowerThreshold, upperThreshold);
	 return smoother.smooth(cpud, smoothingConstant);
     }

     void addIntrinsicPropertyValue(Node n, string propName, ArrayPUD d1) {
	 updateIntrinsicPropertyValue(n, propName, (ArrayPUD) null, d1);
     }

     void addInheritedPropertyValue(Node n, string propName,
	     ArrayPUD d1) {
	 updateInheritedPropertyValue(n, propName, null, d1);
     }

     public void removeIntrinsicPropertyValue(Node n,
	     string propName) {
	 if (n.RawProps[propName] != null) {
	     updateIntrinsicPropertyValue(n, propName, (ArrayPUD) null);
	 }
     }

     public void updateIntrinsicPropertyValue(Node n,
	     string propName, ArrayPUD d1) {
	 // Finds the value currently in effect: the node's own raw value, or else the first one found
	 // by repeatedly stepping to the first entry of Ancestors.
	 ArrayPUD d0 = (ArrayPUD) n.RawProps[propName];
	 Node an = n;
	 while (d0 == null && an.Ancestors.Count > 0) {
	     an = (Node) an.Ancestors[0];
	     d0 = (ArrayPUD) an.RawProps[propName];
	 }
	 if (d1 != null) {
	     updateIntrinsicPropertyValue(n, propName, d0, d1);
	     return;
	 }
	 an = n;
	 // On removal, the node falls back to the nearest ancestor's value, so its own contribution is
	 // retracted and the inherited one is added.
	 while (d1 == null && an.Ancestors.Count > 0) {
	     an = (Node) an.Ancestors[0];
	     d1 = (ArrayPUD) an.RawProps[propName];
	 }
	 updateIntrinsicPropertyValue(n, propName, d0, null);
	 updateInheritedPropertyValue(n, propName, null, d1);
     }

     public void updateIntrinsicPropertyValue(Node n,
	     string propName, ArrayPUD d0, ArrayPUD d1) {
	 // An inheriting node's old value was counted at inheritWeight, so it is retracted at that
	 // weight, while the new intrinsic value counts fully.
	 double wd0 = 1.0, wd1 = 1.0;
	 if (n.inheritsProp(propName)) {
	     wd0 = inheritWeight;
	 }
	 int lower = (int) ws.learnLower[propName];
	 int upper = (int) ws.learnUpper[propName];
	 int binCount = (int) ws.learnBinCount[propName];
	 SparseArrayPUD sd0 = null;
	 SparseArrayPUD sd1 = null;
	 if (d0 != null && d0 != UnknownPUD.Instance) {
	     BinnedPUD bpud = d0.binFixedCountBins(lower, upper, binCount);
	     sd0 = new SparseArrayPUD(bpud);
	 }
	 if (d1 != null && d1 != UnknownPUD.Instance) {
	     BinnedPUD bpud = d1.binFixedCountBins(lower, upper, binCount);
	     sd1 = new SparseArrayPUD(bpud);
	 }
	 if (n.IsLeaf) {
	     foreach (Node an in n.Ancestors) {
		 if (an.Props.Contains(propName)) {
		     an.Current.Remove(propName);
		     BinnedPUD pud = (BinnedPUD) an.Props[propName];
		     if (sd0 != null) {
			 // Example: with wd0 0.2 and sd0 holding 0.5 in bin 3, bin 3 of the ancestor drops by
			 // 0.1.
			 pud.incrementAbsentProb(-1.0 * wd0 * sd0.AbsentProb);
			 for (int r = 0; r < sd0.PieceCount; r++) {
			     int k = sd0.getBinNum(r);
			     pud.incrementBinProb(k, -1.0 * wd0 * sd0.getProb(r));
			 }
		     }
		     if (sd1 != null) {
			 pud.incrementAbsentProb(wd1 * sd1.AbsentProb);
			 for (int r = 0; r < sd1.PieceCount; r++) {
			     int k = sd1.getBinNum(r);
			     pud.incrementBinProb(k, wd1 * sd1.getProb(r));
			 }
		     }
		     notifyListeners(an, propName);
		 }
	     }
	 } else {
	     // An inner node's own value reaches ancestors only through the leaves below it that
	     // inherit it.
	     foreach (Node cn in n.Children) {
		 updateInheritedPropertyValueRec(cn, propName, sd0, sd1);
	     }
	 }
	 // Stored last, so on removal the raw value becomes null.
	 n.RawProps[propName] = d1;
     }

     void updateInheritedPropertyValueRec(Node n, string propName,
	     SparseArrayPUD sd0, SparseArrayPUD sd1) {
	 double w = inheritWeight;
	 // Recursion stops at a node that does not inherit the property, so neither it nor its subtree
	 // is affected by the upstream change.
	 if (n.inheritsProp(propName)) {
	     if (n.IsLeaf) {
		 foreach (Node an in n.Ancestors) {
		     if (an.Props.Contains(propName)) {
			 an.Current.Remove(propName);
			 BinnedPUD pud = (BinnedPUD) an.Props[propName];
			 if (sd0 != null) {
			     pud.incrementAbsentProb(-1.0 * w * sd0.AbsentProb);
			     for (int r = 0; r < sd0.PieceCount; r++) {
				 int k = sd0.getBinNum(r);
				 pud.incrementBinProb(k, -1.0 * w * sd0.getProb(r));
			     }
			 }
			 if (sd1 != null) {
			     pud.incrementAbsentProb(w * sd1.AbsentProb);
			     for (int r = 0; r < sd1.PieceCount; r++) {
				 int k = sd1.getBinNum(r);
				 pud.incrementBinProb(k, w * sd1.getProb(r));
			     }
			 }
			 notifyListeners(an, propName);
		     }
		 }
	     } else {
		 foreach (Node cn in n.Children) {
		     updateInheritedPropertyValueRec(cn, propName, sd0, sd1);
		 }
	     }
	 }
     }

     public void updateInheritedPropertyValue(Node n, string propName, ArrayPUD d0, ArrayPUD d1) {
	 int lower = (int) ws.learnLower[propName];
	 int upper = (int) ws.learnUpper[propName];
	 int binCount = (int) ws.learnBinCount[propName];
	 SparseArrayPUD sd0 = null;
	 SparseArrayPUD sd1 = null;
	 // Nothing happens unless n reports that it inherits the property.
	 if (n.inheritsProp(propName)) {
	     if (d0 != null && d0 != UnknownPUD.Instance) {
		 BinnedPUD bpud = d0.binFixedCountBins(lower, upper, binCount);
		 sd0 = new SparseArrayPUD(bpud);
	     }
	     if (d1 != null && d1 != UnknownPUD.Instance) {
		 BinnedPUD bpud = d1.binFixedCountBins(lower, upper, binCount);
		 sd1 = new SparseArrayPUD(bpud);
	     }
	     updateInheritedPropertyValueRec(n, propName, sd0, sd1);
	 }
     }

     public static void Main(string[] args) {
	 XmlDocument config = new XmlDocument();
	 config.Load(args[0]);
	 WorldStateImpl ws = (WorldStateImpl)WorldStateImpl.readWorldstate(config.DocumentElement);
	 BinnedPUD pub = BinnedPUD.createFixedCountBins(1, 10, 3);
	 System.Console.Error.WriteLine("BIN: " + pub.toXml().OuterXml);
	 // The pass count is read from args[1] only when there are more than two arguments: "cfg.xml 5
	 // out.xml" gives 5 passes, while "cfg.xml out.xml" gives 1 pass and saves to out.xml.
	 int updates = (args.Length > 2) ? int.Parse(args[1]) : 1;
	 while (updates > 0) {
	     // Each pass builds a fresh learner that rebins from scratch, then flushes the updates the
	     // WorldState collected as a listener.
	     DynamicLearning dl = new DynamicLearning(ws, new TrivialSmoother());
	     dl.registerListener(ws);
	     dl.learnInitialPUDs();
	     ws.flushUpdates(dl);
	     updates--;
	 }
	 ws.doc.Save(args[args.Length - 1]);
     }
 }
}
