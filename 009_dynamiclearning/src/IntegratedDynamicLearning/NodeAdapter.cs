using DynamicLearning;
using SpaceTime.DataModel;

namespace IntegratedDynamicLearning {
 public class NodeAdapter:Node {
     const int STRING_TYPE = 2;
     const int UDD_TYPE = 4;
     const int INTEGER_TYPE = 0;
     const int MONEY_TYPE = 7;

     public SpaceTimeNode STNode { get { return stn; } }
     SpaceTimeNode stn = null;

     public NodeAdapter(WorldStateAdapter ws, SpaceTimeNode stn) {
	 this.stn = stn;

	 if (stn.Parent != null && stn.Parent.Name != null) {
	     string parName = stn.Parent.Name;
	     Node n = (Node) (ws.nodes[parName]);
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
	 if (stn.GetProperty(propName) != null) {
	     pv = stn.GetProperty(propName).GetOriginalValue();
	     if (pv == null) {
		 pv = stn.GetProperty(propName).GetValue();
	     }
	 }
	 if (pv == null) {
	     return null;
	 }
	 if (pv.StoredDataType == STRING_TYPE) {
	     if (pv.StringValue == "unknown") {
		 return UnknownPUD.Instance;
	     } else if (pv.StringValue == "absent") {
		 return AbsentPUD.Instance;
	     }
	 } else if (pv.StoredDataType == UDD_TYPE) {
	     return parseArrayPUDFromUDD(propName, pv.UncertaintyData);
	 } else if (pv.StoredDataType == INTEGER_TYPE) {
	     return ArrayPUD.createDeltaFunction(pv.IntValue);
	 } else if (pv.StoredDataType == MONEY_TYPE) {
	     return ArrayPUD.createDeltaFunction(pv.MoneyValue);
	 }
	 return null;
     }

     public static ArrayPUD parseArrayPUDFromUDD(string propName, UncertaintyDistributionData udd) {
	 ArrayPUD pud = new ArrayPUD(udd.Size());
	 for (int j = 0; j < udd.Size(); j++) {
	     Item it = udd.GetItem(j);
	     pud.addPiece(int.Parse(it.Low), int.Parse(it.High), it.Uncertainty);
	 }
	 return pud;
     }

     public override string NodeName { get { return stn.Name; } }
 }
}
