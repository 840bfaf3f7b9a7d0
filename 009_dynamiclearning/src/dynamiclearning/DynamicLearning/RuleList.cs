/*
 * Loads a rules XML file and turns each rule that has a property defaulting to unknown into a
 * RuleEffect node of the world state. For each such default, readRuleList walks up to the
 * enclosing rule. It then attaches that rule as parent of every leaf under the node named by the
 * rule's type attribute, where the leaf meets all of the rule's known/unknown constraints. Only
 * rules that matched at least one leaf get their unknown properties initialised and are added to
 * ws.nodes. If no rule is kept, the method returns null.
 */
using System;
using System.Xml;
using System.Collections;

namespace DynamicLearning
{
    public class RuleList
    {
        public XmlDocument doc;
        public ArrayList rules = new ArrayList();

        public static RuleList readRuleList(string filename, WorldState ws)
        {
            RuleList rulesList = new RuleList();
            XmlTextReader tr = new XmlTextReader(filename);
            // With no resolver, external DTDs or entities referenced by the file are not fetched.
            tr.XmlResolver = null;
            rulesList.doc = new XmlDocument();
            rulesList.doc.Load(tr);

            XmlNodeList defaultUnknownElems = rulesList.doc.SelectNodes(
                "//p/default[unknown]|//p/default[string(.) = 'unknown']");
            ArrayList seenRules = new ArrayList();
            foreach (XmlElement defaultUnknownElem in defaultUnknownElems)
            {
                XmlElement ruleParent= (XmlElement)defaultUnknownElem.ParentNode;
                // Every matched default needs a rule ancestor, because each parent is cast to
                // XmlElement on the way up.
                while (!ruleParent.LocalName.Equals("rule"))
                {
                    ruleParent= (XmlElement)ruleParent.ParentNode;
                }
                // OK, WE HAVE A RULE
                if (seenRules.Contains(ruleParent))
                {
                    continue;
                }
                // Recording the rule means a rule with several unknown defaults produces just one
                // RuleEffect.
                seenRules.Add(ruleParent);
                RuleEffect re = new RuleEffect(ruleParent, defaultUnknownElem);

                string propertyNameToEffect = ruleParent.GetAttribute("type");
                bool works = false;
                Node typeNode = (Node)(ws.nodes[propertyNameToEffect]);
                if (typeNode != null)
                {
                    foreach (Node n in typeNode.LeafDesc)
                    {
                        if (re.appliesTo(n))
                        {
                            works = true;
                            n.initParent(re);
                        }
                    }
                }
                // A rule that matched no leaf was never attached as a parent, and it is not
                // registered either.
                if (works==false)
                {
                    continue;
                }
                re.initProp(ws);
                rulesList.rules.Add(re);
                // The key is NodeName, which is the rule's id attribute.
                ws.nodes.Add(re.NodeName, re);
            }
            if (rulesList.rules.Count == 0)
            {
                return null;
            }
            return rulesList;
        }
    }

    public class RuleEffect : Node
    {
        string ruleName;
        string propName;
        /// <summary>
        /// Holds the direct p children with type='property'; a leaf matches only if every one of
        /// them holds.
        /// </summary>
        protected ArrayList constraints = new ArrayList();

        public XmlElement defElem;
        XmlElement ruleElem;

        public RuleEffect(XmlElement ruleElem, XmlElement defElem)
        {
            ruleName = ruleElem.GetAttribute("id");
            this.ruleElem = ruleElem;
            propName = defElem.GetAttribute("type");
            this.defElem = defElem;
            foreach (XmlElement wsPel in ruleElem.SelectNodes("p[@type='property']"))
            {

                constraints.Add(wsPel);
            }
        }

        public string PropName
        {
            get { return this.propName; }
        }

        /// <summary>
        /// Every unknown-defaulted property anywhere inside the rule is set to the UnknownPUD
        /// singleton, not only the one in defElem.
        /// </summary>
        public void initProp(WorldState ws)
        {
            foreach (XmlElement unknownDefault in this.ruleElem.SelectNodes(
                ".//p/default[unknown]|.//p/default[string(.) = 'unknown']"))
            {
                string propertyNameToEffect = unknownDefault.GetAttribute("type");
                this.initProp(propertyNameToEffect, UnknownPUD.Instance, ws);
            }
        }
        public override string NodeName
        {
            get { return this.ruleName; }
        }

        /// <summary>
        /// Nothing is parsed here: obj must already be an ArrayPUD, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public override ArrayPUD parseArrayPUDFromObject(string propName, object obj)
        {
            return (ArrayPUD)obj;
        }

        /// <summary>
        /// An empty constraint list matches every leaf.
        /// </summary>
        public bool appliesTo(Node leaf)
        {
            foreach (XmlElement constraint in constraints)
            {
                if (!RuleEffect.appliesTo(constraint, leaf))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The constraint text must be exactly 'unknown' or 'known'. 'unknown' matches only the
        /// UnknownPUD singleton, compared by reference, and 'known' matches any other value. Any
        /// other text never matches.
        /// </summary>
        public static bool appliesTo(XmlElement constraint, Node leaf)
        {
            string conProperty = constraint.GetAttribute("property");
            string wantValue = constraint.InnerText;
            PUD has = (PUD)leaf.RawProps[conProperty];
            if ((has == UnknownPUD.Instance) && wantValue.Equals("unknown"))
            {
                return true;
            }
            if ((has != UnknownPUD.Instance) && wantValue.Equals("known"))
            {
                return true;
            }
            return false;
        }

    }

}
