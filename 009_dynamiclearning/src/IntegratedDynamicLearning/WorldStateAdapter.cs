/*
 * Adapts a SpaceTime data model to the learner's WorldState. Construction records property types,
 * wraps rooms and requests as NodeAdapters and chooses the root nodes. As the learner's value
 * listener, it collects in updatedNodes, for each node, the names of properties that received
 * learned values. flushUpdates must then be called to write those values into SpaceTime properties
 * or old-style rule documents, reload changed rules into the data model and clear the table.
 */
using System;
using System.Collections;
using System.Xml;
using DynamicLearning;
using SpaceTime.DataModel;

namespace IntegratedDynamicLearning {
 public class WorldStateAdapter: WorldState, LearnedValueListener {
     /// <summary>
     /// These properties are excluded from learning input and from write-back.
     /// </summary>
     public static ArrayList specialPropNames = new ArrayList(new string[] { "currentRoomCost", "PerHourCost" });

     public void learnedPropertyValue(Node n, string propName) {
	 // Each node maps to a list of property names without duplicates, so repeated learning of the
	 // same property yields one write.
	 ArrayList L = (ArrayList) updatedNodes[n];
	 if (L == null) {
	     L = new ArrayList();
	     updatedNodes[n] = L;
	 }
	 if (!L.Contains(propName)) {
	     L.Add(propName);
	 }
     }

     public void flushUpdates(IntegratedDynamicLearning idl) {
	 int updates = 0;
	 foreach (Node n in updatedNodes.Keys) {
	     if (n is NodeAdapter) {
		 NodeAdapter na = (NodeAdapter) n;
		 ArrayList al = (ArrayList) updatedNodes[na];
		 foreach (string propName in al) {
		     if (!WorldStateAdapter.specialPropNames.Contains(propName)) {
			 SpaceTimeProperty prop = na.STNode.GetProperty(propName);
			 // A found property owned by another node was reached through an ancestor. Writing to
			 // it would change that ancestor, so the node gets its own new property instead.
			 if (prop == null || !prop.OwnerNode.Name.Equals(n.NodeName)) {
			     prop = adapter.CreateProperty(propName);
			     na.STNode.AddProperty(prop);
			 }
			 try {
			     idl.getLearnedPUD(na.NodeName, propName);
			     UncertaintyDistributionData udd = idl.getLearnedPUD(na.STNode, propName);
			     prop.SetUncertaintyData(udd);
			 } catch (AbsentPUDException) {
			     prop.SetStringValue("absent");
			 } catch (UnknownPUDException) {
			     prop.SetStringValue("unknown");
			 }
		     }
		 }
	     } else if (n is RuleEffect) {
		 RuleEffect re = (RuleEffect) n;
		 // Rule effects are rewritten only for rules loaded from files. Each rewrite replaces the
		 // rule's XML element content with the learned distribution and counts one update.
		 if (!idl.newDefaultRules) {
		     XmlElement el = re.defElem;
		     el.RemoveAll();
		     PUD pud = idl.getLearnedPUD(re.NodeName, re.PropName);
		     el.AppendChild(el.OwnerDocument.ImportNode(pud.toXml(false), true));
		     el.SetAttribute("type", re.PropName);
		     updates++;
		 }
	     }
	 }
	 // Any rewritten rule causes each loaded rule document to be saved to a temporary file,
	 // reloaded into the data model, and then deleted.
	 if (updates > 0) {
	     string modifiedRoomPath = adapter.WorkingPath + "\\temp\\room1.rul";
	     string modifiedEventPath = adapter.WorkingPath + "\\temp\\event1.rul";
	     if (ruleLists["room"] != null) {
		 ((RuleList) ruleLists["room"]).doc.Save(modifiedRoomPath);
		 adapter.LoadRoomDefaultRules(modifiedRoomPath);
		 System.IO.File.Delete(modifiedRoomPath);
	     }
	     if (ruleLists["event"] != null) {
		 ((RuleList) ruleLists["event"]).doc.Save(modifiedEventPath);
		 adapter.LoadEventDefaultRules(modifiedEventPath);
		 System.IO.File.Delete(modifiedEventPath);
	     }
	 }
	 // The table is replaced after the loop, because a Hashtable cannot be modified while it is
	 // enumerated; later learning therefore starts empty.
	 updatedNodes = new Hashtable();
     }

     public SpaceTimeNode GetNodeById(string s) {
	 return (adapter.GetNodeById(s));
     }

     public override ArrayList Leafs {
	 get {
	     // Each read builds new NodeAdapter wrappers for the leaf rooms and requests instead of
	     // reusing entries of nodes. These wrappers attach themselves to their parents through
	     // initParent.
	     ArrayList towns = new ArrayList();
	     DMArrayList townsamel = adapter.GetLeafNodesById("room");
	     for (int i = 0; i < townsamel.Count(); i++) {
		 SpaceTimeNode node = (SpaceTimeNode) townsamel.GetAt(i);
		 towns.Add(new NodeAdapter(this, node));
	     }
	     townsamel = adapter.GetLeafNodesById("request");
	     for (int i = 0; i < townsamel.Count(); i++) {
		 SpaceTimeNode node = (SpaceTimeNode) townsamel.GetAt(i);
		 towns.Add(new NodeAdapter(this, node));
	     }
	     return towns;
	 }
     }

     SpaceTimeDataAdapter adapter = null;

     public WorldStateAdapter(SpaceTimeDataAdapter adapter) {
	 try {
	     this.adapter = adapter;
	     for (int i = 0; i < adapter.PdefCount(); i++) {
		 SpaceTimeNodePropertyDef stpd = adapter.PdefAt(i);
		 String propName = stpd.Id;
		 types[propName] = stpd.Type;
		 // Bounds start inverted so that the first parsed distribution sets both: MaxValue and
		 // MinValue give way to any real bound.
		 learnLower[propName] = int.MaxValue;
		 learnUpper[propName] = int.MinValue;
	     }
	     DMArrayList rooms = adapter.GetRooms();
	     for (int i = 0; i < rooms.Count(); i++) {
		 SpaceTimeNode node = (SpaceTimeNode) rooms.GetAt(i);
		 // Nodes named in specialNodeNames are skipped and never become learner nodes.
		 if (!specialNodeNames.Contains(node.Name)) {
		     Node n = new NodeAdapter(this, node);
		     nodes.Add(n.NodeName, n);
		 }
	     }
	     // The node named "room" is a root. Requests without a parent are roots too, followed by
	     // the node named "request".
	     Node roomNode = (Node) nodes["room"];
	     roots.Add(roomNode);
	     DMArrayList requests = adapter.GetRequests();
	     for (int i = 0; i < requests.Count(); i++) {
		 SpaceTimeNode node = (SpaceTimeNode) requests.GetAt(i);
		 if (!specialNodeNames.Contains(node.Name)) {
		     Node n = new NodeAdapter(this, node);
		     if (node.Parent == null) {
			 roots.Add(n);
		     }
		     nodes.Add(n.NodeName, n);
		 }
	     }
	     Node requNode = (Node) nodes["request"];
	     roots.Add(requNode);
	 } catch (System.Exception e) {
	     // Failures are only logged, which leaves a partly built world state.
	     System.Console.Error.WriteLine("WSA: " + e);
	 }
     }
 }
}
