/*
 * Backs a Node with an XML element. The constructor reads the id, links the node to the parent
 * named by its first isA edge or registers it as a root, and then records each p child by its type
 * attribute before handing it to initProp. replaceProp writes a distribution back into the element
 * through alterEl and keeps xmlProps in step with the element's children. parseArrayPUDFromObject
 * reverses the encoding that alterEl produces.
 */
using System;
using System.Xml;
using System.Collections;

namespace DynamicLearning
{
    public class NodeImpl : Node
    {
        public static int maxTreeDepth = 5;

        public XmlElement XML = null;
        /// <summary>
        /// Maps each property name to its current p element, or to null after that element has been
        /// removed.
        /// </summary>
        public Hashtable xmlProps = new Hashtable();
        
        private string nodeName;

        public override string NodeName
        {
            get { return this.nodeName; }
        }
        public override ArrayPUD parseArrayPUDFromObject(string propName, object obj)
        {
            // obj must be an XmlElement, otherwise the cast throws InvalidCastException.
            XmlElement el = (XmlElement)obj;
            if (el.InnerText.Equals("unknown"))
            {
                return UnknownPUD.Instance;
            }
            if (el.InnerText.Equals("absent"))
            {
                return AbsentPUD.Instance;
            }
            return ArrayPUD.parseFromXml(el);
        }

        public static void alterEl(XmlElement newProp, PUD pud, XmlDocument doc)
        {
            if (pud is UnknownPUD)
            {
                newProp.AppendChild(doc.CreateTextNode("unknown"));
                return;
            }
            if (pud is AbsentPUD)
            {
                newProp.AppendChild(doc.CreateTextNode("absent"));
                return;
            }
            // toXml builds its node in a fresh XmlDocument, so the node must be imported before
            // AppendChild accepts it. The public form holds normalized weights, or just a plain
            // integer when a single value is certain.
            XmlNode pudXml = doc.ImportNode(pud.toXml(false), true);
            newProp.AppendChild(pudXml);
        }

        public static void replaceProp(NodeImpl leafI, string propName, PUD pud)
        {
            XmlDocument doc = leafI.XML.OwnerDocument;
            XmlElement newProp = doc.CreateElement("p");
            newProp.SetAttribute("type", propName);
            alterEl(newProp, pud, doc);
            Console.Error.WriteLine("ALTERTO: " + newProp.OuterXml);
            XmlElement oldProp = (XmlElement)leafI.xmlProps[propName];
            // Unknown is written explicitly only on nodes without ancestors. On any other node the
            // p element is removed instead.
            if (!(pud is UnknownPUD) || leafI.AncestorCount == 0)
            {
                if (oldProp != null)
                {
                    Console.Error.WriteLine("FORGETXML: " + oldProp.OuterXml);
                    leafI.XML.ReplaceChild(newProp, oldProp);
                }
                else
                {
                    Console.Error.WriteLine("FORGETXML: NULL");
                    leafI.XML.AppendChild(newProp);
                }
                // Storing the new element lets the next replaceProp call find it and replace it.
                leafI.xmlProps[propName] = newProp;
            } else
            {
                if (oldProp != null)
                { // we already have an xml prop to delete!
                    leafI.XML.RemoveChild(oldProp);
                }
                // A null entry makes a later replaceProp append rather than replace.
                leafI.xmlProps[propName] = null;
            }
        }
        public NodeImpl(WorldState ws, XmlElement el)
        {
            this.nodeName = el.GetAttribute("id");
            XmlNodeList isAs = el.SelectNodes("edge[@type='isA']");
            if (isAs.Count == 0)
            {
                Console.Error.WriteLine("NEWROOT: " + this.nodeName);
                ws.roots.Add(this);
            }
            else
            {
                // Only the first isA edge is used, and the parent must already be registered in
                // ws.nodes under that id.
                string parentName = ((XmlElement)isAs[0]).GetAttribute("to");
                Console.Error.WriteLine(this.nodeName + " CHILD OF " + parentName);
                NodeImpl parent = (NodeImpl)ws.nodes[parentName];
                this.initParent(parent);
            }
            // now collect raw props
            XmlNodeList props = el.SelectNodes("./p");
            foreach (XmlNode pEl in props)
            {
                XmlElement pel = (XmlElement)pEl;
                string propName = pel.GetAttribute("type");
                this.xmlProps[propName] = pel;
                this.initProp(propName, pel, ws);
            }
        }

        /// <summary>
        /// Builds a key such as "cat/color" from the node name and the property name.
        /// </summary>
        public static string getInherKey(Node n, string propName)
        {
            return n.NodeName + "/" + propName;
        }

    }
}
