/*
 * Keeps a learner node's property distributions and its place in the node tree. initParent links a
 * node under its parent, copies the parent's distributions and updates the ancestor and
 * leaf-descendant lists. initProp then stores the node's own parsed values, marks them unknown on
 * ancestors that lack them and widens the world state's learning bounds. Subclasses supply the
 * node name and the parsing of raw values.
 */
using System;
using System.Collections;

namespace DynamicLearning {
 public abstract class Node {
     /// <summary>
     /// props holds effective values, whether own or inherited, while rawProps holds only the
     /// values parsed for this node.
     /// </summary>
     protected Hashtable props = new Hashtable();
     protected Hashtable rawProps = new Hashtable();
     int ancestorCount = 0;
     ArrayList ancestors = new ArrayList();
     protected ArrayList leafDesc = new ArrayList();
     protected ArrayList children = new ArrayList();
     Hashtable current = new Hashtable();
     public abstract string NodeName { get; }

     public abstract ArrayPUD parseArrayPUDFromObject(string propName,
	     object obj);

     public Hashtable Props { get { return props; } }
     public Hashtable RawProps { get { return rawProps; } }
     public int AncestorCount { get { return ancestorCount; } }
     public ArrayList Ancestors { get { return ancestors; } }
     public ArrayList LeafDesc { get { return leafDesc; } }
     public ArrayList Children { get { return children; } }
     public bool IsLeaf { get { return (Children.Count == 0); } }

     public ArrayList getNonLeafDesc() {
	 // A leaf yields an empty list. Otherwise the result is this node followed, in preorder, by
	 // every non-leaf below it.
	 ArrayList towns = new ArrayList();
	 if (IsLeaf) {
	     return towns;
	 }
	 towns.Add(this);
	 foreach (Node n in Children) {
	     ArrayList L = n.getNonLeafDesc();
	     if (L != null) {
		 towns.AddRange(L);
	     }
	 }
	 return towns;
     }

     public bool inheritsProp(string propName) {
	 // True when the node has no own parsed value, so any entry in Props came from its parent or
	 // is an unknown placeholder.
	 return (RawProps[propName] == null);
     }

     public Hashtable Current { get { return current; } }

     public void addAncestor(Node n) {
	 ancestors.Add(n);
	 ancestorCount++;
     }

     internal void initParent(Node parNode) {
	 addAncestor(parNode);
	 foreach (string pn in parNode.Props.Keys) {
	     // Add throws on duplicate keys, so this must run while props is still empty, which is why
	     // NodeAdapter calls it before initProp.
	     props.Add(pn, parNode.Props[pn]);
	 }
	 parNode.children.Add(this);
	 parNode.LeafDesc.Add(this);
	 // For example, with A above B, attaching C to B gives C the ancestors B then A, and A's leaf
	 // list swaps B for C.
	 for (int i = 0; i < parNode.AncestorCount; i++) {
	     Node an = (Node) parNode.Ancestors[i];
	     addAncestor(an);
	     an.LeafDesc.Remove(parNode);
	     an.LeafDesc.Add(this);
	 }
     }
     protected PUD initProp(string propName, object obj, WorldState ws) {
	 string type = (string) ws.types[propName];
	 ArrayPUD pud = null;
	 // Only int and money properties are parsed. The type must be present in ws.types, because a
	 // missing entry makes type null and Equals then throws.
	 if (type.Equals("int") || type.Equals("money")) {
	     pud = parseArrayPUDFromObject(propName, obj);
	 }
	 if (pud != null) {
	     if (!ws.learnLower.ContainsKey(propName)) {
		 ws.learnLower[propName] = int.MaxValue;
	     }
	     if (!ws.learnUpper.ContainsKey(propName)) {
		 ws.learnUpper[propName] = int.MinValue;
	     }
	     props[propName] = pud;
	     rawProps[propName] = pud;
	     foreach (Node a in Ancestors) {
		 // Ancestors without the property get an unknown placeholder, so each ancestor of a node
		 // with a value holds a key for it.
		 if (a.Props[propName] == null) {
		     a.Props[propName] = UnknownPUD.Instance;
		 }
	     }
	     // Bounds widen over all parsed values: pieces 10–20 and 5–15 leave a lower bound of 5 and
	     // an upper bound of 20.
	     ws.learnLower[propName] = Math.Min((int) ws.learnLower[propName], pud.LowerBound);
	     ws.learnUpper[propName] = Math.Max((int) ws.learnUpper[propName], pud.UpperBound);
	 }
	 return pud;
     }
 }
}
