/*
 * Builds a world state from XML, writes it back with unknown properties marked, and batches
 * learned property updates. readWorldstate maps each pdef id to its type and wraps every node
 * element whose id is not a special name in a NodeImpl keyed by its name. learnedPropertyValue
 * records which node properties changed during learning. flushUpdates later fetches the learned
 * values from DynamicLearning, puts them into the nodes, and starts a new empty batch.
 */
using System;
using System.Xml;
using System.Collections;
namespace DynamicLearning
{
	public class WorldStateImpl : WorldState, LearnedValueListener
	{
        public XmlDocument doc=null;
        private ArrayList leafs = new ArrayList();
		public override System.Collections.ArrayList Leafs
		{
			get
			{
				return this.leafs;
			}
		}
		public static WorldState readWorldstate(System.Xml.XmlElement root)
		{
			WorldStateImpl worldStateImpl = new WorldStateImpl();
			worldStateImpl.doc = root.OwnerDocument;
			System.Xml.XmlNodeList xmlNodeList = root.SelectNodes(".//pdef");
			foreach (System.Xml.XmlNode xmlNode in xmlNodeList)
			{
				System.Xml.XmlElement xmlElement = (System.Xml.XmlElement)xmlNode;
				worldStateImpl.types.Add(xmlElement.GetAttribute("id"), xmlElement.GetAttribute("type"));
			}
			System.Xml.XmlNodeList xmlNodeList2 = root.SelectNodes(".//node");
			foreach (System.Xml.XmlNode xmlNode2 in xmlNodeList2)
			{
				System.Xml.XmlElement xmlElement2 = (System.Xml.XmlElement)xmlNode2;
				if (!WorldState.specialNodeNames.Contains(xmlElement2.GetAttribute("id")))
				{
					NodeImpl nodeImpl = new NodeImpl(worldStateImpl, xmlElement2);
					nodeImpl.XML = xmlElement2;
                    worldStateImpl.nodes.Add(nodeImpl.NodeName, nodeImpl);
				}
			}
			return worldStateImpl;
		}
		public System.Xml.XmlDocument saveWorldstate(System.Xml.XmlDocument oldDoc)
		{
			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			// Re-parsing the serialized XML makes an independent copy, so later edits never change
			// oldDoc.
			xmlDocument.LoadXml(oldDoc.OuterXml);
			return xmlDocument;
		}
		public void saveWorldstate(System.Xml.XmlDocument oldDoc, string filename)
		{

            System.Xml.XmlDocument xmlDocument = saveWorldstate(oldDoc);
			TickTock tickTock = new TickTock("query", 0.1);
			TickTock tickTock2 = new TickTock("alter", 0.1);
			
			PUD pud;
            foreach (Node n in this.nodes.Values)
            {
                Console.Error.WriteLine("ALTER: " + n.NodeName);
                foreach (string propName in n.Props.Keys)
                {
                    pud = (PUD)n.Props[propName];
                    // Node and property names are placed inside single-quoted XPath literals, so
                    // they must not contain a single quote.
                    string propNodeXPath = "//node[@id='" + n.NodeName + "']";
                    propNodeXPath = propNodeXPath + "/p[@type='" + propName + "']";
                    // The tick/tock pairs time the lookup and the edit separately.
                    tickTock.tick();
                    XmlElement el = (XmlElement)(xmlDocument.SelectSingleNode(propNodeXPath));
                    tickTock.tock();
                    Console.Error.WriteLine(("ALTER: " + n.NodeName + "/" + propName));
                    Console.Error.WriteLine("TO: " + pud);
                    // A property with no matching p element in the document is skipped.
                    if (el != null)
                    {
                        tickTock2.tick();
                        Console.Error.WriteLine("FROM: " + el.OuterXml);
                        // Walking the children backwards keeps the indices not yet visited valid
                        // while RemoveChild shrinks the list. Only UnknownPUD values rewrite the
                        // element, replacing its content with the text 'unknown'; any other value
                        // leaves it unchanged.
                        for (int i = el.ChildNodes.Count - 1; i >= 0; i--)
                        {
                            XmlNode eel = el.ChildNodes[i];
                            if (pud is UnknownPUD && eel.NodeType != XmlNodeType.Attribute)
                            {
                                el.RemoveChild(eel);
                            }
                        }
                        Console.Error.WriteLine("NOW: " + el.OuterXml);
                        if (pud is UnknownPUD)
                        {
                            el.AppendChild(xmlDocument.CreateTextNode("unknown"));
                        }
                        Console.Error.WriteLine("THEN: " + el.OuterXml);
                        tickTock2.tock();
                    }
                }
            }
            xmlDocument.Save(filename);
		}

        /// <summary>
        /// Maps each node to the names of its changed properties; learnedPropertyValue fills it and
        /// flushUpdates empties it.
        /// </summary>
        private Hashtable updatedNodes = new Hashtable();

        public void learnedPropertyValue(Node n, String propName)
        {
            ArrayList updatedProps = (ArrayList)this.updatedNodes[n];
            if (updatedProps == null)
            {
                updatedProps = new ArrayList();
                this.updatedNodes[n] = updatedProps;
            }
            // Each property is listed once per node, however often it is learned.
            if(!updatedProps.Contains(propName))
            {
                updatedProps.Add(propName);
            }
        }

        public void flushUpdates(DynamicLearning dl)
        {
            // Keys are cast to NodeImpl, so only NodeImpl nodes may be reported before a flush.
            foreach (NodeImpl leafI in this.updatedNodes.Keys)
            {
                ArrayList myList = (ArrayList)this.updatedNodes[leafI];
                foreach (string propName in myList)
                {
                    Console.Error.WriteLine("UPDATE " + leafI.NodeName + "/" + propName);
                    PUD updatedPUD = (PUD)dl.getLearnedPUD(leafI.NodeName, propName);
                    NodeImpl.replaceProp(leafI, propName, updatedPUD);
                }
            }
            // Swapping in a new table starts the next batch empty.
            this.updatedNodes = new Hashtable();
        }
	}
}
