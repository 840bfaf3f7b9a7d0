/*
 * Wraps a SpaceTime node as a learner Node and turns its property values into ArrayPUD
 * distributions. Construction links the node under its parent, creating and registering adapters
 * for missing ancestors recursively. It then parses each property through Node.initProp, which
 * calls back into parseArrayPUDFromObject. The static parsers map stored data type codes to
 * distributions and are also used directly by the change handler.
 */
using DynamicLearning;
using SpaceTime.DataModel;

namespace IntegratedDynamicLearning {
 public class NodeAdapter:Node {
     /// <summary>
     /// These are stored data type codes of the data model. Any other code, and any string other
     /// than the two markers, parses to null.
     /// </summary>
     const int STRING_TYPE = 2;
     const int UDD_TYPE = 4;
     const int INTEGER_TYPE = 0;
     const int MONEY_TYPE = 7;

     public SpaceTimeNode STNode { get { return stn; } }
     SpaceTimeNode stn = null;

     public NodeAdapter(WorldStateAdapter ws, SpaceTimeNode stn) {
	 this.stn = stn;

	 // The parent is handled before the properties: initParent copies the parent's distributions
	 // first, so this node's own values then overwrite the inherited ones.
	 if (stn.Parent != null && stn.Parent.Name != null) {
	     string parName = stn.Parent.Name;
	     Node n = (Node) (ws.nodes[parName]);
	     // A parent not yet in ws.nodes is built here, and its constructor resolves its own parent
	     // the same way, so whole ancestor chains are created top-down.
	     if (n == null) {
		 SpaceTimeNode parNode = ws.GetNodeById(parName);
		 n = new NodeAdapter(ws, parNode);
		 ws.nodes.Add(n.NodeName, n);
	     }
	     initParent(n);
	 }

	 DMArrayList propNames = stn.GetPropertyNames();
	 for (int i = 0; i < propNames.Count(); i++) {
	     string propName = (string) propNames.GetAt(i);
	     try {
		 initProp(propName, stn, ws);
	     } catch (System.Exception e) {
		 // The failing node and property are logged, then the exception is rethrown to the caller.
		 System.Console.Error.WriteLine("INITPROP: " + NodeName + "/" + propName);
		 System.Console.Error.WriteLine("INITPROPEX: " + e);
		 throw e;
	     }
	 }
     }

     public override ArrayPUD parseArrayPUDFromObject(string propName, object obj) {
	 return parseArrayPUDFromSpaceTimeNode(propName, (SpaceTimeNode) obj);
     }

     public static ArrayPUD parseArrayPUDFromSpaceTimeNode(string propName, SpaceTimeNode stn) {
	 PropertyValue pv = null;
	 SpaceTimeProperty p = stn.GetProperty(propName);
	 if (p != null) {
	     // The original value is preferred over the current value. With neither, the fields of the
	     // property itself are read, and a missing property gives null.
	     pv = p.GetOriginalValue();
	     if (pv == null) {
		 pv = p.GetValue();
	     }
	 }
	 if (pv == null) {
	     // the data model keeps the value on the property itself
	     return p == null ? null : parseArrayPUD(propName, p.StoredDataType, p.StringValue, p.GetUncertaintyData(), p.IntValue, p.MoneyValue);
	 }
	 return parseArrayPUD(propName, pv.StoredDataType, pv.StringValue, pv.UncertaintyData, pv.IntValue, pv.MoneyValue);
     }

     static ArrayPUD parseArrayPUD(string propName, int storedDataType, string stringValue, UncertaintyDistributionData udd, int intValue, int moneyValue) {
	 if (storedDataType == STRING_TYPE) {
	     // "unknown" and "absent" are the markers that flushUpdates writes back, so they
	     // round-trip to the same singletons.
	     if (stringValue == "unknown") {
		 return UnknownPUD.Instance;
	     } else if (stringValue == "absent") {
		 return AbsentPUD.Instance;
	     }
	 } else if (storedDataType == UDD_TYPE) {
	     return parseArrayPUDFromUDD(propName, udd);
	 } else if (storedDataType == INTEGER_TYPE) {
	     // Plain integers and money values become a delta function at that single value.
	     return ArrayPUD.createDeltaFunction(intValue);
	 } else if (storedDataType == MONEY_TYPE) {
	     return ArrayPUD.createDeltaFunction(moneyValue);
	 }
	 return null;
     }

     public static ArrayPUD parseArrayPUDFromUDD(string propName, UncertaintyDistributionData udd) {
	 ArrayPUD pud = new ArrayPUD(udd.Size());
	 for (int j = 0; j < udd.Size(); j++) {
	     Item it = udd.GetItem(j);
	     // Low and High must be integer strings, or int.Parse throws. An item "5" to "9" with
	     // uncertainty 0.3 becomes a piece 5–9 with weight 0.3.
	     pud.addPiece(int.Parse(it.Low), int.Parse(it.High), it.Uncertainty);
	 }
	 return pud;
     }

     public override string NodeName { get { return stn.Name; } }
 }
}
