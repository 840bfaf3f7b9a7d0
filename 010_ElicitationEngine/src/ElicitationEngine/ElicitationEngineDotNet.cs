/*
 * Reads a scenario XML graph of rooms and requests and an optimizer's assignment file. For each
 * placed request it estimates how much uncertainty in its preferences, weights, room values and
 * distances could change its utility in the assigned room, and writes the highest-scoring
 * questions to a text file. doElicitation drives a single pass: it loads assignments and
 * event-property mappings, classifies scenario nodes with initTypes, records rooms through
 * processSpace and hands each request node to handleRequest. handleRequest and its helpers score
 * candidate questions with the math utilities, and insertToQueryList filters and merges them in
 * queryList, which is sorted and trimmed only at the end.
 */
using System;
using System.Collections;
using System.Xml;
using System.Globalization;
using System.IO;

namespace ElicitationEngine
{
	/// <summary>
	/// All parsing state lives in instance fields, so a second doElicitation call on the same
	/// instance sees the first run's tables unless clearAllMembers runs in between.
	/// </summary>
	class Elicitor
	{
		/// <summary>
		/// Upper bound on how many queued questions doElicitation writes; fewer are written when
		/// queryList is shorter.
		/// </summary>
		private int numberOfQuestionsToAsk;
		/// <summary>
		/// Minimum importance a candidate question needs: insertToQueryList drops anything below it
		/// and any NaN, so a cutoff of 0 keeps every non-negative score.
		/// </summary>
		private double weightCutoff;
		
		/// <summary>
		/// Default paths, each replaced by doElicitation's arguments before any file is read.
		/// </summary>
		private string scenarioIN = "scenario-in.xml";
		private string assignXML = "assign.xml";
		private string outFile = "assignList.txt";		
		/// <summary>
		/// When false, initDebug and every writeToDebug call are skipped; nothing in this class
		/// sets it to true.
		/// </summary>
		private bool debugOn = false;

		/// <summary>
		/// Weight table and preference table of the base request type, held as ObjectTuple(weights,
		/// prefs); fillBasicRequest builds it and fillRequestDefiniton falls back to it when a
		/// parent type is unknown.
		/// </summary>
		private ObjectTuple basicRequest   = new ObjectTuple();
		/// <summary>
		/// Request type id mapped to ObjectTuple(weights, prefs), inherited from the parent type
		/// and then overridden; filled by fillRequestDefiniton.
		/// </summary>
		private Hashtable requestTypeDefaults = new Hashtable();
		/// <summary>
		/// Request id mapped to the room id the optimizer assigned it; handleRequest skips requests
		/// that are missing here.
		/// </summary>
		private Hashtable assignmentList = new Hashtable();
		/// <summary>
		/// Room id mapped to a Hashtable from property type to its raw string: a number, serialized
		/// PUD markup, or a marker such as unknown.
		/// </summary>
		private Hashtable spaceInfo = new Hashtable();
		/// <summary>
		/// Key "[room target]" mapped to the distance function node from one of that room's edges;
		/// calculateEdgeValuesAndInsert rebuilds the same key to find it.
		/// </summary>
		private Hashtable distances = new Hashtable();
		/// <summary>
		/// Candidate questions as ObjectTuple(StringGroup, importance); insertToQueryList keeps it
		/// merged and doElicitation sorts it once at the end.
		/// </summary>
		private ArrayList queryList = new ArrayList();
		/// <summary>
		/// Request type id, or "request" for the base type, mapped to its request weight string;
		/// used when a request node gives no weight of its own.
		/// </summary>
		private Hashtable typeWeights = new Hashtable();
		/// <summary>
		/// Preference name (its type with Pref removed) mapped to the list of event property names
		/// that questions about it are redirected to.
		/// </summary>
		private Hashtable eventPropertyMappings = new Hashtable();
		/// <summary>
		/// Property ids that must not be asked about, filled by identifyNonAskables; the same id
		/// may be listed twice, which is harmless because only Contains reads it.
		/// </summary>
		private ArrayList dontAskTheseProps = new ArrayList();
		/// <summary>
		/// Type ids grown by initTypes; doElicitation treats a node as a room or a request when it
		/// has an isa edge to one of these.
		/// </summary>
		private ArrayList roomTypes = new ArrayList();
		private ArrayList requestTypes = new ArrayList();

		// generic parameters onto Room and Request PLFs
		private double minHappy = -5.0;
		
		// Debugging interface
		private bool askHidden = true;
		/// <summary>
		/// Command-line toggles that decide whether each kind of question reaches
		/// insertToQueryList. askHidden, just above, also decides whether hidden room children are
		/// read at all.
		/// </summary>
		private bool askRoomProperties = true;
		private bool askRequestWeights = true;
		private bool askPrefWeights = true;
		private bool askUserWeights = false;
		private bool askPreferencePLFs = true;
		private bool askEventProperties = true;

		#region process and fill in scenario decription
		/// <summary>
		/// Needs exactly 13 arguments. Boolean.Parse, Double.Parse and Int32.Parse throw on
		/// malformed text, and the number parses use the current culture. Example: scen.xml
		/// assign.xml out.txt true true true false true true 0.5 10 -5 false asks up to 10
		/// questions scoring at least 0.5 and leaves hidden properties out.
		/// </summary>
		[STAThread]
		private static void Main (string [] args)
		{
			// args 1 and 2 are files to read, 3 is a filename to output the answer
			if (args.Length == 13) {
				Elicitor elic = new Elicitor();
				elic.askRoomProperties = Boolean.Parse(args[3]);
				elic.askRequestWeights = Boolean.Parse(args[4]);
				elic.askPrefWeights = Boolean.Parse(args[5]);
				elic.askUserWeights = Boolean.Parse(args[6]);
				elic.askPreferencePLFs = Boolean.Parse(args[7]);
				elic.askEventProperties = Boolean.Parse(args[8]);
				elic.weightCutoff = Double.Parse(args[9]);
				elic.numberOfQuestionsToAsk = Int32.Parse(args[10]);
				elic.minHappy = Double.Parse(args[11]);
				elic.askHidden = Boolean.Parse(args[12]);
				elic.doElicitation(args[0], args[1], args[2]);
			} else
				Console.WriteLine("USAGE: Elicitor <scenario.xml> <assignment.xml> <output> <roomP?> <reqW?> <prefW?> <userW?> <prefPLFs?> <eventProp?> <weightCutoff> <noOfQuestions> <minHappy> <hiddenProps?>");
		}

		/// <summary>
		/// Resets the per-run collections and the base request; eventPropertyMappings, the ask
		/// flags and the numeric settings keep their values.
		/// </summary>
		private void clearAllMembers() {
			basicRequest   = new ObjectTuple();
			requestTypeDefaults.Clear();
			assignmentList.Clear();
			spaceInfo.Clear();
			queryList.Clear();
			typeWeights.Clear();
			distances.Clear();
			roomTypes.Clear();
			requestTypes.Clear();
			dontAskTheseProps.Clear();
		}
		
		/// <summary>
		/// Runs the whole pipeline. The assignment file and event rules are loaded before the
		/// scenario is parsed because handleRequest reads assignmentList and eventPropertyMappings
		/// while the scenario nodes are walked. A missing scenario file or a missing scenario root
		/// ends the run before the output file is created.
		/// </summary>
		private void doElicitation(string scenarioFile, string assignmentFile, string outList)
		{
			if (debugOn) 
				initDebug();

			scenarioIN = scenarioFile;
			assignXML = assignmentFile;
			outFile = outList;

			// Both tables are loaded even when the scenario file then turns out to be missing.
			fillAssignmentList();
			fillEventPropertyMappings();

			if (!File.Exists(scenarioIN)) {
				Console.WriteLine("Scenario file \""+scenarioIN+"\" not found!");
				return;
			}
			StreamReader sr = new StreamReader(scenarioIN);
			string xml2 = sr.ReadToEnd();
			// the "True" in the editor-generated file won't be parseable in .NET
			xml2 = xml2.Replace("=True","=true");
			sr.Close();
			
			XmlDocument xmldoc = new XmlDocument();
			// With no resolver, LoadXml does not fetch external DTDs or entities.
			xmldoc.XmlResolver = null;
			xmldoc.LoadXml(xml2);
			XmlNodeList xnl = xmldoc.ChildNodes;
			XmlNode basenode = null;
			foreach(XmlNode xn in xnl) 
			{
				// check out the node here
				if (xn.Name == "scenario")
					basenode = xn;
			}
			if (basenode == null) {
				Console.WriteLine("Scenario node could not be found!");
				return;
			}
			
			// must determine which attributes are not elicited for sanity checking
			initTypes(basenode);
			// initTypes must run before the node walk below, since both use roomTypes and
			// requestTypes to classify nodes; identifyNonAskables fills dontAskTheseProps before
			// any question is inserted.
			identifyNonAskables(basenode);

			// Nodes are handled in document order in a single pass, so a request that appears
			// before its assigned room finds no spaceInfo entry and no distance edges for that
			// room, and gets no room-value or distance questions.
			xnl = basenode.ChildNodes;
			foreach(XmlNode xn in xnl) 
			{
				if (xn.Name == "node")
				{
					string id = xn.Attributes["id"].Value;
					// The node with id request defines the base request type and is not scored as
					// a request itself.
					if (id == "request") 
					{
						fillBasicRequest(xn);
					} else 
					{
						 // process info about this room here
						XmlNodeList edges = xn.ChildNodes;
						string roomType = "";
						bool reqType = false;
						// The first isa or untyped edge to a known type decides the node's kind,
						// with room types checked before request types. For a room the node's own
						// id becomes the space name, so type nodes such as one declared isa room
						// are recorded as spaces too.
						foreach(XmlNode xxn in edges)
						{
							if (xxn.Name == "edge" && xxn.Attributes["to"] != null)
							{
								string to = xxn.Attributes["to"].Value;
								if (roomTypes.Contains(to) && 
									(xxn.Attributes["type"] == null || xxn.Attributes["type"].Value.ToLower() == "isa"))
								{
									roomType = id;
									break;
								}
								if (requestTypes.Contains(to) && 
									(xxn.Attributes["type"] == null || xxn.Attributes["type"].Value.ToLower() == "isa"))
								{
									reqType = true;
									break;
								}
							}
						}

						if (roomType != "")
						{
							processSpace(edges, roomType);
						}
						else if (reqType) {
							// it is a request
							handleRequest(xn);
						}
					}
				}
				else if (xn.Name == "floor") 
				{
					// doesn't matter, just grab room info
					XmlNodeList spaces = xn.ChildNodes;
					foreach(XmlNode space in spaces)
					{
						if (space.Name == "number") 
						{
							string numberOfSpaces = space.InnerText;
							// nothing
						} else if (space.Name == "image") {
							string filename = space.InnerText;
							// nothing
						}
					}
				}
			}
			
			// The output file is created only after every node has queued its questions.
			StreamWriter sw = new StreamWriter(outFile);
			// Ordering comes from SecondNumberObjectTupleSort on the importance value; a merged
			// question carries the sum of the importances that went into it.
			queryList.Sort(new SecondNumberObjectTupleSort());
			int numberOfOutputs = Math.Min(queryList.Count, numberOfQuestionsToAsk);
			
			// Each line holds bracketed fields: the fixed Administrator, preference, room id,
			// assignment id (multi after merging), importance and question type, e.g.
			// [Administrator][noise][R1][req7][3.5][property]. The literal \n adds a blank line
			// after each entry.
			for (int i = 0; i < numberOfOutputs; i++) 
			{
				ObjectTuple ot = (ObjectTuple) (queryList[i]);
				StringGroup sg = (StringGroup) (ot.first);
				double val = (double) ot.second;
				// for the time being, I'm going to hardcode the user = administrator
				sw.WriteLine("[Administrator]["+sg.preference+"]["+sg.roomID+"]["+sg.assignmentID+"]["+val+"]["+sg.questionType+"]\n");
			}
			sw.Flush();
			sw.Close();
		}

