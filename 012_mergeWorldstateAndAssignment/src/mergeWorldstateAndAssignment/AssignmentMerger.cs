/*
 * Merges assignment results into a world-state XML file. Node assignments are read from the
 * assignment file's scenario element into a table keyed by node id. They are then written into the
 * matching node elements of the world file's scenario, and the changed world document is saved to
 * the output file. The table must be filled before doMerge runs, because doMerge only reads it.
 * Any exception, including XML parse errors, reaches Main's handler and is printed.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;

namespace mergeWorldstateAndAssignment
{
	class AssignmentMerger
	{
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				if (args.Length != 3)
				{
					Console.WriteLine("Parameters: <assignmentFile> <worldFile> <outFile>");
				}
				else
				{
					// The output path is not checked; StreamWriter creates or overwrites it.
					if (File.Exists(args[0]) && File.Exists(args[1]))
					{
						mergeAssignments(args[0], args[1], args[2]);
					}
					else
					{
						Console.WriteLine("One or more of the input files not found!");
					}
                }
            }
			catch (Exception exc)
			{
				Console.WriteLine("Exception encountered:" + exc.Message);
			}
		}

		private static void mergeAssignments(string assnFile, string worldFile, string outFile)
		{
			XmlDocument assnDoc = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while loading.
			assnDoc.XmlResolver = null;
			assnDoc.Load(assnFile);
			XmlDocument worldDoc = new XmlDocument();
			worldDoc.XmlResolver = null;
			worldDoc.Load(worldFile);

			Hashtable assignmentList = new Hashtable();

			fillAssignmentList(assnFile, assignmentList);

			doMerge(worldDoc, assignmentList);

			StreamWriter sw = new StreamWriter(outFile);
			sw.Write(worldDoc.OuterXml);
			sw.Flush();
			sw.Close();
		}

		public static void fillAssignmentList(string assignXML, Hashtable assignmentList)
		{
			if(!File.Exists(assignXML))
			{
				Console.WriteLine("Assignment file \"" + assignXML + "\" not found!");
				return;
			}

			XmlTextReader xmlR = new XmlTextReader(assignXML);
			xmlR.XmlResolver = null;
			xmlR.WhitespaceHandling = WhitespaceHandling.None;
			XmlDocument solXML = new XmlDocument();
			solXML.XmlResolver = null;
			solXML.Load(xmlR);
			xmlR.Close();

			// ChildNodes[1] is the second top-level node, such as the root element after an XML
			// declaration. If several children are named scenario, only the last one is kept.
			XmlNodeList list = solXML.ChildNodes[1].ChildNodes;
			XmlNode solnNode = null;
			foreach(XmlNode n in list)
			{
				if (n.Name == "scenario")
				{
					solnNode = n;
				}
			}

			if(solnNode == null)
			{
				Console.WriteLine("Solution node could not be found!");
				return;
			}

			String curNodeID, curExog;
			foreach(XmlNode s in solnNode.ChildNodes)
			{
				// A scenario child without an id attribute throws here, and Main prints the
				// exception. A node child's text replaces this id.
				curNodeID = s.Attributes["id"].Value;
				curExog = "";
				foreach(XmlNode n in s.ChildNodes)
				{
					if (n.Name == "node")
					{
						curNodeID = n.InnerText;
					}
					else if (n.Name == "edge")
					{
						curExog = n.InnerText;
					}
					// An entry is made once an id and a non-empty edge text have both been seen.
					// The break keeps one entry per scenario child.
					if (curNodeID != "" && curExog != "")
					{
						string source = "";
						foreach (XmlNode c in n.ChildNodes)
						{
							if (c.Attributes != null && c.Attributes["type"] != null)
							{
								if(c.Attributes["type"].Value == "fixedValue" || c.Attributes["type"].Value == "assignedValue")
								{
									source = c.OuterXml;
								}
							}
						}
						// Every copy of the fixedValue or assignedValue element is cut from the
						// child's inner XML. For example, <edge>x<v type="fixedValue" /></edge>
						// becomes <edge>x</edge>.
						string assignedValue = source != "" ? s.InnerXml.Replace(source,"") : s.InnerXml;
						// Hashtable.Add throws on a duplicate id, which stops the merge.
						assignmentList.Add(curNodeID, assignedValue);
						break;
					}
				}
			}
		}

		private static void doMerge(XmlDocument worldXml, Hashtable assignmentList)
		{
			// Here the scenario is looked for among the document's top-level nodes.
			XmlNodeList list = worldXml.ChildNodes;
			XmlNode worldNode = null;
			foreach(XmlNode n in list)
			{
				if (n.Name == "scenario")
				{
					worldNode = n;
				}
			}

			if(worldNode == null)
			{
				Console.WriteLine("Solution node could not be found!");
				return;
			}

			foreach(XmlNode w in worldNode.ChildNodes)
			{
				if (w.Name == "node" && w.Attributes["id"] != null)
				{
					string curNodeID = w.Attributes["id"].Value;
					// The indexer returns null for an id with no entry, so that node is left
					// unchanged.
					string assgnVal = (string) assignmentList[curNodeID];
					if (assgnVal == null)
						continue;
                    bool found = false;
					foreach (XmlNode n in w.ChildNodes)
					{
						if (n.Name == "edge" && n.Attributes["type"] != null)
						{
							if(n.Attributes["type"].Value == "assignTo" ||
								n.Attributes["type"].Value == "fixTo")
							{
								// The edge is swapped for the stored XML by plain text replacement
								// inside the node's inner XML.
								w.InnerXml = w.InnerXml.Replace(n.OuterXml, assgnVal);
								found = true;
                            }
						}
					}
					if (!found)
					{
						// If the node has no assignTo or fixTo edge, the stored XML is appended as
						// new children.
						w.InnerXml += assgnVal;
                    }
				}
			}
		}
	}
}
