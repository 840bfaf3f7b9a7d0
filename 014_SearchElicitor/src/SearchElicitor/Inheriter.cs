/*
 * Copies property elements down an isA hierarchy of node elements inside an XML scenario document.
 * doInheritance reads a file, runs the document pass and saves the result, and Inherit(string)
 * does the same on a string. The document pass walks the scenario's node children in order and
 * registers each node by id only after it has inherited. So a parent must come before its
 * children, and the properties a parent inherited pass on further. All state sits in static fields
 * that every call shares and overwrites, including the loaded document that the node-to-node
 * overload uses to create attributes.
 */
namespace SearchElicitor
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Collections;

	internal class Inheriter
	{
		/// <summary>
		/// Maps the id of each processed node to that node; it is filled in document order, so an
		/// edge can only find a parent that appeared earlier.
		/// </summary>
		private static Hashtable parentNodes = new System.Collections.Hashtable();
		/// <summary>
		/// Property types already present on the node being processed, each mapped to its p
		/// element; it is cleared for each node.
		/// </summary>
		private static Hashtable props = new System.Collections.Hashtable();
		/// <summary>
		/// Read by both Inherit overloads; nothing here sets it, and the doInheritance parameter of
		/// the same name leaves it unchanged.
		/// </summary>
		private static bool debugging = false;
		/// <summary>
		/// The document last loaded by doInheritance or Inherit(string); it is replaced on each
		/// such call.
		/// </summary>
		private static System.Xml.XmlDocument xmlInDoc;


		public Inheriter()
		{
			
		}

		public static string getOutfile(string infile)
		{
			// For example "maps/world.xml" gives "maps/world_out.xml", and "data" gives
			// "data_out"; Replace rewrites every occurrence of ".xml", not only a trailing one.
			if (infile.IndexOf(".xml")>=0)
			{
				return infile.Replace(".xml", "_out.xml");
			}
			return infile + "_out"; // unlikely
		}

		public static void doInheritance(string inFile, bool debugging, string outFile)
		{
			// Resets the shared tables left over from any earlier run.
			props.Clear();
			parentNodes.Clear();
			// This parameter shadows the static flag, so it only governs this echo.
			if (debugging)
			{
				System.Console.Write("we got <" + inFile + "> from the command line\n");
			}
			// if the file doesn't exist, try worldstate.xml
			if (!System.IO.File.Exists(inFile))
			{
				System.Console.Write("File <" + inFile + "> appears to not exist...\n");
				// The fallback name is resolved against the current directory; if it is missing
				// too, nothing is written.
				if (!System.IO.File.Exists("worldstate.xml"))
				{
					System.Console.Write("*****\nNeither <" + inFile + "< nor <worldstate.xml> was found!\n*****\n");
					return;
				}
				// looks like we found worldstate.xml
				inFile = "worldstate.xml";
			}
			xmlInDoc = new System.Xml.XmlDocument();
			System.IO.StreamReader inFileInput = new System.IO.StreamReader(inFile);
			string fullInfile = inFileInput.ReadToEnd();
			// Every occurrence of the text =True is lowered before parsing, wherever it appears in
			// the file.
			fullInfile = fullInfile.Replace("=True", "=true");
			xmlInDoc.LoadXml(fullInfile);
			// Inherit changes the document in place and returns the same object.
			xmlInDoc = Inherit(xmlInDoc);
			// An existing output file is overwritten.
			System.IO.StreamWriter outFileS = new System.IO.StreamWriter(outFile);
			xmlInDoc.Save(outFileS);
			outFileS.Close();
		}

		/// <summary>
		/// inherit property child nodes from parent to child, placing them before the child's first edge node
		/// for example:
		/// parent is:
		/// <node id="tool1">
		/// <p type="holdable">true</p>
		/// </node>
		/// 
		/// child is:
		/// <node id="tool1">
		/// <p type="name">wrench</p>
		/// </node>
		/// So the result is:
		/// <node id="tool1">
		/// <p type="name">wrench</p>
		/// <p type="holdable" inherited="true">true</p>
		/// </node>
		/// </summary>
		/// <param name="child">Node of the child, whose properties should be added to</param>
		/// <param name="parent">Node of the parent, whose properties should be copied</param>
		/// <returns>Clone of the child node, with the new properties added</returns>
		public static System.Xml.XmlNode Inherit(System.Xml.XmlNode child, System.Xml.XmlNode parent)
		{
			if (debugging)
			{
				System.Console.WriteLine(" IN NODE-TO-NODE INHERITANCE");
				System.Console.WriteLine(" CHILD: " + child.OuterXml);
				System.Console.WriteLine(" PARENT: " + parent.OuterXml);
			}

			// Works on a deep clone, so the caller's child node is left unchanged; if the clone
			// has no edge, edgeNode is null and InsertBefore appends at the end.
			System.Xml.XmlNode newNode = child.CloneNode(true);
			System.Xml.XmlNode edgeNode = newNode.SelectNodes("edge").Item(0);
			
			// A local table, so this overload does not disturb the shared props used by the
			// document pass.
			Hashtable localProps = new Hashtable();
			localProps.Clear();

			System.Xml.XmlNodeList childProperties = child.SelectNodes("p");
			foreach (System.Xml.XmlNode aNode in childProperties)
			{
				if (debugging)
				{
					System.Console.Write("     --> property: " + aNode.Name);
				}
				if (aNode.Name == "p") // note, this won't catch @where properties
				{
					if (debugging)
					{
						System.Console.Write("       (Adding " + aNode.Attributes["type"].Value + " to props hashtable)\n");
					}
					// The indexer overwrites repeated types; only the presence of a type matters
					// below.
					localProps[aNode.Attributes["type"].Value] = aNode;
				}
			}
			System.Xml.XmlNodeList parentProps = parent.SelectNodes("p");
			foreach(System.Xml.XmlNode aNode in parentProps)
			{
				// A missing key yields null, so only types the child lacks are copied.
				if (localProps[aNode.Attributes["type"].Value] == null)
				{
					if (debugging)
					{
						System.Console.Write("        --> PARENT property: " + aNode.Name + ", type: " + aNode.Attributes["type"].Value + "\n");
					}
					System.Xml.XmlNode outNode = newNode.InsertBefore(aNode.CloneNode(true), edgeNode);
					// The attribute comes from the shared xmlInDoc, so a document must already
					// have been loaded by doInheritance or Inherit(string).
					System.Xml.XmlAttribute xmlAttribute= xmlInDoc.CreateAttribute("inherited");
					xmlAttribute.Value = "true";
					outNode.Attributes.SetNamedItem(xmlAttribute);
					if (debugging)
					{
						System.Console.Write(outNode.InnerText + "\n");
					}
				}
				else
				{
					if (debugging)
					{
						System.Console.Write("        --> PARENT property (NOT USED): " + aNode.Name + ", type: " + aNode.Attributes["type"].Value + "\n");
					}
				}
			}
			if (debugging)
			{
				System.Console.WriteLine(" RESULT: " + newNode.OuterXml);
			}
			return newNode;
		}

		public static string Inherit(string xmlString)
		{
			// The shared document is created lazily and then reloaded, which discards whatever it
			// held before.
			if (xmlInDoc == null) xmlInDoc = new System.Xml.XmlDocument();
			xmlInDoc.LoadXml(xmlString);
			xmlInDoc = Inherit(xmlInDoc);
			return xmlInDoc.OuterXml;
		}

		public static System.Xml.XmlDocument Inherit(System.Xml.XmlDocument xmlDoc)
		{
			parentNodes.Clear();
			System.Xml.XmlNodeList rootNodeList = xmlDoc.ChildNodes;
			System.Xml.XmlNode sceneNode = null;
			// Only top-level children are checked, and the last one named scenario wins.
			foreach (System.Xml.XmlNode aNode in rootNodeList)
			{
				if (aNode.Name == "scenario")
				{
					sceneNode = aNode;
				}
			}
			if (sceneNode == null)
			{
				System.Console.Write("*****\nNo scenario node could be found!\n*****\n");
				return xmlDoc;
			}
			String roomName;
			System.Xml.XmlNodeList sceneNodes = sceneNode.ChildNodes;
			foreach (System.Xml.XmlNode aNode in sceneNodes)
			{
				if (aNode.Name == "node")
				{
					if (debugging)
					{
						System.Console.Write(" ---  id: " + aNode.Attributes["id"].Value + "\n");
					}
					roomName = "";
					// Matches ids with "oom" after the first character; roomName feeds debug
					// output only.
					if (aNode.Attributes["id"].Value.IndexOf("oom") > 0)
					{
						roomName = aNode.Attributes["id"].Value;
					}
					System.Xml.XmlNodeList propertyNodes = aNode.SelectNodes("p");
					props.Clear();
					foreach(System.Xml.XmlNode aNode2 in propertyNodes)
					{
						if (debugging)
						{
							System.Console.Write("     --> property: " + aNode2.Name);
						}
						if (aNode2.Name == "p")
						{
							if (debugging)
							{
								System.Console.Write("       (Adding " + aNode2.Attributes["type"].Value + " to props hashtable)\n");
							}
							// If a node repeats a property type, the first one is kept.
							if (!props.ContainsKey(aNode2.Attributes["type"].Value))
							{
								props.Add(aNode2.Attributes["type"].Value, aNode2);
							}
						}
					}
					propertyNodes = aNode.SelectNodes("edge");
					foreach (System.Xml.XmlNode aNode3 in propertyNodes)
					{
						if (debugging)
						{
							System.Console.Write("     --> property: " + aNode3.Name);
						}

						if (debugging && aNode3.Attributes["type"] != null)
						{
							System.Console.Write(", type: " + aNode3.Attributes["type"].Value);
						}
						if (debugging)
						{
							System.Console.Write("\n");
						}

						if (aNode3.Name == "edge" && aNode3.Attributes["to"] != null)
						{
							// An edge with no type counts as isA; edges of other types are
							// ignored.
							if (aNode3.Attributes["type"] == null || aNode3.Attributes["type"].Value == "isA")
							{
								System.Xml.XmlNode parentNode = (System.Xml.XmlNode)parentNodes[aNode3.Attributes["to"].Value];
								// Null when the target id has not been registered yet, for example
								// when the parent comes later in the document or does not exist.
								if (parentNode != null)
								{
									if (debugging)
									{
										System.Console.Write("inheriting from " + aNode3.Attributes["to"].Value + "\n");
									}
									// The parent's children already include the p elements it
									// inherited itself. So with A holding color, B isA A and C isA
									// B, C receives color through B.
									System.Xml.XmlNodeList parentPropertyNodes = parentNode.ChildNodes;
									foreach (System.Xml.XmlNode aNode4 in parentPropertyNodes)
									{
										if (aNode4.Name == "p")
										{
											if (props[aNode4.Attributes["type"].Value] == null)
											{
												if (debugging)
												{
													System.Console.Write("        --> PARENT property: " + aNode4.Name + ", type: " + aNode4.Attributes["type"].Value + "\n");
												}
												// The copy goes just before the edge that brought it
												// in. Recording it in props means a second isA edge
												// cannot add the same type again, so own properties
												// and earlier edges take priority.
												System.Xml.XmlNode outNode = aNode.InsertBefore(aNode4.CloneNode(true), aNode3);
												props[aNode4.Attributes["type"].Value] = outNode;
												System.Xml.XmlAttribute xmlAttribute = xmlDoc.CreateAttribute("inherited");
												xmlAttribute.Value = "true";
												outNode.Attributes.SetNamedItem(xmlAttribute);
												if (debugging)
												{
													System.Console.Write(outNode.InnerText + "\n");
												}
											}
											else
											{
												if (debugging)
												{
													System.Console.Write("        --> PARENT property (NOT USED): " + aNode4.Name + ", type: " + aNode4.Attributes["type"].Value + "\n");
												}
											}
										}
									}
								}
							}
						}
						if (roomName != "" && debugging)
						{
							System.Console.Write("Room: " + roomName + "\n");
						}
					}
					if (debugging)
					{
						System.Console.Write("Now adding the node\n" + aNode.InnerXml + "\n");
					}
					// Hashtable.Add throws ArgumentException if two nodes share an id.
					parentNodes.Add(aNode.Attributes["id"].Value, aNode);
					if (debugging)
					{
						System.Console.Write("Retrieving to test:\n" + ((System.Xml.XmlNode)parentNodes[aNode.Attributes["id"].Value]).InnerXml + "\n");
					}
				} // end if (aNode.Name == node)
			} // end foreach (System.Xml.XmlNode aNode in sceneNodes)
			// The same document object, now changed in place.
			return xmlDoc;
		}
	}
}