		// stores all props that must be inferred or are strictly defined...
		private void identifyNonAskables(XmlNode scenarioNode) {
			// A pdef id is marked not askable when its editable attribute is present and is not
			// independent (in any case), or when its serviceCategory is service; a pdef that
			// matches both is added twice. A pdef with no editable attribute stays askable unless
			// it is a service.
			foreach(XmlNode xn in scenarioNode.ChildNodes) 
			{
				if (xn.Name == "pdef") {
					if (xn.Attributes["editable"] != null && 
						xn.Attributes["editable"].Value.ToLower() != "independent") {
						dontAskTheseProps.Add (xn.Attributes["id"].Value);
					}
					if (xn.Attributes["serviceCategory"] != null &&
						xn.Attributes["serviceCategory"].Value.ToLower() == "service") {
						dontAskTheseProps.Add (xn.Attributes["id"].Value);
					}
				}
			}
		}
		
		/// <summary>
		/// Records one room. Each p child becomes property type to value string, with later
		/// duplicates replacing earlier ones. Each typed non-isa edge whose first child has type
		/// distance is stored in distances; room R1 with an edge to R2 gives key "[R1 R2]". Hidden
		/// children are skipped unless askHidden is set. A room id seen twice makes spaceInfo.Add
		/// throw.
		/// </summary>
		private void processSpace(XmlNodeList propList, string roomName)
		{
			// for each property of a space, list it in a hashtable with a space name prefix
			Hashtable propertyTable = new Hashtable(10);
			foreach (XmlNode xn in propList)
			{
				if (xn.Attributes["hidden"] == null || xn.Attributes["hidden"].Value != "true" || askHidden) {
					if (xn.Name == "p") 
					{
						string propertyType = xn.Attributes["type"].Value;
						if (propertyTable.ContainsKey(propertyType)) 
							propertyTable.Remove(propertyType);
						// Keeping the InnerXml keeps a serialized PUD as markup, so handleRequest
						// can find the pud text and load it with LoadXml.
						if (xn.InnerXml != "")
							propertyTable.Add (propertyType, xn.InnerXml);
						else
							propertyTable.Add (propertyType, xn.InnerText);
					}
					else if (xn.Name == "edge" && 
						xn.Attributes["to"] != null &&
						xn.Attributes["type"] != null &&
						xn.Attributes["type"].Value.ToLower() != "isa")
					{
						string thisEdge = xn.Attributes["to"].Value;
						string type = xn.Attributes["type"].Value;
						XmlNode distanceFunction = xn.ChildNodes[0];
						if (distanceFunction.Attributes["type"].Value == "distance")
						{
							string dKey = "["+roomName+" "+thisEdge+"]";
							if (distances.Contains(dKey))
								distances.Remove(dKey);
							distances.Add (dKey, distanceFunction);
						}
					}
				}
			}

			// string can either be a serialized PLF or a PUD
			spaceInfo.Add (roomName, propertyTable);
		}
		#endregion
		
		#region preprocess optimizer results
		
		// pre-sorted by most preferable to least preferable, the first accepted optimized room found
		// by the user is what the request is assigned to. this is already the ordering used by Architect
		
		private void fillAssignmentList()
		{
			// When the file is missing or fails to load, assignmentList stays empty; handleRequest
			// then returns early for every request and no request questions are produced.
			if (!File.Exists(assignXML)) {
				Console.WriteLine("Assignment file \""+assignXML+"\" not found!");
				return;
			}
			XmlTextReader reader = new XmlTextReader ( assignXML );
			reader.XmlResolver = null;
			reader.WhitespaceHandling = WhitespaceHandling.None;
			XmlDocument xmld = new XmlDocument();
			try {
				xmld.Load(reader);
				reader.Close();
			} catch {
				Console.WriteLine("No assignments generated by the optimizer.");
				return;
			}
			// Navigates by position: the document's second top-level node, then its first child,
			// whose children are the assignment nodes. One top-level node, such as an XML
			// declaration, must therefore come before the root element.
			XmlNodeList xnl = xmld.ChildNodes[1].ChildNodes[0].ChildNodes;
			foreach (XmlNode xn in xnl) 
			{
				string foundID = "";
				string foundRoom = "";
				if (xn.Name == "node" && xn.Attributes["id"] != null) 
				{
					foundID = xn.Attributes["id"].Value;
					// Only the node's first child is checked, so the assigned room must be given
					// by the first edge.
					XmlNode childEdge = xn.FirstChild;
					if (childEdge.Name == "edge" && childEdge.Attributes["to"] != null) 
						foundRoom = childEdge.Attributes["to"].Value;
				}
				// Requests without a room, or placed in grass (any case), are not recorded; a
				// request id that appears twice makes Hashtable.Add throw.
				if (foundID != "" && 
					foundRoom != "" && 
					foundRoom.ToLower() != "grass")
					assignmentList.Add(foundID, foundRoom);
			}
		}
		#endregion
		#region definition and parameterization of requests
		
		// flag distance as an important query-generating factor!
		private void fillRequestDefiniton(XmlNode xn, string parentType) 
		{
			// Derives a request type's defaults from its parent. weights and prefs start as
			// shallow copies of the parent's tables, or of basicRequest when the parent is
			// unknown, and then the type's own p children override entries by name. The result is
			// stored in requestTypeDefaults under the type's id, and Add throws if that type was
			// already defined.
			ObjectTuple defaults = new ObjectTuple();
			if (requestTypeDefaults.ContainsKey(parentType)) {
				defaults = (ObjectTuple) (requestTypeDefaults[parentType]);
			} else if (parentType != "request") {
				Console.WriteLine("THIS CANT BE HAPPENING! "+parentType);
				defaults = basicRequest;
			} else {
				defaults = basicRequest;
			}
			Hashtable weights = new Hashtable((Hashtable) defaults.first);
			Hashtable prefs = new Hashtable((Hashtable) defaults.second);

			string type = xn.Attributes["id"].Value;
			// -1 means the type has no requestWeight of its own; it then inherits the parent's
			// weight string from typeWeights when the parent has one. A type listed twice makes
			// typeWeights.Add throw.
			string reqWeight = "-1";
			XmlNodeList attribs = xn.ChildNodes;
			foreach(XmlNode att in attribs) 
			{
				if (att.Name == "p" && att.Attributes["type"].Value == "requestWeight") 
				{
					reqWeight = att.InnerText;
					typeWeights.Add(type, reqWeight);
					break;
				}
			}

			if (reqWeight == "-1" && typeWeights.ContainsKey(parentType))
			{
				typeWeights.Add(type, typeWeights[parentType]);
			}
			
			foreach(XmlNode att in attribs) 
			{
				if (att.Name == "p") 
				{
					// The name is tested for weight before pref, so a type containing both words
					// counts as a weight. Replace removes only the exact casing "Weight", so
					// noiseWeight becomes noise and lines up with noisePref, which becomes noise
					// in the branch below.
					string attribName = att.Attributes["type"].Value;
					if (attribName == "requestWeight") {
						// request weights aren't allowed to be looked at here
						continue;
					} 
					else if (attribName.ToLower().IndexOf("weight") != -1) {
						// it is a request weight
						string prefName = attribName.Replace("Weight","").Trim();
						string weightVal = att.InnerText;
						if (weights.ContainsKey(prefName)) weights.Remove(prefName);
						weights.Add(prefName, weightVal);
					}
					else if (attribName.ToLower().IndexOf("pref") != -1) {
						// it is a preference
						string prefName = attribName.Replace("Pref","").Trim();
						ArrayList PLFs = new ArrayList(5);
						
						// The p element's first child, a pud, holds one of three things: piece
						// elements, each a probability-weighted PLF; the v1/v2 points of a single
						// PLF; or text containing unknown or absent.
						XmlNodeList pieceorPLFs = att.FirstChild.ChildNodes; // | UnBounded
						if (pieceorPLFs[0].Name.ToLower() == "piece") 
						{
							foreach(XmlNode piece in pieceorPLFs) 
							{
								double prob = Double.Parse(piece.Attributes["prob"].Value);
								XmlNodeList values = piece.FirstChild.ChildNodes;
								PLFunction thisFunc = new PLFunction();
								double v1 = double.NaN, v2 = double.NaN;
								// Points are paired in order: a v1 and a v2 make one point and
								// both are then reset. For example, v1=0, v2=1, v1=5, v2=-2 gives
								// the points (0,1) and (5,-2). A trailing unpaired value is
								// dropped.
								foreach (XmlNode val in values) 
								{
									if (val.Name == "v1") 
										v1 = getAverageFromPUD(val.InnerText, val.InnerXml);
									if (val.Name == "v2") 
										v2 = getAverageFromPUD(val.InnerText, val.InnerXml);
									if (!double.IsNaN(v1) && !double.IsNaN(v2)) 
									{
										thisFunc.addPoint(v1, v2);
										v1 = double.NaN; v2 = double.NaN;
									}
								}
								ObjectTuple ot = new ObjectTuple(prob, thisFunc);
								PLFs.Add (ot);
							}
						}
						else if (pieceorPLFs[0].InnerText.IndexOf("unknown") != -1 || 
							pieceorPLFs[0].InnerText.IndexOf("absent") != -1)
						{
							// Absent or unknown preferences still store an empty PLF list below,
							// so the name exists in prefs with no functions.
							Console.WriteLine("Absent or unknown:"+attribName);
						}
						else {
							PLFunction thisFunc = new PLFunction();
							double v1 = double.NaN, v2 = double.NaN;
							foreach (XmlNode val in pieceorPLFs) 
							{
								if (val.Name == "v1") 
									v1 = getAverageFromPUD(val.InnerText, val.InnerXml);
								if (val.Name == "v2") 
									v2 = getAverageFromPUD(val.InnerText, val.InnerXml);
								if (!double.IsNaN(v1) && !double.IsNaN(v2)) 
								{
									thisFunc.addPoint(v1, v2);
									v1 = double.NaN; v2 = double.NaN;
								}
							}
							// A single PLF counts as one mode with probability 1.
							ObjectTuple ot = new ObjectTuple((double) 1, thisFunc);
							PLFs.Add (ot);
						}

						if (prefs.ContainsKey (prefName)) prefs.Remove(prefName);
						prefs.Add(prefName, PLFs);
					}
					else {
						// it is a room property
						// NOTHING: 
						continue;
					}
					
				}
			}
			requestTypeDefaults.Add(type, new ObjectTuple(weights, prefs));
		}

