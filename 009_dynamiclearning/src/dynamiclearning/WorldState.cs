/*
 * Holds the learner's shared world data: root nodes, node lookup by name, property types, learning
 * bounds for each property, rule lists and the pending updatedNodes table. Subclasses supply the
 * leaf nodes.
 */
using System.Collections;

namespace DynamicLearning {
 public abstract class WorldState {
     public static ArrayList specialNodeNames = new ArrayList(new string[] { "grass" });
     public ArrayList roots = new ArrayList();
     public Hashtable ruleLists = new Hashtable();
     public Hashtable types = new Hashtable();
     public Hashtable nodes = new Hashtable();
     public Hashtable learnLower = new Hashtable();
     public Hashtable learnUpper = new Hashtable();
     public Hashtable learnBinCount = new Hashtable();
     public Hashtable updatedNodes = new Hashtable();
     public abstract ArrayList Leafs { get; }
 }
}
