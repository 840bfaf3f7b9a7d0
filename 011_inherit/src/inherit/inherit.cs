/*
 * Copies inherited properties into the nodes of a scenario XML file and saves the result beside
 * the input. Main loads the document, walks the scenario element's node children in document
 * order, and stores each finished node in parentNodes by id, so a node can only inherit from nodes
 * that appear earlier. For each isA edge, the parent's p elements of types the child lacks are
 * cloned in and marked inherited. Because the stored parent already carries its own inherited
 * copies, properties pass down through several levels.
 */
using System;
using System.Xml;
using System.Collections;
using System.IO;

namespace Inherit1C
{
	class Inheriter
	{
		private static string inFile;
		private static string outFile;

		/// <summary>
		/// Maps node id to the already processed node element; an id that appears twice makes
		/// Hashtable.Add throw.
		/// </summary>
		private static Hashtable parentNodes = new Hashtable();
		/// <summary>
		/// Holds each p type seen so far in the current node, keeping the first one; it is cleared
		/// for every node.
		/// </summary>
		private static Hashtable props = new Hashtable();

		/// <summary>
		/// Builds the output path, e.g. world.xml gives world_out.xml and data gives data_out;
		/// every .xml occurrence in the path is replaced.
		/// </summary>
		public static string getOutfile(string infile) {
			int tempPlace;
			if (((tempPlace = infile.IndexOf(".xml")) >= 0))
				return( infile.Replace(".xml","_out.xml"));
			return (infile + "_out");
		}

		[STAThread]
		static void Main(string[] args) 
		{
			inFile = "";
			if (args.Length > 0)
				inFile = args[0];

			// Any second argument, whatever its value, turns on verbose tracing.
			bool tempBool = false;
			if (args.Length > 1)
				tempBool = true;
			if( tempBool )
				Console.Write("we got <" + inFile + "> from the command line\n");

			// With no argument inFile stays empty, fails this check and falls back to
			// worldstate.xml.
			if (!File.Exists(inFile)) {
				Console.Write("File <" + inFile + "> appears to not exist...\n");
				if (!File.Exists("worldstate.xml")) {
					Console.Write("*****\nNeither <" + inFile + "< nor <worldstate.xml> was found!\n*****\n");
					return;
				}
				inFile = "worldstate.xml";
			}

			outFile = getOutfile(inFile);
			Console.Write("Trying to inherit for file <" + inFile + "> , saving to file <" + outFile + ">\n");

			XmlTextReader textReader = new XmlTextReader(inFile);
			textReader.WhitespaceHandling = WhitespaceHandling.Significant;
			XmlDocument worldstate = new XmlDocument();
			worldstate.Load(textReader);
			textReader.Close();
			XmlNodeList worldstateNodes = worldstate.ChildNodes;
			XmlNode scenario = null;
			foreach (XmlNode i in worldstateNodes)
				if (i.Name == "scenario")
					scenario = i;
			if (scenario == null) {
				Console.Write("*****\nNo scenario node could be found!\n*****\n");
				return;
			}
			XmlNodeList children = scenario.ChildNodes;

			foreach (XmlNode child in children) {
				if (child.Name == "node") {
					if( tempBool )
						Console.Write(" ---  id: " + child.Attributes["id"].Value + "\n");
					XmlNodeList propertyNodes = child.ChildNodes;
					props.Clear();
					string isRoom = "";
					// Ids containing oom after the first character are recorded only for the
					// verbose trace.
					if (child.Attributes["id"].Value.IndexOf("oom") > 0)
						isRoom = child.Attributes["id"].Value;
					foreach (XmlNode propertyNode in propertyNodes) {
						if( tempBool )
							Console.Write("     --> property: " + propertyNode.Name);
						if (propertyNode.Name.IndexOf("#comment") >= 0)
							continue;
						if( tempBool && propertyNode.Attributes["type"] != null )
							Console.Write(", type: " + propertyNode.Attributes["type"].Value);
						if( tempBool )
							Console.Write("\n");

						if (propertyNode.Name == "edge" && propertyNode.Attributes["to"] != null) {

							if( propertyNode.Attributes["type"] == null ||
							    propertyNode.Attributes["type"].Value == "isA" ) {

								XmlNode parent = (XmlNode)parentNodes[propertyNode.Attributes["to"].Value];
								if (parent != null) {
									if( tempBool )
										Console.Write("inheriting from " + propertyNode.Attributes["to"].Value + "\n");
									XmlNodeList parentChildren = parent.ChildNodes;
									foreach (XmlNode parentChild in parentChildren)
										if (parentChild.Name == "p") {
											// A parent property is skipped if the child declared
											// that type before this edge or anywhere in the node;
											// copies inserted by an earlier edge also count, so
											// the first isA edge wins.
											if (props[parentChild.Attributes["type"].Value] == null && child.SelectSingleNode("p[@type='" + parentChild.Attributes["type"].Value + "']") == null) {
												if( tempBool )
													Console.Write("        --> PARENT property: " + parentChild.Name + ", type: " + parentChild.Attributes["type"].Value + "\n");
												// The deep copy goes just before the edge, so it
												// sits with the child's own properties in document
												// order.
												XmlNode n = child.InsertBefore(parentChild.CloneNode(true),
																			   propertyNode);
												XmlAttribute attr = worldstate.CreateAttribute("inherited");
												attr.Value = "true";
												n.Attributes.SetNamedItem(attr);
												if( tempBool )
													Console.Write(n.InnerText + "\n");
											} else {
												if( tempBool )
													Console.Write("        --> PARENT property (NOT USED): " + parentChild.Name + ", type: " + parentChild.Attributes["type"].Value + "\n");
											}
										}
								}
							}
						}
						if (propertyNode.Name == "p") {
							if( tempBool )
								Console.Write("       (Adding " + propertyNode.Attributes["type"].Value + " to props hashtable)\n");
							// Keeps the first p of a type when the node repeats it.
							if (!props.ContainsKey(propertyNode.Attributes["type"].Value))
								props.Add(propertyNode.Attributes["type"].Value, propertyNode);
						}

						if (isRoom != "") {
							if( tempBool )
								Console.Write("Room: " + isRoom + "\n");
						}
					}
					if( tempBool )
						Console.Write("Now adding the node\n" + child.InnerXml + "\n");
					// Stored only after the node is complete, so its inherited copies pass on to
					// later children.
					parentNodes.Add(child.Attributes["id"].Value, child);
					if( tempBool )
						Console.Write("Retrieving to test:\n" + ((XmlNode)parentNodes[child.Attributes["id"].Value]).InnerXml + "\n");
				}
				// Saves the whole document to outFile; this runs once per scenario child, and the
				// last pass holds all changes.
				StreamWriter sw = new StreamWriter(outFile);
				worldstate.Save(sw);
				sw.Close();
			}
		}
	}
}