		/// <summary>
		/// Builds basicRequest from the request node, splitting weights and preferences the same
		/// way fillRequestDefiniton does. It starts from empty tables, so a name repeated within
		/// the node makes Hashtable.Add throw. The node's requestWeight, stored as InnerXml,
		/// becomes typeWeights["request"].
		/// </summary>
		private void fillBasicRequest(XmlNode xn)
		{
			// <p prefType="default" type="durationPref">
			//	<pud>
			//		<piece prob="1">
			//			<actualVal lower="0" upper="0.25"/>
			XmlNodeList spaces = xn.ChildNodes;
			Hashtable weightTable = new Hashtable();
			Hashtable prefTable = new Hashtable();

			foreach(XmlNode xxn in spaces) 
			{
				if (xxn.Name == "p" && 
					xxn.Attributes["type"].Value == "requestWeight") {
					typeWeights.Add("request", xxn.InnerXml);
					break;
				}
			}			
			
			foreach(XmlNode att in spaces) 
			{
				if (att.Name == "p") 
				{
					string attribName = att.Attributes["type"].Value;
					if (attribName == "requestWeight") {
						// request weights aren't allowed to be looked at here
						continue;
					} 
					else if (attribName.ToLower().IndexOf("weight") != -1) {
						// it is a request weight
						string prefName = attribName.Replace("Weight","").Trim();
						string weightVal = att.InnerText;
						weightTable.Add(prefName, weightVal);
					}
					else if (attribName.ToLower().IndexOf("pref") != -1) {
						// it is a preference
						string prefName = attribName.Replace("Pref","").Trim();
						ArrayList PLFs = new ArrayList(5);

						XmlNodeList pieceorPLFs = att.FirstChild.ChildNodes; // | UnBounded
						if (pieceorPLFs[0].Name.ToLower() == "piece") 
						{
							foreach(XmlNode piece in pieceorPLFs) 
							{
								double prob = Double.Parse(piece.Attributes["prob"].Value);
								XmlNodeList values = piece.FirstChild.ChildNodes;
								PLFunction thisFunc = new PLFunction();
								double v1 = double.NaN, v2 = double.NaN;
								foreach (XmlNode val in values) 
								{
									if (val.Name == "v1") 
										v1 = getAverageFromPUD(val.InnerText, val.InnerXml);
									if (val.Name == "v2") 
										v2 = getAverageFromPUD(val.InnerText, val.InnerXml);
									if (!double.IsNaN(v1) && !double.IsNaN(v2)) 
									{
										thisFunc.addPoint(v1, v2);
										v1 = double.NaN; v2 = double.NaN;
									}
								}
								ObjectTuple ot = new ObjectTuple(prob, thisFunc);
								PLFs.Add (ot);
							}
						}
						else if (pieceorPLFs[0].InnerText.IndexOf("unknown") != -1 || 
								pieceorPLFs[0].InnerText.IndexOf("absent") != -1)
						{
							Console.WriteLine("Absent or unknown:"+attribName);
						}
						else {
							PLFunction thisFunc = new PLFunction();
							double v1 = double.NaN, v2 = double.NaN;
							foreach (XmlNode val in pieceorPLFs) 
							{
								if (val.Name == "v1") 
									v1 = getAverageFromPUD(val.InnerText, val.InnerXml);
								if (val.Name == "v2") 
									v2 = getAverageFromPUD(val.InnerText, val.InnerXml);
								if (!double.IsNaN(v1) && !double.IsNaN(v2)) 
								{
									thisFunc.addPoint(v1, v2);
									v1 = double.NaN; v2 = double.NaN;
								}
							}
							ObjectTuple ot = new ObjectTuple((double) 1, thisFunc);
							PLFs.Add (ot);
						}

						prefTable.Add(prefName, PLFs);
					}
					else {
						// it is a room property
						// NOTHING:
						continue;
					}
					
				}
			}

			// the base request type, from which all other request types are derived, is now filled
			basicRequest = new ObjectTuple(weightTable, prefTable);
		}

		#endregion
		#region main event

