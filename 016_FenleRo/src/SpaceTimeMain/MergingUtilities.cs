/*
 * Merges an optimizer's assignment XML into event data. One path parses the children of the
 * scenario element into Assignment objects, each holding event, room, start and duration and
 * whether each is fixed, and hands them to the data adapter with the scenario's obj value. The
 * other paths build a Hashtable from event id to that event's assignment markup, minus its fixed
 * or assigned value element. doMerge then writes each entry into the matching node element of a
 * world XML document, in place of its assignTo or fixTo edge, or appended when there is none. The
 * merged world XML is returned as a string or written to a file.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using SpaceTime.DataModel;

namespace SpaceTimeMain
{
	/// <summary>
	/// Summary description for MergingUtilities.
	/// </summary>
	class MergingUtilities
	{		
		/// <summary>
		/// Parses the assignment XML from a string, not a path. The scenario is searched among the
		/// children of the document's second top-level node, and when several match, the last one
		/// wins.
		/// </summary>
		public static void mergeAssignments(string assnFileContents, SpaceTimeDataAdapterImpl dAdapt)
		{
			DMArrayListImpl allAssignments = new DMArrayListImpl();

			XmlDocument assignXml = new XmlDocument();

			assignXml.LoadXml(assnFileContents);

			XmlNodeList nList = assignXml.ChildNodes[1].ChildNodes; //Gets the root node
			XmlNode solutionNode = null;

			foreach (System.Xml.XmlNode xnode in nList) 
			{
				if (xnode.Name == "scenario") 
				{
					solutionNode = xnode;
				}
			}
			if (solutionNode == null) 
			{ 
				System.Console.WriteLine("Solution node could not be found!");
			}
			//read objective function value
			string objectiveFunctionValue = solutionNode.Attributes["obj"].Value;
			// objVal stays -6 when the obj attribute is an empty string; otherwise Double.Parse
			// reads it with the current culture and throws on text that is not a number.
			double objVal = -6;
			if (objectiveFunctionValue != "")
			{
				objVal = Double.Parse(objectiveFunctionValue);
			}
			
			// The list is filled completely before the adapter is called, so
			// MergeOptimizationResults receives all parsed assignments at once together with
			// objVal.
			fillAssignmentList(allAssignments, solutionNode);
			dAdapt.MergeOptimizationResults( allAssignments, objVal);
		}
		/// <summary>
		/// Adds at most one Assignment per child of the scenario node, built when a child leaves
		/// both _eventName and _roomName non-empty; children for which that never happens add
		/// nothing.
		/// </summary>
		private static void fillAssignmentList(DMArrayListImpl allAssignments, System.Xml.XmlNode solutionNode)
		{
			foreach (System.Xml.XmlNode assignment in solutionNode.ChildNodes) 
			{
				//this is the event id
				Assignment a2 = new Assignment();
				a2._eventName = assignment.Attributes["id"].Value;
						
				foreach (System.Xml.XmlNode edge in assignment.ChildNodes) //traverse the children
				{
					if (edge.Name == "edge") // If it is an edge node
					{
						// fixTo and assignTo differ only in the _roomFixed flag; both take the
						// room from the edge's to attribute.
						if (edge.Attributes != null &&  edge.Attributes["type"] != null && edge.Attributes["type"].Value == "fixTo") 
						{
							a2._roomFixed = true;
							a2._roomName = edge.Attributes["to"].Value;						
						}
						if (edge.Attributes != null &&  edge.Attributes["type"] != null && edge.Attributes["type"].Value == "assignTo") 
						{
							a2._roomFixed = false;
							a2._roomName = edge.Attributes["to"].Value;						
						}
					}

					// The test runs for every child, not only for edges. Start and duration are
					// read only from the children of the child that made it pass, and then the
					// loop ends.
					if (a2._eventName != "" && a2._roomName != "") 
					{
						//Process start and duration
						foreach (XmlNode childNode in edge.ChildNodes)
						{
							// If both assignedStart and fixedStart children are present, the later
							// one in document order wins; the same holds for the two duration
							// types.
							if (childNode.Attributes != null && childNode.Attributes["type"] != null && childNode.Attributes["type"].Value == "assignedStart") 
							{
								// Int32.Parse throws FormatException on non-integer text, and
								// nothing on this path catches it, so the whole merge stops.
								a2._startTime = Int32.Parse(childNode.InnerText);
								a2._startTimeFixed = false;
							}
							else if (childNode.Attributes != null && childNode.Attributes["type"] != null &&childNode.Attributes["type"].Value == "fixedStart") 
							{
								a2._startTime = Int32.Parse(childNode.InnerText);
								a2._startTimeFixed = true;
							}

							if (childNode.Attributes != null && childNode.Attributes["type"] != null && childNode.Attributes["type"].Value == "assignedDuration") 
							{
								a2._duration = Int32.Parse(childNode.InnerText);
								a2._durationFixed = false;
							}
							else if (childNode.Attributes != null && childNode.Attributes["type"] != null && childNode.Attributes["type"].Value == "fixedDuration") 
							{
								a2._duration = Int32.Parse(childNode.InnerText);
								a2._durationFixed = true;
							}
						}//end start and duration processing

						allAssignments.Add(a2);
						break;
					}
				}
			}			

		}//end of find
		
		/// <summary>
		/// Reads both inputs from disk. The assignment entries come from the path-based
		/// fillAssignmentList, which opens the file again by name. StreamWriter overwrites outFile
		/// if it already exists.
		/// </summary>
		public static void mergeAssignments(string assnFile, string worldFile, string outFile)
		{
			XmlDocument assignXml = new XmlDocument();
			assignXml.Load(assnFile);

			XmlDocument worldXml = new XmlDocument();
			worldXml.Load(worldFile);

			Hashtable assignmentList = new Hashtable();
			fillAssignmentList(assnFile, assignmentList);
			doMerge(worldXml, assignmentList);

			StreamWriter sw = new StreamWriter(outFile);
			sw.Write(worldXml.OuterXml);
			sw.Flush();
			sw.Close();
		}
		/// <summary>
		/// Same merge as the file version, but from strings, with the merged world XML returned
		/// instead of written.
		/// </summary>
		public static string mergeAssignments(string assnFileContents, string worldFileContents)
		{
			XmlDocument assignXml = new XmlDocument();
			assignXml.LoadXml(assnFileContents);

			XmlDocument worldXml = new XmlDocument();
			worldXml.LoadXml(worldFileContents);

			Hashtable assignmentList = new Hashtable();
			fillAssignmentListFromXML(assnFileContents, assignmentList);
			doMerge(worldXml, assignmentList);
			return worldXml.OuterXml;
		}
		/// <summary>
		/// Keys the table by event name: the id attribute of the scenario child, replaced by the
		/// text of a child node element when one is met before the edge. Hashtable.Add throws
		/// ArgumentException when two entries resolve to the same event name.
		/// </summary>
		private static void fillAssignmentListFromXML(string assignXMLContents, Hashtable assignmentList)
		{
			XmlDocument assignXml = new XmlDocument();
			assignXml.LoadXml(assignXMLContents);

			XmlNodeList nList = assignXml.ChildNodes[1].ChildNodes; //Gets the root node
			XmlNode solutionNode = null;

			foreach (System.Xml.XmlNode xnode in nList) 
			{
				if (xnode.Name == "scenario") 
				{
					solutionNode = xnode;
				}
			}
			if (solutionNode == null) 
			{ 
				System.Console.WriteLine("Solution node could not be found!");
				return;
			}

			foreach (System.Xml.XmlNode assignment in solutionNode.ChildNodes) 
			{

				string eventName = assignment.Attributes["id"].Value;

				string roomName = "";
				foreach (System.Xml.XmlNode node in assignment.ChildNodes) //traverse the children
				{
					if (node.Name == "node") {
						eventName = node.InnerText;
					}
					else if (node.Name == "edge") {
						roomName = node.InnerText;
					}

					// Example: the children <node>E1</node><edge type="assignTo">R2</edge> set
					// eventName to E1 at the first child, but roomName stays empty until the edge.
					// So the entry is built at the edge, the value element is searched among the
					// edge's children, and the loop breaks.
					if (eventName != "" && roomName != "") 
					{
						string duration = "";
						foreach (XmlNode childNode in node.ChildNodes)
						{
							if (childNode.Attributes != null && childNode.Attributes["type"] != null) 
							{
								if (childNode.Attributes["type"].Value == "fixedValue" ||
									childNode.Attributes["type"].Value == "assignedValue")
								{
									duration = childNode.OuterXml;
								}
							}
						}

						// String.Replace removes every identical copy of the value element's
						// markup from the assignment's inner XML. The stored string is the rest of
						// the assignment, such as its node and edge elements.
						string otherdata = duration == "" ? assignment.InnerXml : assignment.InnerXml.Replace(duration,"");
						assignmentList.Add(eventName, otherdata);
						break;
					}
				}
			}
		}//end of fill


		/// <summary>
		/// Same parsing as fillAssignmentListFromXML, but from a file path. A missing file, or any
		/// exception while reading, only prints a message, and the table keeps whatever entries
		/// were added before the failure.
		/// </summary>
		public static void fillAssignmentList(string assignXML, Hashtable assignmentList)
		{
			if (!System.IO.File.Exists(assignXML)) 
			{
				System.Console.WriteLine("Assignment file \"" + assignXML + "\" not found!");
				return;
			}
			try 
			{
				XmlTextReader textReader = new XmlTextReader(assignXML);
				// The reader skips whitespace-only nodes, so child positions and the stored
				// InnerXml strings contain no formatting-only text nodes.
				textReader.WhitespaceHandling = WhitespaceHandling.None;
				
				XmlDocument assignXml = new XmlDocument();

				assignXml.Load(textReader);
				textReader.Close();

				// Index 1 is the root element when exactly one node, such as the XML declaration,
				// precedes it.
				XmlNodeList nList = assignXml.ChildNodes[1].ChildNodes; //Gets the root node
				XmlNode solutionNode = null;

				foreach (System.Xml.XmlNode xnode in nList) 
				{
					if (xnode.Name == "scenario") 
					{
						solutionNode = xnode;
					}
				}
				if (solutionNode == null) 
				{ 
					System.Console.WriteLine("Solution node could not be found!");
					return;
				}

				foreach (System.Xml.XmlNode assignment in solutionNode.ChildNodes) 
				{

					string eventName = assignment.Attributes["id"].Value;

					string roomName = "";
					foreach (System.Xml.XmlNode node in assignment.ChildNodes) //traverse the children
					{
						if (node.Name == "node") {
							eventName = node.InnerText;
						}
						else if (node.Name == "edge") {
							roomName = node.InnerText;
						}

						if (eventName != "" && roomName != "") 
						{
							string duration = "";
							foreach (XmlNode childNode in node.ChildNodes)
							{
								if (childNode.Attributes != null && childNode.Attributes["type"] != null) 
								{
									if (childNode.Attributes["type"].Value == "fixedValue" ||
										childNode.Attributes["type"].Value == "assignedValue")
									{
										duration = childNode.OuterXml;
									}
								}
							}

							string otherdata = duration == "" ? assignment.InnerXml : assignment.InnerXml.Replace(duration,"");
							assignmentList.Add(eventName, otherdata);
							break;
						}
					}
				}
			}
			catch 
			{
				System.Console.WriteLine("Assignment file \"" + assignXML + "\" could not be read completely!");
			}
		}
		/// <summary>
		/// Unlike the assignment readers, this looks for the scenario among the world document's
		/// own top-level nodes, so it must be the root element there.
		/// </summary>
		private static void doMerge(XmlDocument worldXml, Hashtable assignmentList)
		{
			//load world file and go through its events
			XmlNodeList nList = worldXml.ChildNodes; //Gets the root node
			XmlNode solutionNode = null;

			foreach (System.Xml.XmlNode xnode in nList) 
			{
				if (xnode.Name == "scenario") 
				{
					solutionNode = xnode;
				}
			}
			if (solutionNode == null) 
			{ 
				System.Console.WriteLine("Solution node could not be found!");
				return;
			}

			foreach(System.Xml.XmlNode node in solutionNode.ChildNodes)
			{
				if(node.Name == "node" && node.Attributes["id"] != null)
				{
					//this is the event id
					string eventID = node.Attributes["id"].Value;
					// Events with no entry in the table are left unchanged.
					string newAssignment = (string)assignmentList[eventID];
					if(newAssignment == null)
						continue;
					bool fixed2 = false;
					foreach(System.Xml.XmlNode edge in node.ChildNodes)
					{
						if(edge.Name == "edge" && edge.Attributes["type"] != null)
						{
							if(edge.Attributes["type"].Value == "assignTo" ||
								edge.Attributes["type"].Value == "fixTo")
							{
								// The edge is swapped by text: every occurrence of its markup in
								// the node's inner XML becomes the stored assignment string, which
								// is parsed again as XML when InnerXml is set.
								node.InnerXml = node.InnerXml.Replace(edge.OuterXml, newAssignment);
								fixed2 = true;
							}
						}
					}
					// A node with no assignTo or fixTo edge gets the assignment appended after its
					// existing children.
					if(!fixed2)
						node.InnerXml = node.InnerXml + newAssignment;
				}
			}
		}//end of merge

	}


}