		/// <summary>
		/// Scores the questions for one request node. A first pass over its children collects the
		/// isa type, the requester, its own request weight and its per-preference weights. A second
		/// pass builds the PLF list for every p that is a preference or is not a weight. Then,
		/// against the assigned room, each preference yields property, preference and weight
		/// questions scored from the spread of room values and weights. Distance edges go to
		/// calculateEdgeValuesAndInsert, and unknown values are routed to the handleUnknown
		/// methods.
		/// </summary>
		private void handleRequest(XmlNode xn)
		{
			// assignmentList : <requestname, roomname>
			// what do we really know about an assigned request?
			// (given the current setup)	
			if (debugOn) writeToDebug("On request: "+xn.Attributes["id"].Value);

			XmlNodeList attribs = xn.ChildNodes;
			
			string requester = "";
			string requestType = "";
			// user determined weight
			string reqWeight = "-1"; 
			Hashtable weights = new Hashtable();
			Hashtable prefs = new Hashtable();
			Hashtable roomAttribs = new Hashtable();
			Hashtable requestDistances = new Hashtable();

			// Edges with no type attribute are ignored here, unlike in initTypes.
			foreach(XmlNode att in attribs) 
			{
				if (att.Name.ToLower() == "edge" && att.Attributes["to"] != null) 
				{
					if (att.Attributes["type"] != null && att.Attributes["type"].Value.ToLower() == "isa") {
						requestType = att.Attributes["to"].Value;
					}
					else if (att.Attributes["type"] != null && att.Attributes["type"].Value.ToLower() == "requestof") {
						requester = att.Attributes["to"].Value;
					}
				}
				else if (att.Name == "p" && 
					att.Attributes["type"] != null && att.Attributes["type"].Value == "requestWeight") 
				{
					reqWeight = att.InnerText;
					if (reqWeight == "")
						reqWeight = att.InnerXml;
				}
				else if (att.Name == "p" && 
					att.Attributes["type"] != null &&  
						att.Attributes["type"].Value != null &&
						att.Attributes["type"].Value.ToLower().IndexOf("weight") != -1)
				{
					// Unlike the type parsers, this name is not trimmed, and the weight text falls
					// back to InnerXml when the element holds only markup, as a PUD does.
					string prefName = att.Attributes["type"].Value.Replace("Weight","");
					if (weights.ContainsKey(prefName)) weights.Remove(prefName);
					if (att.InnerText != "")
						weights.Add(prefName, att.InnerText);
					else
						weights.Add(prefName, att.InnerXml);
				}
			}
			
			// Falls back to the type's weight from typeWeights, and to the marker absent when the
			// type has none. Both absent and unknown make every later rw factor 0.
			if (reqWeight == "-1")
			{
				reqWeight = (string) typeWeights[requestType];
				if (reqWeight == null)
					reqWeight = "absent";
			}

			if (debugOn) writeToDebug("["+xn.Attributes["id"].Value+"] is of type ["+requestType+"] from ["+requester+"]");

			ObjectTuple defaults = new ObjectTuple();
			if (requestTypeDefaults.ContainsKey(requestType))
				defaults = (ObjectTuple) (requestTypeDefaults[requestType]);
			else {
				if (requestType != "request" && debugOn) writeToDebug("I don't know about request type "+requestType);
			}
			
			// Requests the optimizer did not place stop here, before any question is queued.
			if (assignmentList[xn.Attributes["id"].Value] == null)
				return;
			
			string roomID = (string) (assignmentList[xn.Attributes["id"].Value]);
			
			// Have to decide here whether or not to use the user-specified weight or default weight!
			// canned: user-specified, pref
			
			foreach (XmlNode pref in attribs)
			{
				if (pref.Name == "p")
				{
					string prefName = pref.Attributes["type"].Value;
					if (prefName == "requestWeight") 
					{
						// request weights aren't allowed to be looked at here
						continue;
					}
					else if (prefName.ToLower().IndexOf("pref") != -1 || prefName.ToLower().IndexOf("weight") == -1) {
						string prefString = prefName.Replace("Pref","").Trim();
						ArrayList PLFs = new ArrayList(5);

						// A mixture is read only when the pud's first child is a piece and its
						// markup mentions v1 or is empty; otherwise control falls through to the
						// marker and single-PLF tests.
						XmlNodeList pieceorPLFs = pref.ChildNodes; // | UnBounded
						// in this case, p has a child "pud" that has a child "piece"
						if (pieceorPLFs[0].FirstChild != null && pieceorPLFs[0].FirstChild.Name.ToLower() == "piece") 
						{
							if (pieceorPLFs[0].InnerXml == "" || pieceorPLFs[0].InnerXml.IndexOf("v1") != -1) 
							{
								foreach(XmlNode piece in pieceorPLFs[0].ChildNodes) 
								{
									double prob = Double.Parse(piece.Attributes["prob"].Value);
									XmlNodeList values = piece.FirstChild.ChildNodes;
									PLFunction thisFunc = new PLFunction();
									double v1 = double.NaN, v2 = double.NaN;
									foreach (XmlNode val in values) 
									{
										if (val.Name == "v1") 
											v1 = getAverageFromPUD(val.InnerText, val.InnerXml);
										if (val.Name == "v2") 
											v2 = getAverageFromPUD(val.InnerText, val.InnerXml);
										if (!double.IsNaN(v1) && !double.IsNaN(v2)) 
										{
											thisFunc.addPoint(v1, v2);
											v1 = double.NaN; v2 = double.NaN;
										}
									}
									ObjectTuple ot = new ObjectTuple(prob, thisFunc);
									PLFs.Add (ot);
								}
								// Skips the absent, unknown, distance and single-PLF cases and
								// goes straight to storing the list.
								goto ENDOFPLAGIARISM;
							}
						}
						// The tests run in order: absent, then unknown, then markup with neither
						// v1 nor v2, which is kept as a distance description, and finally a single
						// PLF read from the pud's direct children. The first three leave PLFs
						// empty.
						if (pieceorPLFs[0].InnerText.IndexOf("absent") != -1)
						{
							if (debugOn) Console.WriteLine("Absent PLF "+prefName+" in request "+xn.Attributes["id"].Value);
						}
						else if (pieceorPLFs[0].InnerText.IndexOf("unknown") != -1)
						{
							// we must query this...if it is a user-specified weight
							handleUnknownPLF(reqWeight, "1", prefString, weights, requester, roomID, xn.Attributes["id"].Value);
						}
						else if (pieceorPLFs[0].InnerXml.IndexOf("v1") == -1 && pieceorPLFs[0].InnerXml.IndexOf("v2") == -1) 
						{
							// it is a distance!
							// put it in the distance table
							requestDistances.Add (prefString, pieceorPLFs[0].OuterXml);
						}
						else {
							PLFunction thisFunc = new PLFunction();
							double v1 = double.NaN, v2 = double.NaN;
							foreach (XmlNode val in pieceorPLFs[0]) 
							{
								if (val.Name == "v1") 
									v1 = getAverageFromPUD(val.InnerText, val.InnerXml);
								if (val.Name == "v2") 
									v2 = getAverageFromPUD(val.InnerText, val.InnerXml);
								if (!double.IsNaN(v1) && !double.IsNaN(v2)) 
								{
									thisFunc.addPoint(v1, v2);
									v1 = double.NaN; v2 = double.NaN;
								}
							}
							ObjectTuple ot = new ObjectTuple((double) 1, thisFunc);
							PLFs.Add (ot);
						}
						
						ENDOFPLAGIARISM:
						if (prefs.ContainsKey (prefString)) prefs.Remove(prefString);
						prefs.Add(prefString, PLFs);
					}
					else {
						// it is a room property or a distance or it is an unknown pLF
						// NOTHING: done in iteration
						continue;
					}
					
				}
			}
			
			ArrayList keys = new ArrayList(prefs.Keys);

			// A copy of the assigned room's property table; a room with no spaceInfo entry gives
			// an empty table, so every roomValueString below is null.
			Hashtable roomDefaults = spaceInfo[roomID] != null ? new Hashtable((Hashtable) spaceInfo[roomID]) : new Hashtable();

			// A request weight given as unknown earns one request question from
			// handleUnknownReqWeight, with a fixed importance.
			if (reqWeight.IndexOf("unknown") != -1) 
			{
				handleUnknownReqWeight(requester, xn.Attributes["id"].Value, roomID, xn.Attributes["id"].Value, reqWeight, "1");
			}
			
			// check if the distance is dependent on a request weight...if so, handle it here
			foreach(XmlNode dnode in attribs) 
			{
				// The text match requires to to be the edge's first serialized attribute.
				// calculateEdgeValuesAndInsert accepts only type dist, so an edge of type distance
				// passes this test but is dropped there.
				if (dnode.OuterXml.IndexOf("edge to=") != -1) 
				{
					if (dnode.OuterXml.IndexOf("type=\"dist\"") != -1 || dnode.OuterXml.IndexOf("type=\"distance\"") != -1) 
					{
						calculateEdgeValuesAndInsert(dnode, roomID, requester, 1, reqWeight, xn.Attributes["id"].Value);
					}
				}
			}
			
			// standardDiv is the spread of the request weight PUD, which is 0 for a plain number
			// or a marker. weightSum is the integer total of this request's weights, and is at
			// least 1.
			double standardDiv = getSimpleStandardDiv(reqWeight);
			int weightSum = sumHashtableVals(weights);
			for (int i=0; i<keys.Count; i++) 
			{
				// userWeight is this preference's share of weightSum, e.g. weight 3 of a total of
				// 6 gives 0.5; absent or unknown gives 0, and it stays 1 when the request lists no
				// weight for this preference. weight is the spread of the weight PUD and is 0 for
				// a plain number.
				double weight = 0; double userWeight = 1; 
				string prefName = (string) (keys[i]);
				
				// gets the weight for this pref specified by usrr
				if (weights.ContainsKey(prefName))
				{
					string weightString = (string) (weights[prefName]);
					if (weightString.IndexOf("absent") != -1 || weightString.IndexOf("unknown") != -1)
						userWeight = 0;
					else 
						userWeight = getAverageFromPUD(weightString, "")/weightSum;
					if (weightString.IndexOf("unknown") != -1)
					{
						// we must query this as well...
						handleUnknownPrefWeight(prefs, prefName, roomDefaults, weights, reqWeight, "1", requester, roomID, xn.Attributes["id"].Value);
					}
					weight = getSimpleStandardDiv(weightString);
				}
								
				string roomValueString = (string) roomDefaults[keys[i]];

				double roomValue = -1;
				
				// The room value is a PUD. The first loop estimates how far preference utility
				// spreads over the room value's pieces; the second scores the preference itself at
				// the probability-weighted midpoint.
				if (roomValueString != null && roomValueString.IndexOf("pud") != -1) 
				{
					// we have a number no bigger than 1!  we need a max and min for the value
					XmlDocument xmld = new XmlDocument();
					xmld.LoadXml(roomValueString);
					XmlNodeList roomValues = xmld.FirstChild.ChildNodes;

					// it is a pref for a room and distribution over pref values
					// flag as a multi-mode!
					double expectedSD = 0; 
					// -12345 only marks interest as not yet set; it is filled once with the
					// unweighted mean of the piece midpoints.
					double interest = -12345;
					
					foreach (XmlNode piece in roomValues) 
					{
						double prob = Double.Parse(piece.Attributes["prob"].Value);
						double lower = Double.Parse (piece.Attributes["low"].Value);
						double upper = Double.Parse (piece.Attributes["high"].Value);
						
						if (interest == -12345)
							interest = getMeanOfMeans (roomValues);
						
						ArrayList last;
						
						if (prefs.ContainsKey(prefName))
							last = (ArrayList) (prefs[prefName]);
						else {
							Console.WriteLine("Preference "+prefName+" not found in node.");
							// Returning here drops the remaining preferences and the
							// request-weight question for this request.
							return;
						}
						PLFunction prefFunc;
						// Several modes are merged into one PLF by buildAverageFunction; a single
						// mode is used directly.
						if (last.Count == 1) 
						{
							ObjectTuple ot0 = (ObjectTuple) (last[0]);
							prefFunc = (PLFunction) (ot0.second);
						} 
						else
							prefFunc = new PLFunction().buildAverageFunction( last );
						
						// rw is the request weight's expected value rounded to an integer, e.g.
						// 2.6 becomes 3. Math.Round rounds halves to even, so a weight averaging
						// 0.5 or less gives 0 and zeroes the score; absent and unknown also give
						// 0.
						int rw = 0;
						if (reqWeight.IndexOf("absent") == -1 && reqWeight.IndexOf("unknown") == -1)
							rw = (int) Math.Round(getAverageFromPUD(reqWeight, ""));
						
							
						// A point-valued piece (low equals high) switches to the discrete spread
						// over all pieces and ends the loop. Otherwise each interval adds its
						// probability-weighted PLF standard deviation around interest.
						if (lower == upper) 
						{
							// no uncertainty in Y values!
							expectedSD += rw*getSimpleStandardDiv(roomValues, prefFunc);
							break;
						} 
						expectedSD += rw*prob*prefFunc.getStandardDeviation(lower,upper,interest);
					}

					// Elicit room property!
					StringGroup sg = new StringGroup();
					sg.personToContact = "Administrator";
					sg.preference = prefName;
					sg.attrib = xn.Attributes["id"].Value;
					sg.roomID = roomID;
					sg.requestWeight = reqWeight;
					sg.userWeight = "1";
					sg.preferenceWeight = userWeight.ToString();
					sg.assignmentID = xn.Attributes["id"].Value;
					sg.questionType = "property";

					// The importance is scaled by userWeight, so a preference whose weight is
					// absent or unknown scores 0 and is dropped by any positive weightCutoff.
					ObjectTuple ot = new ObjectTuple(sg, expectedSD*userWeight);
					
					if (askRoomProperties)
					{	
						if (!dontAskTheseProps.Contains (sg.preference))
							insertToQueryList(ot);
					}

					// Elicit user pref?
					interest = 0;
					double sumValue = 0;
					ArrayList valTable = new ArrayList();
					foreach (XmlNode piece in roomValues) 
					{
						double prob = Double.Parse(piece.Attributes["prob"].Value);
						double lower = Double.Parse (piece.Attributes["low"].Value);
						double upper = Double.Parse (piece.Attributes["high"].Value);
						interest += prob*(lower+upper)/2;
					}

					ArrayList PLFs = new ArrayList(5);
					if (prefs.ContainsKey(prefName))
						PLFs = (ArrayList) (prefs[prefName]);
					else {
						Console.WriteLine("Preference "+prefName+" is not found in the node.");
						return;
					}

					// Only a preference with other than one mode has a spread at a fixed room
					// value. Its score is rw times the probability-weighted standard deviation of
					// each mode's utility at interest.
					if (PLFs.Count != 1) 
					{
						foreach(object o in PLFs) 
						{
							ObjectTuple ot0 = (ObjectTuple) o;
							PLFunction prefFunc = (PLFunction) ot0.second;
							double pr = (double) ot0.first;
							valTable.Add(new ObjectTuple(pr, prefFunc.getVal(interest)));
						}
						double rw = 0;
						if (reqWeight.IndexOf("absent") == -1 && reqWeight.IndexOf("unknown") == -1)
							rw = (int) Math.Round(getAverageFromPUD(reqWeight, ""));
						
						sumValue = rw*getSimpleStandardDiv(valTable);
						
						// provide a weight for this property
						sg = new StringGroup();
						sg.personToContact = "Administrator";
						sg.preference = prefName;
						sg.attrib = xn.Attributes["id"].Value;
						sg.roomID = roomID;
						sg.requestWeight = reqWeight;
						sg.userWeight = "1";
						sg.preferenceWeight = userWeight.ToString();
						sg.assignmentID = xn.Attributes["id"].Value;
						sg.questionType = "preference";

						ot = new ObjectTuple(sg, sumValue*userWeight);
						
						// Questions are queued only for the event properties that
						// eventPropertyMappings lists for this preference, each carrying the same
						// score.
						if (askEventProperties) 
						{
							ArrayList mappings = (ArrayList) eventPropertyMappings[prefName];
							if (mappings != null)
							{
								foreach (object o in mappings) 
								{
									sg = new StringGroup();
									sg.personToContact = "Administrator";
									sg.attrib = xn.Attributes["id"].Value;
									sg.roomID = roomID;
									sg.requestWeight = reqWeight;
									sg.userWeight = "1";
									sg.preferenceWeight = userWeight.ToString();
									sg.assignmentID = xn.Attributes["id"].Value;
									sg.questionType = "preference";
									sg.preference = (string) o;
									ot = new ObjectTuple(sg, sumValue*userWeight);
									
									if (!dontAskTheseProps.Contains (sg.preference))
										insertToQueryList(ot);
								}
							}
						}
						// ask a more direct question!
						
					} 
					
				} 
				else if (double.TryParse(roomValueString, NumberStyles.Any, 
						           null, 
						           out roomValue))
				{
					// For a numeric room value, only preferences with a non-zero share and several
					// modes are scored, using each mode's utility at that exact value.
					if (userWeight != 0)
					{
						PLFunction prefFunc = new PLFunction();
						ArrayList last;

						if (prefs.ContainsKey(prefName))
							last = (ArrayList) (prefs[prefName]);
						else {
							Console.WriteLine("Preference "+prefName+" not found in node.");
							return;
						}
						if (last.Count != 1) 
						{
							ArrayList valTable = new ArrayList();
							foreach(object o in last) 
							{
								ObjectTuple ot0 = (ObjectTuple) o;
								PLFunction prefFunc2 = (PLFunction) ot0.second;
								double pr = (double) ot0.first;
								valTable.Add(new ObjectTuple(pr, prefFunc2.getVal(roomValue)));
							}
							int rw = 0;
							if (reqWeight.IndexOf("absent") == -1 && reqWeight.IndexOf("unknown") == -1) 
								rw = (int) Math.Round(getAverageFromPUD(reqWeight, ""));
							double sumValue = rw*getSimpleStandardDiv(valTable);

							StringGroup sg = new StringGroup();
							sg.personToContact = "Administrator";
							sg.preference = prefName;
							sg.attrib = xn.Attributes["id"].Value;
							sg.roomID = roomID;
							sg.requestWeight = reqWeight;
							sg.userWeight = "1";
							sg.preferenceWeight = userWeight.ToString();
							sg.assignmentID = xn.Attributes["id"].Value;
							sg.questionType = "preference";

							ObjectTuple ot = new ObjectTuple(sg, sumValue*userWeight);

							// ask a more direct question!
							if (askEventProperties) {
								ArrayList mappings = (ArrayList) eventPropertyMappings[prefName];
								if (mappings != null)
								{
									foreach (object o in mappings) 
									{
										sg = new StringGroup();
										sg.personToContact = "Administrator";
										sg.attrib = prefName;
										sg.roomID = roomID;
										sg.requestWeight = reqWeight;
										sg.userWeight = "1";
										sg.preferenceWeight = userWeight.ToString();
										sg.assignmentID = xn.Attributes["id"].Value;
										sg.questionType = "preference";
										sg.preference = (string) o;
										ot = new ObjectTuple(sg, sumValue*userWeight);
										
										// The skip list is checked here against the preference
										// name, not against the mapped property.
										if (!dontAskTheseProps.Contains (prefName))
											insertToQueryList(ot);
									}
								}
							}
						}
					}
				}
				else if (roomValueString != null && roomValueString.IndexOf("unknown") != -1) {
					// An unknown room value is scored by handleUnknownRoomProperty from the
					// preference function's utility range.
					handleUnknownRoomProperty(prefs, prefName, roomDefaults, weights, reqWeight, "1", requester, roomID, xn.Attributes["id"].Value);
				}
				
				// A weight given as a PUD with spread yields a weight question scored as rw times
				// that spread.
				if (weight != 0) 
				{
					StringGroup sg = new StringGroup();
					sg.personToContact = "Administrator";
					sg.preference = (string) keys[i];
					sg.attrib = xn.Attributes["id"].Value;
					sg.roomID = roomID;
					sg.requestWeight = reqWeight;
					sg.userWeight = "1";
					sg.preferenceWeight = userWeight.ToString ();
					sg.assignmentID = xn.Attributes["id"].Value;
					sg.questionType = "weight";
					int rw = 0;
					if (reqWeight.IndexOf("absent") == -1 && reqWeight.IndexOf("unknown") == -1) 
						rw = (int) Math.Round(getAverageFromPUD(reqWeight, ""));
					ObjectTuple ot = new ObjectTuple(sg, rw*weight);

					if (askPrefWeights)
					{
						insertToQueryList(ot);
					}
				}	
			}
			// ask about the reqType!
			if (standardDiv != 0) 
			{
				// The request-weight question is scored by the raw spread of the request weight
				// PUD, without rw or userWeight.
				StringGroup sg = new StringGroup();
				sg.personToContact = "Administrator";
				sg.preference = "request";
				sg.attrib = xn.Attributes["id"].Value;
				sg.roomID = roomID;
				sg.requestWeight = reqWeight;
				sg.userWeight = "1";
				sg.preferenceWeight = "1";
				sg.assignmentID = xn.Attributes["id"].Value;
				sg.questionType = "weight";
				ObjectTuple ot = new ObjectTuple(sg, standardDiv);
				if (askRequestWeights)
				{
					insertToQueryList(ot);
				}
			}
		}
		
		/// <summary>
		/// Scores an unknown preference function by the largest utility change it could cause: (1 −
		/// minHappy) × rw × weight / sumWeights. With minHappy −5, rw 2, weight 3 and weights
		/// summing to 6, the score is 6 × 2 × 3 / 6 = 6. No question is produced when the request
		/// weight or this preference's weight is missing, absent or unknown.
		/// </summary>
		private void handleUnknownPLF(string reqWeight, string userWeight, string prefName, Hashtable prefWeights, string requester, string spaceID, string requestName)
		{
			if (reqWeight.IndexOf("absent") != -1 || reqWeight.IndexOf("unknown") != -1)
				return;
			double rw = getAverageFromPUD(reqWeight, ""); 
			
			if (userWeight.IndexOf("absent") != -1 || reqWeight.IndexOf("unknown") != -1)
				return;
			double uw = getAverageFromPUD(userWeight, "");

			string prefWeight = (string) prefWeights[prefName];
			
			if (prefWeight == null)
				return;

			if (prefWeight.IndexOf("absent") != -1 || prefWeight.IndexOf("unknown") != -1)
				return;
			
			double weight     = getAverageFromPUD(prefWeight, "");
			
			int sumWeights = sumHashtableVals(prefWeights);
			
			// the max amount might as well be this one:
			// because this value is happiness in utils, and there is a maximum difference
			// of utility between the worst and best situation, that's all there is
			// more to ask.
			double val = (1-minHappy)*rw*weight/sumWeights;
			// if it was worth 30 utils, and happiness was weighted .25...25% of the time you can expect to lose scenario
			// value 30 * .25 =~ 7:  the best your neighbor's happiness could do was make your happiness -7
			// the difference between best and worst is 7 - -23, the minimum happiness you could have was -23,
			// the best was 7? no:  the best happiness value was infinity: because no "4th dimensional questioning exists"
			// that could distinguish these situations.
			// anyway, mult by (max-min) to measure the difference between max and min
			StringGroup sg = new StringGroup();
			sg.personToContact = "Administrator";
			sg.preference = prefName;
			sg.attrib = prefName;
			sg.roomID = spaceID;
			sg.requestWeight = reqWeight;
			sg.userWeight = userWeight;
			sg.preferenceWeight = prefWeight;
			sg.assignmentID = requestName;
			sg.questionType = "preference";
			ObjectTuple ot = new ObjectTuple(sg, val);
			// The score is queued only through the event properties mapped to this preference:
			// only when askEventProperties is on, a mapping exists and the preference itself is
			// not in dontAskTheseProps.
			if (askEventProperties) 
			{
				ArrayList mappings = (ArrayList) eventPropertyMappings[prefName];
				if (mappings == null)
					return;
				foreach (object o in mappings) 
				{
					sg = new StringGroup();
					sg.personToContact = "Administrator";
					sg.attrib = prefName;
					sg.roomID = spaceID;
					sg.requestWeight = reqWeight;
					sg.userWeight = userWeight;
					sg.preferenceWeight = prefWeight;
					sg.assignmentID = requestName;
					sg.questionType = "preference";
					sg.preference = (string) o;
					ot = new ObjectTuple(sg, val);
					
					if (!dontAskTheseProps.Contains (prefName))
						insertToQueryList(ot);
				}
			}
		}

		/// <summary>
		/// Scores an unknown room value by the full utility range of the preference function: |maxY
		/// − minY| × uw × rw × prefWeight. For example, extremes −3 and 7 with uw 1, rw 2 and
		/// weight 0.5 give 10. The weight is used as given, not divided by the weight total. The
		/// outer catch discards any exception, so malformed input simply produces no question.
		/// </summary>
		private void handleUnknownRoomProperty(Hashtable prefs, string prefName, Hashtable roomAttribs, Hashtable prefWeights, string reqWeight, string userWeight, string requester, string spaceID, string requestID)
		{
			try 
			{
				if (reqWeight.IndexOf("unknown") != -1 || reqWeight.IndexOf("absent") != -1)
					return;
				double rw = getAverageFromPUD(reqWeight, ""); 
			
				if (userWeight.IndexOf("unknown") != -1 || userWeight.IndexOf("absent") != -1)
					return;
				double uw = getAverageFromPUD(userWeight, "");

				double prefWeight = 0;

				string weightStr = (string) prefWeights[prefName];
				
				if (weightStr == null)
					return;

				if (weightStr.IndexOf("absent") == -1 && weightStr.IndexOf("unknown") == -1)
					prefWeight = getAverageFromPUD(weightStr, "");
				else 
					return;
				
				PLFunction prefFunc = null;
				// pref Stuff
				try {	
					// A preference missing from prefs gives a null list whose Count throws; the
					// inner catch turns that into a silent return.
					ArrayList functions = (ArrayList) prefs[prefName];
					if (functions.Count == 1)
					{
						ObjectTuple ot0 = (ObjectTuple) functions[0];
						prefFunc = (PLFunction) ot0.second;
					} 
					else 
						prefFunc = new PLFunction().buildAverageFunction (functions);
				} catch {
					// multimode PLF
					return;
				}
				Tuple t = prefFunc.getExtremeYs();
				
				// the max amount might as well be this one:
				// because this value is happiness in utils, and there is a maximum different
				// of utility between the worst and best situation, that's all there is
				// more to ask.
				double diff = Math.Abs(t.second-t.first);
				double val = diff*uw*rw*prefWeight;
				// if it was worth 30 utils, and happiness was weighted .25...25% of the time you can expect to lose scenario
				// value 30 * .25 =~ 7:  the best your neighbor's happiness could do was make your happiness -7
				// the difference between best and worst is 7 - -23, the minimum happiness you could have was -23,
				// the best was 7? no:  the best happiness value was infinity: because no "4th dimensional questioning exists"
				// that could distinguish these situations.
				// anyway, mult by (max-min) to measure the difference between max and min
				
				StringGroup sg = new StringGroup();
				sg.personToContact = "Administrator";
				sg.preference = prefName;
				sg.attrib = prefName;
				sg.roomID = spaceID;
				sg.requestWeight = reqWeight;
				sg.userWeight = userWeight.ToString();
				sg.preferenceWeight = weightStr;
				sg.assignmentID = requestID;
				sg.questionType = "property";
				ObjectTuple ot = new ObjectTuple(sg, val);
				if (askRoomProperties && !dontAskTheseProps.Contains (prefName))
				{
					insertToQueryList(ot);
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Scores an unknown preference weight as |diff − othersDiff / sumWeights|. diff is this
		/// preference's utility at the room's value, and othersDiff sums the other preferences'
		/// utilities × weight × rw × uw. Preferences whose room value or weight is missing, absent
		/// or unknown are left out, and lists that cannot be averaged are skipped. Example: weights
		/// {target: unknown, other: 3}, other utility 2, rw 1, uw 1. The target is left out,
		/// othersDiff is 6 and sumWeights is 3, so the score is |0 − 6/3| = 2.
		/// </summary>
		private void handleUnknownPrefWeight(Hashtable prefs, string prefName, Hashtable roomAttribs, Hashtable prefWeights,  string reqWeight, string userWeight, string requester, string spaceID, string requestID)
		{
			if (reqWeight.IndexOf("unknown") != -1 || reqWeight.IndexOf("absent") != -1)
				return;
			double rw = getAverageFromPUD(reqWeight, ""); // all-mode 1-2 decides
			
			if (userWeight.IndexOf("unknown") != -1 || userWeight.IndexOf("absent") != -1)
				return;
			double uw = getAverageFromPUD(userWeight, ""); // all-mode 4
			
			double diff    = 0;
			double othersDiff = 0;
			double weight = 0;
			// pref Stuff
			foreach (string s in prefs.Keys) 
			{
				PLFunction prefFunc = null;
				try {	
					ArrayList functions = (ArrayList) prefs[s];
					if (functions.Count == 1)
					{
						ObjectTuple ot0 = (ObjectTuple) functions[0];
						prefFunc = (PLFunction) ot0.second;
					} 
					else 
						prefFunc = new PLFunction().buildAverageFunction (functions);
				} catch {
					// multimode PLF
					continue;
				}
				string roomValueString = (string) roomAttribs[s];
				double roomValue = 0;
				if (roomValueString != null && roomValueString.IndexOf("absent") == -1 && roomValueString.IndexOf("unknown") == -1) 
				{
					// numbers handled correctly
					roomValue = getAverageFromPUD(roomValueString, "");
					string prefWeight = (string) prefWeights[s];
					if (prefWeight != null && prefWeight.IndexOf("absent") == -1 && prefWeight.IndexOf("unknown") == -1) 
					{
						weight = getAverageFromPUD(prefWeight, "");
						double val = prefFunc.getVal(roomValue);
						
						// the max amount might as well be this one:
						// because this value is happiness in utils, and there is a maximum different
						// of utility between the worst and best situation, that's all there is
						// more to ask.
						if (s == prefName)
							diff      = val;
						else
							othersDiff += val*weight*rw*uw;
					}
					// else all fine, do nothing
				}
			}
				
			
			double sumWeights = sumHashtableVals(prefWeights); // any "absent" or "unknown" value makes this go to 1
			if (sumWeights == 0) 
				return;
 
			double val2 = Math.Abs(diff - othersDiff/sumWeights);
			// if it was worth 30 utils, and happiness was weighted .25...25% of the time you can expect to lose scenario
			// value 30 * .25 =~ 7:  the best your neighbor's happiness could do was make your happiness -7
			// the difference between best and worst is 7 - -23, the minimum happiness you could have was -23,
			// the best was 7? no:  the best happiness value was infinity: because no "4th dimensional questioning exists"
			// that could distinguish these situations.
			// anyway, mult by (max-min) to measure the difference between max and min
			
			StringGroup sg = new StringGroup();
			sg.personToContact = "Administrator";
			sg.preference = prefName;
			sg.attrib = prefName;
			sg.roomID = spaceID;
			sg.requestWeight = rw.ToString();
			sg.userWeight = uw.ToString();
			sg.preferenceWeight = weight.ToString();
			sg.assignmentID = requestID;
			sg.questionType = "weight";
			ObjectTuple ot = new ObjectTuple(sg, val2);

			if (askPrefWeights && !dontAskTheseProps.Contains (prefName))
			{
				insertToQueryList(ot);
			}
		}

		/// <summary>
		/// Queues a request-weight question with a fixed importance of 10000 when askRequestWeights
		/// is on; weightCutoff can still drop it, and merging adds to it.
		/// </summary>
		private void handleUnknownReqWeight(string requester, string attrib, string spaceID, string assnID, string reqWeight, string reqstrWeight)
		{
			// we don't really know anything about the person!
			StringGroup sg = new StringGroup();
			sg.personToContact = "Administrator";
			sg.preference = "request";
			sg.attrib = attrib;
			sg.roomID = spaceID;
			sg.requestWeight = reqWeight;
			sg.userWeight = reqstrWeight;
			sg.preferenceWeight = "1";
			sg.assignmentID = assnID;
			sg.questionType = "weight";
			ObjectTuple ot = new ObjectTuple(sg, 10000d);
			
			if (askRequestWeights)
			{
				insertToQueryList(ot);
			}
		}
		#endregion
		#region math utils

		/// <summary>
		/// Sums the values that parse under NumberStyles.Integer; decimals such as 2.5, PUD markup
		/// and markers are skipped. Returns 1 instead of 0 so callers can divide by the result.
		/// Example: {3, 2, unknown} gives 5, and {unknown} gives 1.
		/// </summary>
		private int sumHashtableVals(Hashtable weightsTable) 
		{
			double val;
			int sumWeights = 0;
			foreach (object o in weightsTable.Values) 
				if (double.TryParse((string) o, NumberStyles.Integer, null, out val)) 
					sumWeights += (int) val;
			if (sumWeights == 0) sumWeights = 1;
			return sumWeights;
		}

		// this should handle PUDs! (verify all other documents)
		// answers "unknown" to PUDs that are totally unknown, then posts a question
		// for them...
		private double getAverageFromPUD(string XmlDocString, string XmlDocString2)
		{
			// Returns the expected value of a number or a PUD string, reading the second argument
			// only when the first is empty. A number is returned as is. Otherwise the text is
			// loaded as XML, and each child piece of the first node adds prob × (low + high) / 2;
			// pieces of 0.5 on [0,2] and 0.5 on [4,6] give 3. Text that is neither a number nor
			// XML makes LoadXml throw an XmlException, which is not caught here.
			string thisOne;
			if (XmlDocString == "")
				thisOne = XmlDocString2;
			else
				thisOne = XmlDocString;

			double val;
			if (double.TryParse(thisOne, NumberStyles.Any, null, out val)) 
				return val;
			

			XmlDocument xmld = new XmlDocument();
			xmld.XmlResolver = null;
			
			// 4 cases:  simplePUD, P1UD, P2UD, PUD

			// well-defined PUDs
			xmld.LoadXml(thisOne);
			XmlNodeList pieces = xmld.FirstChild.ChildNodes;

			// this is a MASSIVE HACK
			double avg = 0;
			// When the first node has no children, the pieces are read by scanning the text at
			// fixed offsets. Each prob, low and high must appear as name="value" with no spaces,
			// with low and high after their prob. For prob="0.5" at index 0, temp is 7, the
			// closing quote is at 9, and Substring(6, 3) gives 0.5.
			if (pieces.Count == 0)
			{
				int start = thisOne.IndexOf("prob");
				while (start != -1)
				{
					int temp   = start + 7;
					int temp2  = thisOne.IndexOf("\"", temp);
					string prob = thisOne.Substring(temp-1, temp2-temp+1);
					double probility = Double.Parse(prob);
					
					int lower1 = thisOne.IndexOf("low", temp)+6;
					int lower2 = thisOne.IndexOf("\"", lower1);
					double lvalue = Double.Parse(thisOne.Substring(lower1-1, lower2-lower1+1));
						
					int upper1 = thisOne.IndexOf("high", temp)+7;
					int upper2 = thisOne.IndexOf("\"", upper1);
					double uvalue = Double.Parse(thisOne.Substring(upper1-1, upper2-upper1+1));
					
					avg += (lvalue+uvalue)*probility/2;
					start = thisOne.IndexOf("prob", temp2);
				}
				return avg;
			}
			
			foreach (XmlNode piece in pieces) 
			{
				double prob = Double.Parse(piece.Attributes["prob"].Value);
				double lower = Double.Parse (piece.Attributes["low"].Value);
				double upper = Double.Parse (piece.Attributes["high"].Value);
				avg += prob*(upper+lower)/2;
			}
			return avg;
		}

		// these averaging functions used within the code to determine effect on utility of uncertainty
		private double getMeanOfMeans(XmlNodeList xxn) 
		{
			// Unweighted average of the piece midpoints, ignoring prob; pieces [0,2] and [4,10]
			// give (1 + 7) / 2 = 4.
			double ret   = 0;
			double total = 0;
			foreach (XmlNode piece in xxn) 
			{
				double lower = Double.Parse (piece.Attributes["low"].Value);
				double upper = Double.Parse (piece.Attributes["high"].Value);
				total++;
				ret += (upper+lower)/2;
			}
			ret /= total;
			
			return ret;
		}
		
		/// <summary>
		/// Discrete standard deviation of the preference utility over point-valued pieces, with
		/// each value f(low) weighted by prob. Example: prob 0.5 where f is 0 and prob 0.5 where f
		/// is 4 give a mean of 2 and a deviation of 2. If any piece has low different from high,
		/// the method prints a message and returns 0.
		/// </summary>
		private double getSimpleStandardDiv(XmlNodeList xxn, PLFunction prefVal)
		{
			double expected = 0;
			int count = 0;
			
			foreach (XmlNode piece in xxn) 
			{
				double prob = Double.Parse (piece.Attributes["prob"].Value);
				double lower = Double.Parse (piece.Attributes["low"].Value);
				double val = prefVal.getVal(lower);
				count++;
				expected += val*prob;
			}
			double sd = 0;
			foreach (XmlNode piece in xxn) 
			{
				double prob = Double.Parse (piece.Attributes["prob"].Value);
				double lower = Double.Parse (piece.Attributes["low"].Value);
				double upper = Double.Parse (piece.Attributes["high"].Value);
				if (lower != upper) 
				{
					Console.WriteLine("Lower and upper bounds must be the same for uncertainty.");
					return 0;
				}
				double val = prefVal.getVal (lower);
				sd += prob*(val-expected)*(val-expected);
			}
			sd = Math.Sqrt(sd);
			return sd;
		}
		
		/// <summary>
		/// Spread of a PUD string: 0 when the text contains no pud. Otherwise each piece becomes
		/// (prob, midpoint) through the same fixed-offset scan as getAverageFromPUD and is passed
		/// to the list overload.
		/// </summary>
		private double getSimpleStandardDiv(string pudString)
		{
			if (pudString.IndexOf("pud") == -1)
				return 0;
			
			ArrayList total = new ArrayList();
			int start = pudString.IndexOf("prob");
			while (start != -1)
			{
				int temp   = start + 7;
				int temp2  = pudString.IndexOf("\"", temp);
				string prob = pudString.Substring(temp-1, temp2-temp+1);
				double probility = Double.Parse(prob);
				
				int lower1 = pudString.IndexOf("low", temp)+6;
				int lower2 = pudString.IndexOf("\"", lower1);
				double lvalue = Double.Parse(pudString.Substring(lower1-1, lower2-lower1+1));
				
				int upper1 = pudString.IndexOf("high", temp)+7;
				int upper2 = pudString.IndexOf("\"", upper1);
				double uvalue = Double.Parse(pudString.Substring(upper1-1, upper2-upper1+1));
				
				ObjectTuple val = new ObjectTuple(probility, (lvalue+uvalue)/2);
					
				total.Add(val);
				start = pudString.IndexOf("prob", temp2);
			}
			return getSimpleStandardDiv(total);
		}

		/// <summary>
		/// Weighted standard deviation sqrt(Σ p(v − Σ pv)²) over ObjectTuple(prob, value) entries,
		/// cast to double, or over Tuple entries; the probabilities are not normalized. Example:
		/// (0.5, 1) and (0.5, 5) give a mean of 3 and a deviation of 2. An empty list gives 0.
		/// </summary>
		private double getSimpleStandardDiv(ArrayList values) 
		{
			int length = values.Count;
			double expected = 0;
			foreach(object o in values) 
			{
				string type = o.GetType().ToString();
				if (type == "ElicitationEngine.ObjectTuple") 
				{
					ObjectTuple thisOne = (ObjectTuple) o;
					double v = (double) thisOne.second;
					double p = (double) thisOne.first;
					expected += v*p;
				} 
				else 
				{
					Tuple thisOne = (Tuple) o;
					double v = thisOne.second;
					double p = thisOne.first;
					expected += v*p;
				}
			}
			double sd = 0;
			foreach(object o in values) 
			{
				string type = o.GetType().ToString();
				if (type == "ElicitationEngine.ObjectTuple") 
				{
					ObjectTuple thisOne = (ObjectTuple) o;
					double p = (double) thisOne.first;
					double v = (double) thisOne.second;
					sd += p*(v-expected)*(v-expected);
				} 
				else 
				{
					Tuple thisOne = (Tuple) o;
					double p = thisOne.first;
					double v = thisOne.second;
					sd += p*(v-expected)*(v-expected);
				}
			}

			return Math.Sqrt(sd);
		}

		// the tuple must be an ObjectTuple(StringGroup, double)
		private void insertToQueryList(ObjectTuple ot) 
		{
			// Adds a scored question, merging it with matching ones; scores below weightCutoff and
			// NaN are dropped. For an Administrator question, every queued Administrator entry
			// with the same room and preference, whatever its question type, gains the new score
			// and has assignmentID set to multi. The new tuple is appended only if nothing
			// matched. Questions for anyone else merge only when both are request-weight questions
			// for the same person and assignment, and roomID is then set to multi. The list is
			// rebuilt on every call.
			StringGroup strings = (StringGroup) ot.first;
			
			double importance = (double) ot.second;
			if (importance < weightCutoff || Double.IsNaN(importance)) 
				return;
			
			ArrayList toReturn = new ArrayList(queryList.Count); // estimated size of the next table
			bool solved = false;
			
			// find it
			// it is generalized to users if the person and the room are the person and the room
			if (strings.personToContact == "Administrator") 
			{
				solved = false;
				for (int i=0; i<queryList.Count; i++)
				{
					ObjectTuple ot2 = (ObjectTuple) queryList[i];
					StringGroup prop = (StringGroup) ot2.first;
					double weight = (double) ot2.second;
					if (prop.personToContact == "Administrator" && 
						prop.roomID == strings.roomID &&
						prop.preference == strings.preference)
					{
						weight += importance;
						ot2.second = weight;
						prop.assignmentID = "multi";
						ot2.first = prop;
						toReturn.Add (ot2);
						solved = true;
					} 
					else 
					{
						toReturn.Add (ot2);
					}
				}
				if (!solved) 
				{
					toReturn.Add (ot);
				}
				queryList = new ArrayList(toReturn);
			}
			else 
			{
				// for every (other) user, no AI here...
				solved = false;
				for (int i=0; i<queryList.Count; i++)
				{
					ObjectTuple ot2 = (ObjectTuple) queryList[i];
					StringGroup prop = (StringGroup) ot2.first;
					double weight = (double) ot2.second;
					if (prop.personToContact == strings.personToContact && 
						prop.assignmentID == strings.assignmentID &&
						prop.preference == strings.preference &&
						prop.preference == "request" &&
						prop.questionType == strings.questionType &&
						prop.questionType == "weight")
					{
						weight += importance;
						ot2.second = weight;
						prop.roomID = "multi";
						ot2.first = prop;
						toReturn.Add (ot2);
						solved = true;
					} 
					else 
					{
						toReturn.Add (ot2);
					}
				}
				if (!solved) 
				{
					toReturn.Add (ot);
				}
				queryList = new ArrayList(toReturn);
			}

		}

		/// <summary>
		/// Scores a request's distance edge. Only edges of type dist with an edgePref child are
		/// used, and edgeWeight defaults to 1. The distance is looked up as "[room target]", taking
		/// the target first as a room and then, through assignmentList, as a request's assigned
		/// room; with no match nothing is queued. A PUD distance yields an Administrator distance
		/// question and, for a multi-mode preference, a requester distance question. A numeric
		/// distance yields only the requester question.
		/// </summary>
		private void calculateEdgeValuesAndInsert(XmlNode functionEdge, string distFrom, string requester, int requesterWeight, string requestWeight, string assignmentID)
		{
			// first, grab the distance for use...
			string edgeName = functionEdge.Attributes["to"].Value;
			
			XmlNode function = null;
			string roomName;

			double edgeWeight = 1;

			// this is the relative weight (wrt other preferences in this request)
			// of this edge
			
			// make sure this is a distance function...
			// if not, throw it away
			
			XmlNode possibleFunction = null;
			XmlNodeList items = functionEdge.ChildNodes;

			if (functionEdge.Attributes["type"].Value != "dist")
				return;
			
			foreach (XmlNode xn in items) 
			{
				if (xn.Name == "ep" && xn.Attributes["type"].Value == "edgeWeight") 
				{
					edgeWeight = getAverageFromPUD(xn.InnerText, xn.InnerXml);
				}
				else if (xn.Name == "ep" && xn.Attributes["type"].Value == "edgePref") 
				{
					possibleFunction = xn;
				}
			}

			// return if there is no preference or no weight associated w/ it
			if (possibleFunction == null)
				return;

			if ((function = (XmlNode) distances[("["+distFrom+" "+edgeName+"]")]) != null)
			{
				roomName = edgeName;	
			} 
			else if ((roomName = (string) assignmentList[edgeName]) != null) 
			{
				function = (XmlNode) distances[("["+distFrom+" "+roomName+"]")];
			}

			// the destination hasn't been assigned to a room yet, therefore I don't know what to ask
			if (function == null) 
				return;
			
			double distValueString = -1;
			ArrayList last = new ArrayList(5);
			XmlNodeList pieceorPLFs = possibleFunction.FirstChild.ChildNodes;
			if (pieceorPLFs[0].Name.ToLower() == "piece") 
			{
				foreach(XmlNode piece in pieceorPLFs) 
				{
					double prob = Double.Parse(piece.Attributes["prob"].Value);
					XmlNodeList values = piece.FirstChild.ChildNodes;
					PLFunction thisFunc = new PLFunction();
					// Points are paired as in handleRequest, but -123 marks an unset value here
					// instead of NaN.
					double v1 = -123, v2 = -123;
					foreach (XmlNode val in values) 
					{
						if (val.Name == "v1") 
							v1 = getAverageFromPUD(val.InnerText, val.InnerXml);
						if (val.Name == "v2") 
							v2 = getAverageFromPUD(val.InnerText, val.InnerXml);
						if (v1 != -123 && v2 != -123) 
						{
							thisFunc.addPoint(v1, v2);
							v1 = -123; v2 = -123;
						}
					}
					ObjectTuple ot = new ObjectTuple(prob, thisFunc);
					last.Add (ot);
				}
			}
			else {
				PLFunction thisFunc = new PLFunction();
				double v1 = double.NaN, v2 = double.NaN;
				foreach (XmlNode val in pieceorPLFs) 
				{
					if (val.Name == "v1") 
						v1 = getAverageFromPUD(val.InnerText, val.InnerXml);
					if (val.Name == "v2") 
						v2 = getAverageFromPUD(val.InnerText, val.InnerXml);
					if (!double.IsNaN(v1) && !double.IsNaN(v2)) 
					{
						thisFunc.addPoint(v1, v2);
						v1 = double.NaN; v2 = double.NaN;
					}
				}
				ObjectTuple ot = new ObjectTuple((double) 1, thisFunc);
				last.Add (ot);
			}

			// thus "function" is the distance, "last" is the preference
			// calculate expectations, and insert questions to the queryList
			if (function.InnerXml != null && function.InnerXml.IndexOf("pud") != -1)
			{
				XmlNodeList values = function.FirstChild.ChildNodes;
				double expectedSD = 0; 
				double interest = -12345;
				
				foreach(XmlNode value in values) 
				{
					double prob = Double.Parse(value.Attributes["prob"].Value);
					double lower = Double.Parse (value.Attributes["low"].Value);
					double upper = Double.Parse (value.Attributes["high"].Value);
					
					if (interest == -12345)
						interest = getMeanOfMeans (values);
					
					PLFunction prefFunc;
					if (last.Count == 1) 
					{
						ObjectTuple ot0 = (ObjectTuple) (last[0]);
						prefFunc = (PLFunction) (ot0.second);
					} 
					else
						prefFunc = new PLFunction().buildAverageFunction( last );
					
					// The request weight is truncated by the int cast, e.g. 2.6 becomes 2, whereas
					// the numeric-distance branch below rounds it.
					int rw = (requestWeight.IndexOf("absent") == -1 && requestWeight.IndexOf("unknown") == -1) ? (int) getAverageFromPUD(requestWeight, "") : 0;
					
					
					// Point-valued pieces replace the running sum with the discrete spread over
					// all pieces, rather than adding to it.
					if (lower == upper) 
					{
						// no uncertainty in Y values!
						expectedSD = rw * getSimpleStandardDiv(values, prefFunc);
						break;
					} 
					expectedSD += rw * prob*prefFunc.getStandardDeviation(lower,upper,interest);
				}
				
				// Elicit room property!
				StringGroup sg = new StringGroup();
				sg.personToContact = "Administrator";
				sg.preference = "distance between "+distFrom+" and "+edgeName;
				sg.attrib = "distanceAttrib";
				sg.roomID = distFrom;
				sg.requestWeight = requestWeight;
				sg.userWeight = requesterWeight.ToString();
				sg.preferenceWeight = edgeWeight.ToString();
				sg.assignmentID = assignmentID;
				sg.questionType = "distance";
				ObjectTuple ot = new ObjectTuple(sg, expectedSD*edgeWeight*requesterWeight);
				
				// This Administrator question skips the dontAskTheseProps check and is scaled by
				// requesterWeight, which handleRequest passes as 1.
				if (askRoomProperties)
				{	
					insertToQueryList(ot);
				}
				expectedSD = 0;
				
				// Elicit distancePref
				double interest2 = 0; 
				double sumValue = 0;
				ArrayList valTable = new ArrayList();
				
				foreach (XmlNode value in values) 
				{
					double prob = Double.Parse(value.Attributes["prob"].Value);
					double lower = Double.Parse (value.Attributes["low"].Value);
					double upper = Double.Parse (value.Attributes["high"].Value);
					interest2 += prob*(lower+upper)/2;
				}

				if (last.Count != 1) 
				{
					foreach(object o in last) 
					{
						ObjectTuple ot0 = (ObjectTuple) o;
						PLFunction prefFunc = (PLFunction) ot0.second;
						double pr = (double) ot0.first;
						valTable.Add(new ObjectTuple(pr, prefFunc.getVal(interest2)));
					}
					int rw = (requestWeight.IndexOf("absent") == -1 && requestWeight.IndexOf("unknown") == -1) ? (int) getAverageFromPUD(requestWeight, "") : 0;
					sumValue = rw*getSimpleStandardDiv(valTable);

				} else {
					// A single-mode preference stops here, after the Administrator question.
					return;
				}

				// provide a weight for this property
				sg = new StringGroup();
				// The question is addressed to the requester, so unless the requester is named
				// Administrator, insertToQueryList applies its other rule and these distance
				// questions are never merged.
				sg.personToContact = requester;
				sg.preference = "distance between "+distFrom+" and "+edgeName;
				sg.attrib = "distance";
				sg.roomID = distFrom;
				sg.requestWeight = requestWeight;
				sg.userWeight = requesterWeight.ToString();
				sg.preferenceWeight = edgeWeight.ToString();
				sg.assignmentID = assignmentID;
				sg.questionType = "distance";
				ot = new ObjectTuple(sg, sumValue*edgeWeight*requesterWeight);
				if (askPreferencePLFs)
				{
					insertToQueryList(ot);
				}
			}
			else if (double.TryParse(function.InnerXml, NumberStyles.Any, 
				null, 
				out distValueString))
			{
				// A zero edge weight would make the score 0, so the method returns early.
				if (edgeWeight == 0) return;
				PLFunction prefFunc = new PLFunction();

				if (last.Count != 1) 
				{
					ArrayList valTable = new ArrayList();
					foreach(object o in last) 
					{
						ObjectTuple ot0 = (ObjectTuple) o;
						PLFunction prefFunc2 = (PLFunction) ot0.second;
						double pr = (double) ot0.first;
						valTable.Add(new ObjectTuple(pr, prefFunc2.getVal(distValueString)));
					}
					int rw = (requestWeight.IndexOf("absent") == -1 && requestWeight.IndexOf("unknown") == -1) ? (int) Math.Round(getAverageFromPUD(requestWeight, "")) : 0;
					double sumValue = rw*getSimpleStandardDiv(valTable);
					
					StringGroup sg = new StringGroup();
					sg.personToContact = requester;
					sg.preference = "distance between "+distFrom+" and "+edgeName;
					sg.attrib = "distance";
					sg.roomID = distFrom;
					sg.requestWeight = requestWeight;
					sg.userWeight = requesterWeight.ToString();
					sg.preferenceWeight = edgeWeight.ToString();
					sg.assignmentID = assignmentID;
					sg.questionType = "distance";
					ObjectTuple ot = new ObjectTuple(sg, sumValue*edgeWeight*requesterWeight);
					
					if (askPreferencePLFs)
					{
						insertToQueryList(ot);
					}
				}
			}
		}
		#endregion

		#region other utilities
		/// <summary>
		/// Seeds the type lists with basicRequest, request and room, then adds each node that has
		/// an isa or untyped edge to an already listed type. It is a single pass in document order,
		/// so a subtype declared before its parent is not recognized. For example, lab isa room
		/// followed by L101 isa lab adds both, but the reverse order adds only lab. A node can
		/// enter both lists.
		/// </summary>
		public void initTypes(XmlNode xnIn) 
		{
			requestTypes.Add("basicRequest");
			requestTypes.Add("request");
			roomTypes.Add("room");
			
			// init rooms
			XmlNodeList xnl = xnIn.ChildNodes;
			foreach (XmlNode xn in xnl)
			{
				if (xn.Name == "node") 
				{
					string id = xn.Attributes["id"].Value;
					XmlNodeList edges = xn.ChildNodes;
					foreach (XmlNode edge in edges) 
					{
						if (edge.Name == "edge" && edge.Attributes["to"] != null) 
						{
							string to = edge.Attributes["to"].Value;
							if (roomTypes.Contains(to) && 
								(edge.Attributes["type"] == null || edge.Attributes["type"].Value.ToLower() == "isa"))
							{
								roomTypes.Add (id);
								continue;
							}
							if (requestTypes.Contains(to) && 
								(edge.Attributes["type"] == null || edge.Attributes["type"].Value.ToLower() == "isa"))
							{
								requestTypes.Add (id);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends one line to ../db/elicitor-debug.txt, relative to the working directory, and
		/// opens and closes the file on every call.
		/// </summary>
		public void writeToDebug(string msg) 
		{
			StreamWriter outdebug = new StreamWriter("../db/elicitor-debug.txt", true);
			outdebug.WriteLine(msg);
			outdebug.Close();
		}

		/// <summary>
		/// Deletes the debug log at the start of a run so writeToDebug starts a new file.
		/// </summary>
		public void initDebug() 
		{
			File.Delete("../db/elicitor-debug.txt");
		}

		/////// scenario -> solution
		public string elicitorFriendlyConversion(string xml) 
		{
			// Rewrites scenario-style assignment XML into solution form by plain text replacement.
			// The root becomes solution with an assignments wrapper, and its attributes are kept
			// when obj is present. For example, <node id="r1"><edge to="A"
			// type="assignTo"></edge></node> becomes
			// <assignment><request>r1</request><isAssigned>true</isAssigned><room>A</room></assignment>.
			// The closing isAssigned tag gets its > from the node's original >, which current = to
			// + 1 leaves behind. The edge text must match exactly, with to before type.
			int start = 0;
			int start2 = 0;
			
			if (xml.IndexOf("<scenario obj=") != -1) 
			{
				xml = xml.Replace("<scenario", "<solution");
				start = xml.IndexOf("<solution");
				start2 = xml.IndexOf(">",start);
				xml = xml.Substring(0, start2+1)+"<assignments>"+xml.Substring(start2+1);
			} else {
				Console.WriteLine("Replacing scenario node with solution node - obj value doesn't exist");
				xml = xml.Replace("<scenario>", "<solution><assignments>");
			}
			xml = xml.Replace("</scenario>", "</assignments></solution>");
			xml = xml.Replace("<edge to=\"", "<room>");
			xml = xml.Replace("\" type=\"assignTo\">", "</room>");
			xml = xml.Replace("</edge>", "");
			xml = xml.Replace("</node>", "</assignment>");
			
			string newXml = "";
			
			int current = 0;
			while ((start=xml.IndexOf("<node id=\"", current)) != -1) {

				newXml += xml.Substring(current, start-current);
				newXml += "<assignment><request>";
				int to = xml.IndexOf("\">", start);
				newXml += xml.Substring(start+10, to-start-10);
				newXml += "</request><isAssigned>true</isAssigned";
				current = to+1;
			}
			
			newXml += xml.Substring(current);
			return newXml;
		}

		/// <summary>
		/// Loads ../db/event.rul, if present. For each rule it collects the property attribute of
		/// its property-typed children and, from a defaults-typed child, the type of its last child
		/// containing Pref, with Pref removed. A rule with both maps that preference name to its
		/// properties, and a later rule for the same name puts its properties ahead of the earlier
		/// ones. Example: a defaults child noisePref with properties music and party maps noise to
		/// [music, party].
		/// </summary>
		private void fillEventPropertyMappings() {
			// need path in .NET env.
			if (File.Exists ("../db/event.rul")) 
			{
				XmlDocument eventRules = new XmlDocument();
				eventRules.XmlResolver = null;
				// this whole thing must Match the XUL
				eventRules.Load ("../db/event.rul");
				XmlNodeList rules = eventRules.FirstChild.ChildNodes;
				foreach (XmlNode rule in rules) 
				{
					string setOfModifs = "";
					ArrayList setOfProps = new ArrayList();
					XmlNodeList events = rule.ChildNodes;
					foreach (XmlNode eventInfo in events) 
					{
						if (eventInfo != null && eventInfo.Attributes["type"] != null) 
						{
							if (eventInfo.Attributes["type"].Value == "property") 
							{
								setOfProps.Add (eventInfo.Attributes["property"].Value);
							}
							if (eventInfo.Attributes["type"].Value == "defaults") 
							{
								XmlNodeList spaceInfos = eventInfo.ChildNodes;
								foreach (XmlNode spaceInfo in spaceInfos) 
								{
									if (spaceInfo.Attributes["type"] != null &&
										spaceInfo.Attributes["type"].Value.IndexOf("Pref") != -1)
									{
										setOfModifs = spaceInfo.Attributes["type"].Value.Replace("Pref", "");
									}
								}
							}
						}
					}
					if (setOfModifs != "" && setOfProps.Count != 0) 
					{
						if (eventPropertyMappings[setOfModifs] != null) 
						{
							ArrayList backUp = (ArrayList) (eventPropertyMappings[setOfModifs]);
							setOfProps.AddRange(backUp);
							eventPropertyMappings.Remove(setOfModifs);
						}
						eventPropertyMappings.Add (setOfModifs, setOfProps);
					}
				}
			}
		}

		#endregion
	}
}
