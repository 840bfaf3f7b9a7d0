using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Security.Cryptography;

namespace SpaceTimeMain
{
	/// <summary>
	/// Reads a scenario and the optimizer's assignments. Scores each possible question by the
	/// spread of its uncertain value times the weights involved, and writes the best ones as
	/// bracketed lines.
	/// </summary>
	class Elicitor
	{
		private string scenarioIN;		//the scenario
		private string assignXML;			//the list of assignments
		private string outFile;		//the output

		private bool debugOn = false;

		private ObjectTuple basicRequest = new ObjectTuple();	//the basic ObjectTuple of weights and PLFs for the basic request
		private Hashtable requestTypeDefaults = new Hashtable();	//a mapping between request types and their ObjectTuple of tables
		//this is determined whenthe parent class encounters a node that is a subtype of "request",
		//such as a transportRequest. When that node is encountered,
		//the children of the node are examined and a table of [string,ArrayList] is built.
		//The [string, ArrayList] pair is a request attribute and its list of pref PLFs
		//with corresponding uncertainty values ([0,1])
		//this table of tables per-type is built on-the-fly and cloned when an actual request of
		//that type is encountered. Then, any deviations from the defaults are added to the node's table.
		//example: requestTM --> table["type"]["transportRequest"] = ArrayList(numberpref.ID, numberpref.WF);
		private Hashtable userWeights = new Hashtable();		//a mapping between a person and a (possibly uncertain) weight
		//and the PLFs for that weight
		private Hashtable assignmentList = new Hashtable();	//a mapping between a request and a room from the assigns file
		private Hashtable spaceInfo = new Hashtable();		//a mapping between a room and a Hashtable of properties that hold there
		private ArrayList queryList = new ArrayList();		//a list of the queries for the user
		private Hashtable typeWeights = new Hashtable();	//a mapping between a request type and a weight for it
		private Hashtable distances = new Hashtable();		//a mapping between "[room1 room2]" and the distance node between them

		//a staic list (actually ArrayLists) of element types
		private ArrayList personTypes = new ArrayList();	//the different types of people
		private ArrayList roomTypes = new ArrayList();		//the different types of rooms
		private ArrayList requestTypes = new ArrayList();	//the different types of requests


		private bool askRoomProperties = true;		//whether to prompt for weights on preferences about a room
		private bool askRequestWeights = true;		//whether to prompt for the weights on the different request types
		private bool askPrefWeights = true;		//whether to prompt for the weights on preferences about a person or room
		private bool askUserWeights = true;		//whether to prompt for the weights on users (overall user importance)
		private bool askPreferencePLFs = true;		//whether to prompt for the weights on the different PLFs
		private bool askEventProperties = true;		//whether to prompt for info about preferences about event properties


		private double weightCutoff;	//the cutoff weight for delivery
		private int numberOfQuestionsToAsk;	//number of max questions to ask the user

		public Elicitor()
		{
		}

		[STAThread]
		static void elicit(string[] args) 
		{
			// Expects exactly 11 arguments. Arguments 3–8 go through Boolean.Parse, which accepts
			// only true or false in any case and throws otherwise. The inheritance output is
			// written next to the scenario, named as the scenario plus "inheriter.tmp".
			if (args.Length == 11) 
			{
				Elicitor el = new Elicitor();
				el.askRoomProperties = Boolean.Parse(args[3]);
				el.askRequestWeights = Boolean.Parse(args[4]);
				el.askPrefWeights = Boolean.Parse(args[5]);
				el.askUserWeights = Boolean.Parse(args[6]);
				el.askPreferencePLFs = Boolean.Parse(args[7]);
				el.askEventProperties = Boolean.Parse(args[8]);
				el.weightCutoff = Double.Parse(args[9]);
				el.numberOfQuestionsToAsk = Int32.Parse(args[10]);
				Inheriter.doInheritance(args[0], false, args[0] + "inheriter.tmp");
				el.doElicitation(args[0] + "inheriter.tmp", args[1], args[2]);
			}
			else 
			{
				Console.WriteLine("USAGE: Elicitor <scenario.xml> <assignment.xml> <output> <roomP?> <reqW?> <prefW?> <userW?> <prefPLFs?> <eventProp?> <weightCutoff> <noOfQuestions>");
			}
		}

		//initialize all the data structures for each elicitation
		private void clearAllMembers()
		{
			// Without this reset, a second run would see old questions and initTypes would add its
			// built-in types again.
			basicRequest = new ObjectTuple();
			requestTypeDefaults.Clear();
			userWeights.Clear();
			assignmentList.Clear();
			spaceInfo.Clear();
			queryList.Clear();
			typeWeights.Clear();
			distances.Clear();
			
			personTypes.Clear();
			roomTypes.Clear();
			requestTypes.Clear();
		}

		//main method to begin elicitations
		private void doElicitation(string scenarioFile, string assignmentFile, string outList) 
		{
			if (debugOn)
				initDebug();

			//store paramaters for later.
			scenarioIN = scenarioFile;
			assignXML = assignmentFile;
			outFile = outList;

			// Assignments are loaded first. When they are missing, every request is skipped later
			// and the output file ends up empty.
			fillAssignmentList();	//get other files...

			if (!File.Exists(scenarioIN)) 
			{
				Console.WriteLine("Scenario file \"" + scenarioIN + "\" not found!");
				return;
			}

			//load the scenario XML
			XmlTextReader tr = new XmlTextReader(scenarioIN);
			tr.WhitespaceHandling = WhitespaceHandling.None;
			// A null resolver keeps DTDs and external entities from being fetched.
			tr.XmlResolver = null;
			XmlDocument xd = new XmlDocument();
			xd.Load(tr);
			tr.Close();

			XmlNodeList xnl = xd.ChildNodes;	//need to strip off prologue...

			//find the scenario, strip prologue...
			XmlNode scenario = null;
			// Declarations and comments are siblings of the root; the last child named "scenario"
			// is used.
			foreach (XmlNode xn in xnl)
			{
				if (xn.Name == "scenario")
					scenario = xn;
			}
			if (scenario == null)
			{
				Console.WriteLine("Scenario node could not be found!");
				return;
			}

			//initialize the object types...
			initTypes(scenario);

			xnl = scenario.ChildNodes;

			//walk across the children of the scenario.
			foreach (XmlNode xn in xnl)
			{
				// Classification below relies on the type lists initTypes just built. Every
				// top-level node needs an id attribute. Nodes are handled in document order, so
				// the "request" node must come before request types built on it, and a type before
				// its subtypes. Persons and assigned rooms must also come before the requests that
				// use them.
				if (xn.Name == "node")
				{
					//the id tells the type of the node.
					string id = xn.Attributes["id"].Value;
					
					if (id == "request")
					{
						fillBasicRequest(xn);
					}
					else //figure out what kind of node the element is and call the correct method.
					{
						XmlNodeList xnl2 = xn.ChildNodes;

						string owner = "";
						string roomOwner = "";
						string parentType = "";
						bool requesterType = false;

						// The first matching edge decides. The person check beats the room check,
						// which beats the requester and request-type checks.
						foreach (XmlNode xn2 in xnl2)
						{
							if (xn2.Name == "edge" && xn2.Attributes["to"] != null)
							{
								string to = xn2.Attributes["to"].Value;
								if (personTypes.Contains(to))
								{
									if (xn2.Attributes["type"]==null || xn2.Attributes["type"].Value.ToLower() == "isa")
									{
										owner = id;
										break;
									}
								}
								if (roomTypes.Contains(to))
								{
									if (xn2.Attributes["type"]==null || xn2.Attributes["type"].Value.ToLower() == "isa")
									{
										roomOwner = id;
										break;
									}
								}

								// This looks at the whole node's XML, not just this edge. Any
								// requestOf edge in the node marks it as a user's request once an
								// edge with a "to" attribute is reached.
								if (xn.OuterXml.IndexOf("type=\"requestOf\"") != -1)
								{
									//if it's a requestTypeRef
									requesterType = true;
									break;
								}
								else if (requestTypes.Contains(to))
								{
									if (xn2.Attributes["type"]==null || xn2.Attributes["type"].Value.ToLower() == "isa")
									{
										parentType = to;
										break;
									}
								}
							}
						}

						if (owner != "")
						{//if it is a person, it'll be a weight.
							string id2 = xn.Attributes["id"].Value;
							
							// A person without a personWeight gets 1, and with several the last
							// one wins. Empty text means the weight is PUD markup, kept as XML. A
							// repeated person id makes Add throw.
							string weight = "1";
							foreach (XmlNode xn2 in xnl2)
							{
								if (xn2.OuterXml.IndexOf("type=\"personWeight\"") != -1)
								{
									//this person has a personWeight,
									//so put it in, convert the string to a PLF later...
									if (xn2.InnerText != "")
										weight = xn2.InnerText;
									else
										weight = xn2.InnerXml;
								}
							}
							userWeights.Add(id2, weight);
						}
						else if (roomOwner != "")
						{
							//if it's a room, then extract the properties and
							//build up the hashtables.
							processSpace(xnl2, roomOwner);
						}
						else if (parentType != "")
						{
							//if it's a request of some kind
							fillRequestDefiniton(xn, parentType);
						}
						else if (requesterType)
						{
							//if it's a user requesting something, handleRequest.
							handleRequest(xn);
						}
					}
				}
				else if (xn.Name == "floor")
				{
					XmlNodeList xnl2 = xn.ChildNodes;

					string floorNumber, image;

					foreach (XmlNode xn2 in xnl2)
					{
						if (xn2.Name == "number")
							floorNumber = xn2.InnerText;
						else if (xn2.Name == "image")
							image = xn2.InnerText;
					}
				}
			}

			StreamWriter sw = new StreamWriter(outFile);
			
			// Ordered with SecondNumberObjectTupleSort on the score before the first
			// numberOfQuestionsToAsk entries are written.
			queryList.Sort(new SecondNumberObjectTupleSort());
			for (int i = 0, size = Math.Min(queryList.Count, numberOfQuestionsToAsk); i < size; i++)
			{
				ObjectTuple ot2 = (ObjectTuple)queryList[i];
				StringGroup sg = (StringGroup)ot2.first;
				double dbl = (double)ot2.second;
				// The six bracketed fields are the format BuildStringGroup reads back: person,
				// preference, room, assignment, score, question type.
				sw.Write("[" + sg.personToContact + "][" + sg.preference + "][" + sg.roomID + "][" + sg.assignmentID + "][" + dbl + "][" + sg.questionType + "]\n");
			}
			sw.Flush();
			sw.Close();
		}

		//collects the properties of a room and the distances to other rooms
		private void processSpace(XmlNodeList propList, String roomName)
		{
			// props maps each <p> type to its value, with later duplicates replacing earlier ones.
			// InnerXml is preferred so PUD markup stays a parseable string.
			Hashtable props = new Hashtable(10);

			foreach (XmlNode xn in propList)
			{
				if (xn.Name == "p")
				{
					string type = xn.Attributes["type"].Value;
					if (props.ContainsKey(type))
					{
						props.Remove(type);
					}
					if (xn.InnerXml != "")
						props.Add(type, xn.InnerXml);
					else
						props.Add(type, xn.InnerText);
				}
				else if (xn.Name == "edge" && xn.Attributes["to"] != null && xn.Attributes["type"] != null && xn.Attributes["type"].Value.ToLower() != "isa")
				{
					string otherRoom = xn.Attributes["to"].Value;
					string type = xn.Attributes["type"].Value;
					// Only the first child of a non-isa edge is examined, and it must carry a type
					// attribute.
					XmlNode child = xn.ChildNodes[0];
					if (child.Attributes["type"].Value == "distance")
					{
						// The key is directional: "[r1 r2]" comes from r1's node.
						// calculateEdgeValuesAndInsert builds the same form starting from the
						// assigned room.
						string dname = "[" + roomName + " " + otherRoom + "]";
						if (distances.Contains(dname))
							distances.Remove(dname);
						distances.Add(dname, child);
					}
				}
			}
			// A second node with the same room id makes Add throw.
			spaceInfo.Add(roomName, props);
		}

		//read in the assignments of requests to rooms
		private void fillAssignmentList() 
		{
			if (!File.Exists(assignXML)) 
			{
				Console.WriteLine("Assignment file \"" + assignXML + "\" not found!");
				return;
			}
			//load the assignment XML
			XmlTextReader tr = new XmlTextReader(assignXML);
			tr.WhitespaceHandling = WhitespaceHandling.None;
			tr.XmlResolver = null;
			XmlDocument xd = new XmlDocument();

			try 
			{
				xd.Load(tr);
				tr.Close();
			} 
			catch 
			{
				Console.WriteLine("No assignments generated by the optimizer.");
				return;
			}

			// Assumes the document's first child is the declaration and the second the root
			// holding the solution.
			XmlNodeList xnl = xd.ChildNodes[1].ChildNodes;   //need to strip off prologue...

			//find the solution
			XmlNode solution = null;
			foreach (XmlNode xn in xnl)
			{
				if (xn.Name == "solution")
					solution = xn;
			}
			if (solution == null)
			{
				Console.WriteLine("Solution node could not be found!");
				return;
			}

			xnl = solution.ChildNodes;

			XmlNode asns = null;
			foreach (XmlNode xn in xnl)
			{
				if (xn.Name == "assignments")
					asns = xn;
			}
			if (asns == null)
			{
				Console.WriteLine("Assignments node could not be found!");
				return;
			}

			XmlNodeList xnlAssigns = asns.ChildNodes;	//this node contains all the assignments

			string req, room;
			foreach (XmlNode xn in xnlAssigns)
			{
				req = "";
				room = "";
				foreach (XmlNode xnAssign in xn.ChildNodes)
				{
					if (xnAssign.Name == "request")
						req = xnAssign.InnerText;
					else if (xnAssign.Name == "room")
						room = xnAssign.InnerText;

					// The first request/room pair inside each assignment is taken. Rooms named
					// "grass" in any case are left out, so those requests get no questions. A
					// repeated request id makes Add throw.
					if (req != "" && room != "")
					{
						if (room.ToLower() != "grass")
							assignmentList.Add(req, room);
						break;
					}
				}
			}
		}

		//fills the request definitions in. request definitions are the elements within
		//the scenario that have a type that are other than the element (such as <tr> TransportRequest) children
		private void fillRequestDefiniton(XmlNode xn, string parentType)
		{
			// Starts from the parent type's defaults, or from the basic request when the parent
			// has no entry yet. The result is stored under this node's id.
			ObjectTuple daCln = new ObjectTuple();
			if (requestTypeDefaults.ContainsKey(parentType))
				daCln = (ObjectTuple)requestTypeDefaults[parentType];
			else if (parentType != "request")
			{
				Console.WriteLine("THIS CANT BE HAPPENING! " + parentType);
				daCln = this.basicRequest;
			}
			else
				daCln = this.basicRequest;

			// Copies are taken so overrides here never change the parent's tables; the PLF lists
			// inside are shared but only ever replaced.
			Hashtable weightDefaults = new Hashtable((Hashtable)daCln.first);
			Hashtable preferencesDefaults = new Hashtable((Hashtable)daCln.second);
			
			string type = xn.Attributes["id"].Value;
			string typeWeight = "-1";
			XmlNodeList xnl = xn.ChildNodes;
			foreach (XmlNode xn2 in xnl)
			{
				if (xn2.Name == "p" && xn2.Attributes["type"].Value == "requestWeight")
				{
					typeWeight = xn2.InnerText;
					this.typeWeights.Add(type, typeWeight);
					break;
				}
			}
			// A type without its own requestWeight inherits the parent's, when the parent has one.
			if (typeWeight == "-1" && this.typeWeights.ContainsKey(parentType))
				this.typeWeights.Add(type, this.typeWeights[parentType]);

			foreach (XmlNode xn2 in xnl)
			{
				if (xn2.Name == "p")
				{
					string attrib = xn2.Attributes["type"].Value;
					if (attrib != "requestWeight")
					{	
						if (attrib.ToLower().IndexOf("weight") != -1)
						{	//we've got a new weight here
							// The match is case-insensitive but Replace is not, so "seatsWeight"
							// becomes "seats" while "seatsweight" keeps its full name.
							string attribName = attrib.Replace("Weight","").Trim();
							string weight = xn2.InnerText;
							if (weightDefaults.ContainsKey(attribName))
								weightDefaults.Remove(attribName);
							weightDefaults.Add(attribName,weight);
						}
						else if (attrib.ToLower().IndexOf("pref") != -1)
						{	//it's a preference, so create a three-tuple of info and stuff it
							//in the preferencesDefaults with real Hashtable semantics.
							string attribName = attrib.Replace("Pref","").Trim();
							
							//the ArrayList consists of a set of Object tuples (extremely simple Pair Tuples)
							//containing the probabilities of certain preferences as the first, and the PLF
							//as the second
							ArrayList rtnVal = new ArrayList(5);
							// The <p> holds one function element. Its children are either <piece>
							// elements, each with a prob and its own function, or v1/v2 points
							// directly.
							XmlNodeList xnl3 = xn2.FirstChild.ChildNodes;
							
							if (xnl3[0].Name.ToLower() == "piece")
							{
								//we're looking at a piecewise function
								foreach(XmlNode xnPieceWise in xnl3)
								{
									double prob = Double.Parse(xnPieceWise.Attributes["prob"].Value);

									XmlNodeList pointsOnTheLine = xnPieceWise.FirstChild.ChildNodes;
									PLFunction pref = new PLFunction();
									// -1 marks a coordinate as not yet read, and a point is added
									// once both are set. A coordinate whose value is exactly -1
									// therefore never forms a point.
									double x=-1,y=-1;
									foreach (XmlNode point in pointsOnTheLine)
									{
										if (point.Name == "v1")
										{
											x = getAverageFromPUD(point.InnerText,point.InnerXml);
										}
										if (point.Name == "v2")
										{	
											y = getAverageFromPUD(point.InnerText,point.InnerXml);
										}
										if (x != -1 && y != -1)
										{
											pref.addPoint(x,y);
											x=-1;
											y=-1;
										}
									}				
									ObjectTuple newOTset = new ObjectTuple(prob,pref);
									rtnVal.Add(newOTset);
								}
							}
							else
							{
								//a regular function...
								PLFunction pref = new PLFunction();
								double x=-1,y=-1;
								foreach (XmlNode xnPoints in xnl3)
								{
									if(xnPoints.Name == "v1")
									{
										x = getAverageFromPUD(xnPoints.InnerText, xnPoints.InnerXml);
									}
									if (xnPoints.Name == "v2")
									{
										y = getAverageFromPUD(xnPoints.InnerText, xnPoints.InnerXml);
									}
									if (x != -1 && y != -1)
									{
										pref.addPoint(x,y);
										x = -1;
										y = -1;
									}
								}
								// A single function is stored as certain, with probability 1.
								ObjectTuple newOTset = new ObjectTuple((double)1,pref);
								rtnVal.Add(newOTset);
							}

							if (preferencesDefaults.ContainsKey(attribName))
								preferencesDefaults.Remove(attribName);
							preferencesDefaults.Add(attribName,rtnVal);
							
						}
					}
				}
			}			
			requestTypeDefaults.Add(type, new ObjectTuple(weightDefaults,preferencesDefaults));
		}

		//fills the basic request definition
		private void fillBasicRequest(XmlNode xn)
		{
			// Same parsing as fillRequestDefiniton, but with no parent. Here a repeated weight or
			// preference name makes Add throw, and requestWeight is kept as InnerXml.
			XmlNodeList xnl = xn.ChildNodes;

			Hashtable weightDefaults = new Hashtable();
			Hashtable preferencesDefaults = new Hashtable();

			foreach (XmlNode xn2 in xnl)
			{
				if (xn2.Name == "p" && xn2.Attributes["type"].Value == "requestWeight")
				{
					this.typeWeights.Add("request",xn2.InnerXml);
					break;
				}
			}

			foreach (XmlNode xn2 in xnl)
			{
				if (xn2.Name == "p")
				{
					string attrib = xn2.Attributes["type"].Value;
					if (attrib != "requestWeight")
					{	
						if (attrib.ToLower().IndexOf("weight") != -1)
						{	//we've got a new weight here
							string attribName = attrib.Replace("Weight","").Trim();
							string weight = xn2.InnerText;
							weightDefaults.Add(attribName,weight);
						}
						else if (attrib.ToLower().IndexOf("pref") != -1)
						{	//it's a preference, so create a three-tuple of info and stuff it
							//in the preferencesDefaults with real Hashtable semantics.
							string attribName = attrib.Replace("Pref","").Trim();
							
							//the ArrayList consists of a set of Object tuples (extremely simple Pair Tuples)
							//containing the probabilities of certain preferences as the first, and the PLF
							//as the second
							ArrayList rtnVal = new ArrayList(5);
							XmlNodeList xnl3 = xn2.FirstChild.ChildNodes;
							
							if (xnl3[0].Name.ToLower() == "piece")
							{
								//we're looking at a piecewise function.
								foreach(XmlNode xnPieceWise in xnl3)
								{
									double prob = Double.Parse(xnPieceWise.Attributes["prob"].Value);

									XmlNodeList pointsOnTheLine = xnPieceWise.FirstChild.ChildNodes;
									PLFunction pref = new PLFunction();
									double x=-1,y=-1;
									foreach (XmlNode point in pointsOnTheLine)
									{
										if (point.Name == "v1")
										{
											x = getAverageFromPUD(point.InnerText,point.InnerXml);
										}
										if (point.Name == "v2")
										{	
											y = getAverageFromPUD(point.InnerText,point.InnerXml);
										}
										if (x != -1 && y != -1)
										{
											pref.addPoint(x,y);
											x=-1;
											y=-1;
										}
									}				

									ObjectTuple newOTset = new ObjectTuple(prob, pref);
									rtnVal.Add(newOTset);
								}
							}
							else
							{ //a regular function.
								PLFunction pref = new PLFunction();
								double x=-1,y=-1;
								foreach (XmlNode xnInner in xnl3)
								{
									if(xnInner.Name == "v1")
									{
										x = getAverageFromPUD(xnInner.InnerText, xnInner.InnerXml);
									}
									else if (xnInner.Name == "v2")
									{
										y = getAverageFromPUD(xnInner.InnerText, xnInner.InnerXml);
									}
									if (x != -1 && y != -1)
									{
										pref.addPoint(x,y);
										x=-1;
										y=-1;
									}
								}
								ObjectTuple newOTset = new ObjectTuple((double)1,pref);
								rtnVal.Add(newOTset);
							}

							preferencesDefaults.Add(attribName,rtnVal);
							
						}
					}
				}
			}			
			basicRequest = new ObjectTuple(weightDefaults,preferencesDefaults);
		}

		//handles actual requests by finding where the elements with real attribute values(preferences not types) are,
		//combines them with the defaults of the same type and puts the resulting
		//questions into the query list
		private void handleRequest(XmlNode xn)
		{
			if (debugOn)
				writeToDebug("On request: " + xn.Attributes["id"].Value);

			XmlNodeList xnl = xn.ChildNodes;

			string requester = "";
			string type = "";
			string requestWeight = "-1";
			Hashtable weights = new Hashtable();
			Hashtable preferenceOverrides = new Hashtable();
			
			foreach (XmlNode xn2 in xnl)
			{
				// The text test picks edges serialized with "to" first. An isA or untyped edge
				// gives the request type, and a requestOf edge gives the requester.
				if (xn2.OuterXml.IndexOf("edge to=") != -1)	//do this so that it doesnt happen for xn's with pN's
				{
					if (xn2.OuterXml.IndexOf("type=\"isA\"") != -1 || xn2.OuterXml.IndexOf("type=") == -1)
					{
						type = xn2.Attributes["to"].Value;
					}
					else if (xn2.OuterXml.IndexOf("type=\"requestOf\"") != -1)
					{
						requester = xn2.Attributes["to"].Value;
					}
                }
				else if (xn2.Name == "p" && xn2.Attributes["type"].Value == "requestWeight")
				{
					requestWeight = xn2.InnerText;
					if (requestWeight == "")
						requestWeight = xn2.InnerXml;
				}
				else if (xn2.Name == "p" && xn2.Attributes["type"].Value.IndexOf("Weight") != -1)
				{
					string name = xn2.Attributes["type"].Value.Replace("Weight","");
					
					if (weights.ContainsKey(name))
						weights.Remove(name);
					if (xn2.InnerText != "")
						weights.Add(name, xn2.InnerText);
					else
						weights.Add(name, xn2.InnerXml);
				}
			}
			// Falls back to the type's weight, which is null when the type has none.
			if (requestWeight == "-1")
				requestWeight = (string)typeWeights[type];

			if (debugOn)
				writeToDebug("[" + xn.Attributes["id"].Value + "] is of type [" + type + "] from [" + requester + "]");

			//find the defaults for this type of request
			ObjectTuple defaults = new ObjectTuple();
			if (requestTypeDefaults.ContainsKey(type))
				defaults = (ObjectTuple)requestTypeDefaults[type];
			else
			{
				if (debugOn && type != "request")
					writeToDebug("I don't know about request type " + type);
				defaults = basicRequest;
			}

			string userWeight = (string)userWeights[requester];
			// Math.Round rounds halves to even, so a mean of 2.6 gives 3 but 2.5 gives 2.
			int userWeightValue = (int)Math.Round(getAverageFromPUD(userWeight, ""));

			Hashtable preferences = new Hashtable((Hashtable)defaults.second);
			Hashtable defaultWeights = new Hashtable((Hashtable)defaults.first);

			//collect the preferences this request states itself
			foreach (XmlNode xn2 in xnl)
			{
				if (xn2.Name == "p")
				{
					string attrib = xn2.Attributes["type"].Value;
					if (attrib != "requestWeight" && attrib.ToLower().IndexOf("pref") != -1)
					{
						string attribName = attrib.Replace("Pref","").Trim();

						ArrayList rtnVal = new ArrayList(5);
						XmlNodeList xnl3 = xn2.ChildNodes;

						// Here the <p>'s children are the function elements, one level above where
						// fillRequestDefiniton looks.
						if (xnl3[0].FirstChild.Name.ToLower() == "piece")
						{
							//we're looking at a piecewise function
							foreach (XmlNode xnPieceWise in xnl3[0].ChildNodes)
							{
								double prob = Double.Parse(xnPieceWise.Attributes["prob"].Value);

								XmlNodeList pointsOnTheLine = xnPieceWise.FirstChild.ChildNodes;
								PLFunction pref = new PLFunction();
								double x=-1,y=-1;
								foreach (XmlNode point in pointsOnTheLine)
								{
									if (point.Name == "v1")
									{
										x = getAverageFromPUD(point.InnerText,point.InnerXml);
									}
									if (point.Name == "v2")
									{
										y = getAverageFromPUD(point.InnerText,point.InnerXml);
									}
									if (x != -1 && y != -1)
									{
										pref.addPoint(x,y);
										x=-1;
										y=-1;
									}
								}
								ObjectTuple newOTset = new ObjectTuple(prob,pref);
								rtnVal.Add(newOTset);
							}
						}
						else
						{
							//a regular function...
							PLFunction pref = new PLFunction();
							double x=-1,y=-1;
							foreach (XmlNode xnPoints in xnl3[0].ChildNodes)
							{
								if (xnPoints.Name == "v1")
								{
									x = getAverageFromPUD(xnPoints.InnerText, xnPoints.InnerXml);
								}
								if (xnPoints.Name == "v2")
								{
									y = getAverageFromPUD(xnPoints.InnerText, xnPoints.InnerXml);
								}
								if (x != -1 && y != -1)
								{
									pref.addPoint(x,y);
									x = -1;
									y = -1;
								}
							}
							ObjectTuple newOTset = new ObjectTuple((double)1,pref);
							rtnVal.Add(newOTset);
						}

						if (preferenceOverrides.ContainsKey(attribName))
							preferenceOverrides.Remove(attribName);
						preferenceOverrides.Add(attribName,rtnVal);
					}
				}
			}

			// Unassigned requests stop below after their preferences were parsed, and ask nothing.
			string id = xn.Attributes["id"].Value;

			//only requests that got a room are asked about
			if (assignmentList[id] == null)
				return;

			string room = (string)assignmentList[id];
			ArrayList prefNames = new ArrayList(preferences.Keys);
			// The assigned room must have been seen by processSpace, or this copy throws.
			Hashtable roomProperties = new Hashtable((Hashtable)spaceInfo[room]);

			// Distance questions are added before the per-preference ones.
			foreach (XmlNode xn2 in xnl)
			{
				if (xn2.OuterXml.IndexOf("edge to=") != -1)
				{
					if (xn2.OuterXml.IndexOf("type=\"dist\"") != -1 || xn2.OuterXml.IndexOf("type=\"distance\"") != -1)
						calculateEdgeValuesAndInsert(xn2, room, requester, userWeightValue, requestWeight, id);
				}
			}

			double requestWeightDeviation = getSimpleStandardDiv(requestWeight);
			double userWeightDeviation = getSimpleStandardDiv(userWeight);

			// Only preference names in the type's defaults are visited. A preference the request
			// states itself only counts as an override for one of them.
			for (int i = 0; i < prefNames.Count; i++)
			{
				string prefName = (string)prefNames[i];

				//the weight of the preference, the request's own one wins over the default
				double weightDeviation = 0;
				// weightDeviation stays 0, and no weight question is asked, unless the weight
				// string holds a PUD. The request's own weight then replaces the default.
				string prefWeight = (string)defaultWeights[prefName];
				int prefWeightValue = 1;
				if (prefWeight != null)
				{
					weightDeviation = getSimpleStandardDiv(prefWeight);
					prefWeightValue = (int)Math.Round(getAverageFromPUD(prefWeight, ""));
				}
				if (weights.ContainsKey(prefName))
				{
					prefWeight = (string)weights[prefName];
					prefWeightValue = (int)Math.Round(getAverageFromPUD(prefWeight, ""));
					weightDeviation = getSimpleStandardDiv(prefWeight);
				}

				ArrayList prefFunctions;
				if (preferenceOverrides.ContainsKey(prefName))
					prefFunctions = (ArrayList)preferenceOverrides[prefName];
				else
					prefFunctions = (ArrayList)preferences[prefName];

				// A PUD room value leads to property and preference questions. A numeric one with
				// a nonzero preference weight leads to a preference question only, and any other
				// value asks nothing here.
				string roomValue = (string)roomProperties[prefName];
				double roomNumber;
				if (roomValue != null && roomValue.IndexOf("pud") != -1)
				{
					//the room property is uncertain, so ask the administrator about it
					XmlDocument pudDoc = new XmlDocument();
					pudDoc.XmlResolver = null;
					pudDoc.LoadXml(roomValue);
					XmlNodeList pudList = pudDoc.FirstChild.ChildNodes;

					double result = 0.0;
					double meanOfMeans = -12345; //should never be this value.
					foreach (XmlNode xmln in pudList)
					{
						double probability = Double.Parse(xmln.Attributes["prob"].Value);
						double lowBound = Double.Parse(xmln.Attributes["low"].Value);
						double highBound = Double.Parse(xmln.Attributes["high"].Value);

						// The mean of means is the same for every interval, so it is computed
						// once. It is unweighted: intervals [0,10] and [20,40] give (5+30)/2 =
						// 17.5.
						if (meanOfMeans == -12345)
							meanOfMeans = getMeanOfMeans(pudList);

						PLFunction prefVal;
						// One candidate function is used as is; several are combined by
						// buildAverageFunction.
						if (prefFunctions.Count == 1)
							prefVal = (PLFunction)((ObjectTuple)prefFunctions[0]).second;
						else
							prefVal = new PLFunction().buildAverageFunction(prefFunctions);

						int reqWeight = (int)Math.Round(getAverageFromPUD(requestWeight,""));
						// The first point interval (low equal to high) replaces whatever was
						// summed so far with the discrete spread over the whole list, and ends the
						// loop.
						if (lowBound == highBound)
						{ //just a constant
							result = reqWeight * getSimpleStandardDiv(pudList,prefVal);
							break;
						}
						result += reqWeight * probability * prefVal.getStandardDeviation(lowBound, highBound, meanOfMeans);
					}

					StringGroup sg = new StringGroup();
					sg.personToContact = "Administrator";
					sg.preference = prefName;
					sg.attrib = id;
					sg.roomID = room;
					sg.requestWeight = requestWeight;
					sg.userWeight = userWeightValue.ToString();
					sg.preferenceWeight = prefWeightValue.ToString();
					sg.assignmentID = id;
					sg.questionType = "property";

					// Score = spread × preference weight × user weight.
					ObjectTuple ot = new ObjectTuple(sg, result * prefWeightValue * userWeightValue);
					if (this.askRoomProperties)
						insertToQueryList(ot);

					//then ask the requester about the preference at the expected value
					double expected = 0;
					foreach (XmlNode xmln in pudList)
					{
						double probability = Double.Parse(xmln.Attributes["prob"].Value);
						double lowBound = Double.Parse(xmln.Attributes["low"].Value);
						double highBound = Double.Parse(xmln.Attributes["high"].Value);
						// Probability-weighted midpoint: 0.5 on [0,10] and 0.5 on [20,40] give 2.5
						// + 15 = 17.5.
						expected += probability * (lowBound + highBound) / 2;
					}

					// With a single preference function there is nothing to ask the requester.
					if (prefFunctions.Count != 1)
					{
						ArrayList clone = new ArrayList();
						foreach (ObjectTuple otPrefs in prefFunctions)
						{
							PLFunction pretlf = (PLFunction)otPrefs.second;
							double preferenceOfUsingRoom = (double)otPrefs.first;
							// Each candidate function is evaluated at the expected room value. The
							// probability-weighted spread of those values scores the question.
							clone.Add(new ObjectTuple(preferenceOfUsingRoom,pretlf.getVal(expected)));
						}

						int reqWeight2 = (int)Math.Round(getAverageFromPUD(requestWeight,""));
						result = reqWeight2 * getSimpleStandardDiv(clone);

						sg = new StringGroup();
						sg.personToContact = requester;
						sg.preference = prefName;
						sg.attrib = id;
						sg.roomID = room;
						sg.requestWeight = requestWeight;
						sg.userWeight = userWeightValue.ToString();
						sg.preferenceWeight = prefWeightValue.ToString();
						sg.assignmentID = id;
						sg.questionType = "preference";

						ot = new ObjectTuple(sg, result * prefWeightValue * userWeightValue);
						if (this.askPreferencePLFs)
							insertToQueryList(ot);
					}
				}
				else if (Double.TryParse(roomValue, System.Globalization.NumberStyles.Any, null, out roomNumber) && prefWeightValue != 0)
				{
					//the room property is known, so only the preference can be uncertain
					if (prefFunctions.Count != 1)
					{
						ArrayList clone = new ArrayList();
						foreach (ObjectTuple otPrefs in prefFunctions)
						{
							PLFunction pretlf = (PLFunction)otPrefs.second;
							double preferenceOfUsingRoom = (double)otPrefs.first;
							clone.Add(new ObjectTuple(preferenceOfUsingRoom,pretlf.getVal(roomNumber)));
						}

						int reqWeight = (int)Math.Round(getAverageFromPUD(requestWeight,""));
						double result = reqWeight * getSimpleStandardDiv(clone);

						StringGroup sg = new StringGroup();
						sg.personToContact = requester;
						sg.preference = prefName;
						sg.attrib = id;
						sg.roomID = room;
						sg.requestWeight = requestWeight;
						sg.userWeight = userWeightValue.ToString();
						sg.preferenceWeight = prefWeightValue.ToString();
						sg.assignmentID = id;
						sg.questionType = "preference";

						ObjectTuple ot = new ObjectTuple(sg, result * prefWeightValue * userWeightValue);
						if (this.askPreferencePLFs)
							insertToQueryList(ot);
					}
				}

				//an uncertain weight on the preference
				if (weightDeviation != 0)
				{
					StringGroup sg = new StringGroup();
					sg.personToContact = requester;
					sg.preference = prefName;
					sg.attrib = id;
					sg.roomID = room;
					sg.requestWeight = requestWeight;
					sg.userWeight = userWeightValue.ToString();
					sg.preferenceWeight = prefWeightValue.ToString();
					sg.assignmentID = id;
					sg.questionType = "weight";

					int reqWeight = (int)Math.Round(getAverageFromPUD(requestWeight,""));
					ObjectTuple ot = new ObjectTuple(sg, reqWeight * userWeightValue * weightDeviation);
					if (this.askPrefWeights)
						insertToQueryList(ot);
				}
			}

			//an uncertain weight on the request
			if (requestWeightDeviation != 0)
			{
				// insertToQueryList merges request-weight questions from the same requester and
				// assignment.
				StringGroup sg = new StringGroup();
				sg.personToContact = requester;
				sg.preference = "request";
				sg.attrib = id;
				sg.roomID = room;
				sg.requestWeight = requestWeight;
				sg.userWeight = userWeightValue.ToString();
				sg.preferenceWeight = "1";
				sg.assignmentID = id;
				sg.questionType = "weight";

				ObjectTuple ot = new ObjectTuple(sg, requestWeightDeviation * userWeightValue);
				if (this.askRequestWeights)
					insertToQueryList(ot);
			}

			//an uncertain importance of the user
			if (userWeightDeviation != 0)
			{
				StringGroup sg = new StringGroup();
				sg.personToContact = requester;
				sg.preference = "userimportance";
				sg.attrib = id;
				sg.roomID = room;
				sg.requestWeight = requestWeight;
				sg.userWeight = userWeightValue.ToString();
				sg.preferenceWeight = "1";
				sg.assignmentID = id;
				sg.questionType = "weight";

				int reqWeight = (int)Math.Round(getAverageFromPUD(requestWeight,""));
				ObjectTuple ot = new ObjectTuple(sg, userWeightDeviation * reqWeight);
				if (this.askUserWeights)
					insertToQueryList(ot);
			}
		}

		//gets the expected value of a plain number or of a PUD
		private double getAverageFromPUD(string XmlDocString, string XmlDocString2)
		{
			// The second string is used only when the first is empty. A plain number is returned
			// as is; otherwise the PUD's expected value is Σ prob × (low+high)/2. On any failure,
			// including null input, both strings go to error.txt in the working directory and 0 is
			// returned.
			string xxn;
			if (XmlDocString == "")
				xxn = XmlDocString2;
			else
				xxn = XmlDocString;

			double result2;
			if (Double.TryParse(xxn, System.Globalization.NumberStyles.Any, null, out result2))
				return result2;

			try 
			{
				XmlDocument myDoc = new XmlDocument();
				myDoc.XmlResolver = null;
				myDoc.LoadXml(xxn);
				XmlNodeList newxxn  =  myDoc.FirstChild.ChildNodes;

				double result = 0.0;

				// With no child nodes, such as when the first node is an XML declaration, the
				// values are cut out of the raw text.
				if (newxxn.Count == 0) 
				{
					int index = xxn.IndexOf("prob");

					while (index != -1) 
					{
						//get the prob
						int indexNext = index+7;
						int indexCloseQuote = xxn.IndexOf("\"",indexNext);
						// The offsets expect prob="…", low="…" and high="…" with double quotes and
						// no spaces. For prob="0.25" at index i, the value starts at i+6 and runs
						// to the next quote.
						string prob = xxn.Substring(indexNext-1, (indexCloseQuote - indexNext)+1);
						double probability =  Double.Parse(prob);

						//get the low bound
						int indexLow = xxn.IndexOf("low", indexNext) + 6;
						int indexLowQuote = xxn.IndexOf("\"", indexLow);
						string low = xxn.Substring(indexLow-1, (indexLowQuote - indexLow) +1);
						double lowBound = Double.Parse(low);

						//get the high bound
						int indexHigh = xxn.IndexOf("high", indexNext) + 7;
						int indexHighQuote = xxn.IndexOf("\"", indexHigh);
						string high = xxn.Substring(indexHigh-1, (indexHighQuote - indexHigh) +1);
						double highBound = Double.Parse(high);

						result += (lowBound + highBound) * probability / 2;

						index = xxn.IndexOf("prob", indexCloseQuote);
					}
					return result;
				}

				foreach (XmlNode xmln in newxxn) 
				{
					double probability =  Double.Parse(xmln.Attributes["prob"].Value);
					double lowBound = Double.Parse(xmln.Attributes["low"].Value);
					double highBound = Double.Parse(xmln.Attributes["high"].Value);
					result += probability * (highBound + lowBound) / 2;
				}
				return result;
			} 
			catch (Exception e) 
			{
				StreamWriter sw = new StreamWriter("error.txt", true);
				sw.WriteLine("***********");
				sw.WriteLine (XmlDocString + " : " + XmlDocString2);
				sw.WriteLine (e.InnerException);
				sw.WriteLine ("***********");
				sw.Flush();
				sw.Close();
				return 0.0;
			}
		}

		//gets the average mean values when they are uncertain
		private double getMeanOfMeans(XmlNodeList xxn)
		{
			// Unweighted mean of the interval midpoints; an empty list gives NaN from 0/0.
			double result = 0;
			double count = 0;
			foreach (XmlNode xmln in xxn)
			{
				double xmlnodeLow = Double.Parse(xmln.Attributes["low"].Value);
				double xmlnodeHigh = Double.Parse(xmln.Attributes["high"].Value);

				count++;
				result += (xmlnodeHigh + xmlnodeLow)/2;
			}
			return result / count;
		}

		//get the standard deviation of the simple constant part of a value
		private double getSimpleStandardDiv(XmlNodeList xxn, PLFunction prefVal)
		{
			// Discrete spread of the preference over point intervals: mean = Σ p·f(low), result =
			// sqrt(Σ p·(f(low) − mean)²). Values 2 and 4 at 0.5 each give mean 3 and spread 1.
			// Probabilities are not normalised, and any interval with low ≠ high gives 0.
			double mean = 0;
			int counter = 0;

			foreach (XmlNode xmln in xxn)
			{
				double probability =  Double.Parse(xmln.Attributes["prob"].Value);
				double lowBound = Double.Parse(xmln.Attributes["low"].Value);

				double prefofPoint = prefVal.getVal(lowBound); //should never be any uncertainty!
				counter++;
				mean += prefofPoint * probability;
			}

			double result = 0;
			double temp = 0;

			foreach (XmlNode xmln in xxn)
			{
				double probability =  Double.Parse(xmln.Attributes["prob"].Value);
				double lowBound = Double.Parse(xmln.Attributes["low"].Value);
				double highBound = Double.Parse(xmln.Attributes["high"].Value);
				if (lowBound != highBound)
				{
					//actually, we can take the highbound as the low bound. 
					//don't know why having
					//different high/low bounds matter in this respect.
					Console.WriteLine("Lower and upper bounds must be the same for uncertainty.");
					return 0;
				}
				temp = prefVal.getVal(lowBound);
				result = result + (probability * (temp-mean)*(temp-mean));
			}

			return (Math.Sqrt(result));
		}

		/// <summary>
		/// A string without "pud" counts as certain. Each interval is reduced to its midpoint, so
		/// [0,2] and [2,4] at 0.5 each give spread 1, the same as points 1 and 3.
		/// </summary>
		private double getSimpleStandardDiv(string pudString)
		{
			//if this has just a number then return
			//otherwise build up an array.
			if (pudString.IndexOf("pud") == -1)
				return 0.0;
			//find instances of prob="" and prob=\'\' and get out the values
			//then find instances of low="" and low=\'\' and get out
			ArrayList valPrefPairs = new ArrayList();
			int index = pudString.IndexOf("prob");

			while (index != -1) 
			{
				//get the prob
				int indexNext = index+7;
				int indexCloseQuote = pudString.IndexOf("\"",indexNext);
				string prob = pudString.Substring(indexNext-1, (indexCloseQuote - indexNext)+1);
				double probability =  Double.Parse(prob);

				//get the low bound
				int indexLow = pudString.IndexOf("low", indexNext) + 6;
				int indexLowQuote = pudString.IndexOf("\"", indexLow);
				string low = pudString.Substring(indexLow-1, (indexLowQuote - indexLow) +1);
				double lowBound = Double.Parse(low);

				//get the high bound
				int indexHigh = pudString.IndexOf("high", indexNext) + 7;
				int indexHighQuote = pudString.IndexOf("\"", indexHigh);
				string high = pudString.Substring(indexHigh-1, (indexHighQuote - indexHigh) +1);
				double highBound = Double.Parse(high);

				double result = (lowBound + highBound)/2;

				ObjectTuple ot = new ObjectTuple(probability,result);
				valPrefPairs.Add(ot);
				index = pudString.IndexOf("prob", indexCloseQuote);
			}

			return getSimpleStandardDiv(valPrefPairs);

		}

		//takes a list of two tuple things and gets the standard div of them
		private double getSimpleStandardDiv(ArrayList values)
		{
			// Each entry pairs a probability (first) with a value (second); the result is sqrt(Σ
			// p·(v − Σ p·v)²).
			double mean = 0;

			string typeOT;
			foreach (object obj in values)
			{
				typeOT = obj.GetType().ToString();
				if (typeOT == "ElicitationEngine.ObjectTuple")
				{
					ObjectTuple ot = (ObjectTuple)obj;
					double value = (double)ot.second;
					double prob = (double)ot.first;
					mean = mean + (value * prob);
				}
				else
				{
					Tuple ot = (Tuple)obj;
					double value = (double)ot.second;
					double prob = (double)ot.first;
					mean = mean + (value*prob);
				}
			}

			double result = 0;
			double temp = 0;

			foreach (object obj in values)
			{
				typeOT = obj.GetType().ToString();
				if (typeOT == "ElicitationEngine.ObjectTuple")
				{
					ObjectTuple ot = (ObjectTuple)obj;
					double prob = (double)ot.first;
					double temp2 = (double)ot.second;
					temp = temp2;
					result = result + (prob * (temp-mean)*(temp-mean));
				}
				else
				{
					Tuple ot = (Tuple)obj;
					double prob = ot.first;
					double temp2 = ot.second;
					temp = temp2;
					result = result + (prob * (temp-mean)*(temp-mean));
				}

			}

			return (Math.Sqrt(result));
		} 

		//inserts OT into the queryList and does combinations if needed.
		private void insertToQueryList(ObjectTuple ot)
		{
			// Questions scoring below weightCutoff or NaN are dropped; NaN needs its own check
			// since NaN < weightCutoff is false. Administrator questions with the same room and
			// preference merge into one entry with summed scores and assignment "multi". For
			// everyone else, only request-weight questions with the same person and assignment
			// merge, with room "multi".
			StringGroup q = (StringGroup)ot.first;
			double weight = (double)ot.second;

			//ignore "very small" weights
			if (weight < weightCutoff || Double.IsNaN(weight))
				return;

			ArrayList clone = new ArrayList(queryList.Count);

			//if the person is the administrator, just ignore the preferences and roll them together,
			//but ONLY if there are the same room/pref combos
			if (q.personToContact == "Administrator")
			{
				bool beenAdded = false;

				for (int i=0;i<queryList.Count;i++)
				{
					ObjectTuple curr = (ObjectTuple)queryList[i];
					StringGroup weirdShit = (StringGroup)curr.first;
					double weight2 = (double)curr.second;
					//add on to existing weight
					if (weirdShit.personToContact == "Administrator" && weirdShit.roomID == q.roomID && weirdShit.preference == q.preference)
					{
						weight2 = weight2  + weight;
						curr.second = weight2;
						weirdShit.assignmentID = "multi";
						curr.first = weirdShit;
						clone.Add(curr);
						beenAdded = true;
					}
					else
					{
						clone.Add(curr);
					}
				}
				if (!beenAdded)
					clone.Add(ot);

				// The list is rebuilt, but merged entries are the same objects, changed in place.
				queryList = new ArrayList(clone);

				return;
			}

			bool beenAdded2 = false;
			for (int i=0;i<queryList.Count;i++)
			{
				ObjectTuple curr = (ObjectTuple)queryList[i];
				StringGroup weirdShit = (StringGroup)curr.first;
				double weight2 = (double)curr.second;
				//add on to existing weight
				if (weirdShit.personToContact == q.personToContact && weirdShit.assignmentID == q.assignmentID
					&& weirdShit.preference == q.preference && weirdShit.preference == "request" && weirdShit.questionType == q.questionType
					&& weirdShit.questionType == "weight")
				{
					weight2 = weight2  + weight;
					curr.second = weight2;
					weirdShit.roomID = "multi";
					curr.first = weirdShit;
					clone.Add(curr);
					beenAdded2 = true;
				}
				else
				{
					clone.Add(curr);
				}
			}
			if (!beenAdded2)
				clone.Add(ot);
			queryList = new ArrayList(clone);
		}

		//calcuates edge values for requests, etc. and inserts them into the query List
		private void calculateEdgeValuesAndInsert(XmlNode functionEdge, string distFrom, string requester, int requesterWeight, string requestWeight, string assignmentID)
		{
			//find assigned room
			string toRoomType = functionEdge.Attributes["to"].Value;
			// Only edges typed exactly "dist" go on; "distance" edges passed in by handleRequest
			// return below. Without an edgePref nothing is asked, and a missing edgeWeight counts
			// as 1.
			XmlNode tempNode;

			string distTo = "";
			double edgeWeight = 1; //default is 1 for edge weight if not specified
			XmlNode edgePref = null;
			XmlNodeList xnl = functionEdge.ChildNodes;

			if (functionEdge.Attributes["type"].Value != "dist")
			{				
				return;	
			}

			foreach (XmlNode typeofEdge in xnl)
			{
				if (typeofEdge.Name == "ep" && typeofEdge.Attributes["type"].Value == "edgeWeight")
				{
					edgeWeight = getAverageFromPUD(typeofEdge.InnerText, typeofEdge.InnerXml);
				}
				else if (typeofEdge.Name == "ep" && typeofEdge.Attributes["type"].Value == "edgePref")
				{
					edgePref = typeofEdge;
				}
			}
			
			if (edgePref == null)
				return;

			Hashtable dists = this.distances;

			// The edge's target is tried first as a room. Otherwise it is taken as a request id,
			// and that request's assigned room is used.
			if ((tempNode = (XmlNode)dists["[" + distFrom + " " + toRoomType + "]"]) != null)
			{
				distTo = toRoomType;
			}
			else if ((distTo = (string)this.assignmentList[toRoomType]) != null) 
			{
				tempNode = (XmlNode)dists["[" + distFrom + " " + distTo + "]"];
			}

			if (tempNode == null)
				return;

			double distanceValue;

			ArrayList rtnVal = new ArrayList(5);
			XmlNodeList xnl3 = edgePref.FirstChild.ChildNodes;

			if (xnl3[0].Name.ToLower() == "piece")
			{
				//we are dealing with a piecewise function here
				foreach(XmlNode xnPieceWise in xnl3)
				{
					double prob = Double.Parse(xnPieceWise.Attributes["prob"].Value);

					XmlNodeList pointsOnTheLine = xnPieceWise.FirstChild.ChildNodes;
					PLFunction pref = new PLFunction();
					// -123 marks an unread coordinate here, while the plain branch below uses -1.
					double x=-123,y=-123;
					foreach (XmlNode point in pointsOnTheLine)
					{
						if (point.Name == "v1")
						{
							x = getAverageFromPUD(point.InnerText,point.InnerXml);
						}
						if (point.Name == "v2")
						{	
							y = getAverageFromPUD(point.InnerText,point.InnerXml);
						}
						if (x != -123 && y != -123)
						{
							pref.addPoint(x,y);
							x=-123;
							y=-123;
						}
					}				

					ObjectTuple newOTset = new ObjectTuple(prob, pref);
					rtnVal.Add(newOTset);
				}
			}
			else
			{
				//we are dealing with a normal function here
				PLFunction pref = new PLFunction();
				double x = -1,y=-1;
				foreach (XmlNode xnInner in xnl3)
				{
					if(xnInner.Name == "v1")
					{
						x = getAverageFromPUD(xnInner.InnerText, xnInner.InnerXml);
					}
					else if (xnInner.Name == "v2")
					{
						y = getAverageFromPUD(xnInner.InnerText, xnInner.InnerXml);
					}
					if (x != -1 && y != -1)
					{
						pref.addPoint(x,y);
						x = -1;
						y = -1;
					}
				}
				ObjectTuple newOTset = new ObjectTuple((double)1,pref);
				rtnVal.Add(newOTset);
			}

			if (tempNode.InnerXml != null && tempNode.InnerXml.IndexOf("pud") != -1)
			{
				//we've got a PUD here!
				//this is for doing a ask for weights of prefs...
				//only gives ask for weights for IMPORTANCE!!!!

				XmlNodeList newxxn  =  tempNode.FirstChild.ChildNodes;

				double result = 0.0;
				double meanOfMeans = -12345; //should never be this value.
				foreach (XmlNode xmln in newxxn) 
				{
					double probability =  Double.Parse(xmln.Attributes["prob"].Value);
					double lowBound = Double.Parse(xmln.Attributes["low"].Value);
					double highBound = Double.Parse(xmln.Attributes["high"].Value);
					
					if (meanOfMeans == -12345)
						meanOfMeans = getMeanOfMeans(newxxn);

					PLFunction prefVal;

					if (rtnVal.Count == 1)
					{
						ObjectTuple otPref = (ObjectTuple)rtnVal[0];
						prefVal = (PLFunction)otPref.second;
					}
					else
					{
						prefVal = new PLFunction().buildAverageFunction(rtnVal);
					}

					// The cast truncates: a request weight of 2.7 gives 2 here, where Math.Round
					// elsewhere gives 3.
					int reqWeight = (int)getAverageFromPUD(requestWeight,"");
					if (lowBound == highBound) 
					{ //just a constant
						result = reqWeight * getSimpleStandardDiv(newxxn,prefVal);
						break;
					}
					else 
					{
						result += reqWeight * probability * prefVal.getStandardDeviation(lowBound, highBound, meanOfMeans); 
					}
				}
				
				StringGroup sg = new StringGroup();
				sg.personToContact = "Administrator";
				sg.preference = "distance between " + distFrom + " and " + toRoomType;
				sg.attrib = "distanceAttrib";
				sg.roomID = distFrom;
				sg.requestWeight = requestWeight;
				sg.userWeight = requesterWeight.ToString();
				sg.preferenceWeight = edgeWeight.ToString();
				sg.assignmentID = assignmentID;
				sg.questionType = "distance";

				ObjectTuple ot = new ObjectTuple(sg, result * edgeWeight * requesterWeight);
				if (this.askRoomProperties)
					insertToQueryList(ot);
					

				result = 0;
				double meanOfMeans2 = 0;
				ArrayList clone = new ArrayList();

				foreach (XmlNode xmln in newxxn) 
				{
					double probability =  Double.Parse(xmln.Attributes["prob"].Value);
					double lowBound = Double.Parse(xmln.Attributes["low"].Value);
					double highBound = Double.Parse(xmln.Attributes["high"].Value);
					// Despite its name, this is the probability-weighted expected distance, used
					// to evaluate each candidate function.
					meanOfMeans2 += probability * (lowBound + highBound)/2;
				}

				// A single preference function leaves only the Administrator question.
				if (rtnVal.Count == 1)
					return;

				foreach(ObjectTuple otPrefs in rtnVal)
				{				
					PLFunction pretlf = (PLFunction)otPrefs.second;
					double preferenceOfUsingRoom = (double)otPrefs.first;
					clone.Add(new ObjectTuple(preferenceOfUsingRoom,pretlf.getVal(meanOfMeans2)));
				}

				int reqWeight2 = (int)getAverageFromPUD(requestWeight,"");
				result = reqWeight2 * getSimpleStandardDiv(clone);
				sg = new StringGroup();
				sg.personToContact = requester;
				sg.preference = "distance between " + distFrom + " and " + toRoomType;
				sg.attrib = "distance";
				sg.roomID = distFrom;
				sg.requestWeight = requestWeight;
				sg.userWeight = requesterWeight.ToString();
				sg.preferenceWeight = edgeWeight.ToString();
				sg.assignmentID = assignmentID;
				sg.questionType = "distance";

				ot = new ObjectTuple(sg, result * edgeWeight * requesterWeight);
				if (this.askPreferencePLFs)
					insertToQueryList(ot);
			}
			else if (Double.TryParse(tempNode.InnerXml, System.Globalization.NumberStyles.Any, null, out distanceValue))
			{
				// A zero edge weight would score 0, so nothing is asked.
				if (edgeWeight == 0)
					return;

				//if it is known, do the rest.... and calculate a weight 
				//for "asking for user preferences on the prefs"

				if (rtnVal.Count == 1)
					return;
				
				ArrayList clone = new ArrayList();
				foreach(ObjectTuple otPrefs in rtnVal)
				{
					PLFunction pretlf = (PLFunction)otPrefs.second;
					double preferenceOfUsingRoom = (double)otPrefs.first;
					clone.Add(new ObjectTuple(preferenceOfUsingRoom,pretlf.getVal(distanceValue)));
				}

				int reqWeight = (int)Math.Round(getAverageFromPUD(requestWeight,""));
				double result2 = reqWeight * getSimpleStandardDiv(clone);

				StringGroup sg = new StringGroup();
				sg.personToContact = requester;
				sg.preference = "distance between " + distFrom + " and " + toRoomType;
				sg.attrib = "distance";
				sg.roomID = distFrom;
				sg.requestWeight = requestWeight;
				sg.userWeight = requesterWeight.ToString();
				sg.preferenceWeight = edgeWeight.ToString();
				sg.assignmentID = assignmentID;
				sg.questionType = "distance";

				ObjectTuple ot = new ObjectTuple(sg, result2*edgeWeight*requesterWeight);
				if (this.askPreferencePLFs)
					insertToQueryList(ot);
			}
		}

		//fills three things: 
		//the personTypes, requestTypes, roomTypes

		//collects all the types at the *top level* (just below the
		//scenario element).
		public void initTypes(XmlNode xnIn)
		{
			// One pass in document order: a node becomes a type when an isa or untyped edge points
			// at a type already known, so a subtype must appear after its parent. The built-ins
			// are added on every call.
			personTypes.Add("person");
			requestTypes.Add("basicRequest");
			requestTypes.Add("request");
			roomTypes.Add("room");

			XmlNodeList xnl = xnIn.ChildNodes;
			foreach (XmlNode xn in xnl)
			{				
				if (xn.Name == "node")
				{
					string thisNode = xn.Attributes["id"].Value;

					XmlNodeList children = xn.ChildNodes;
					foreach (XmlNode child in children)
					{
						if (child.Name == "edge" && child.Attributes["to"] != null)
						{
							string to = child.Attributes["to"].Value;
							if (this.personTypes.Contains(to))
							{
								if (child.Attributes["type"]==null || child.Attributes["type"].Value.ToLower() == "isa")
								{
									this.personTypes.Add(thisNode);
									continue;
								}
							}
							if (this.roomTypes.Contains(to))
							{
								if (child.Attributes["type"]==null || child.Attributes["type"].Value.ToLower() == "isa")
								{
									this.roomTypes.Add(thisNode);
									continue;
								}
							}
							if (this.requestTypes.Contains(to))
							{
								if (child.Attributes["type"]==null || child.Attributes["type"].Value.ToLower() == "isa")
								{
									this.requestTypes.Add(thisNode);
								}
							}
						}
					}
				}
			}
		}	

		// appends a message to the debug file
		//
		public void writeToDebug(string msg)
		{
			// Opens and closes the file for each message, appending; ../debug must exist.
			StreamWriter sw = new StreamWriter("../debug/elicitor-debug.txt", true);
			sw.WriteLine(msg);
			sw.Close();
		}
		public void initDebug()
		{
			File.Delete("../debug/elicitor-debug.txt");
		}
		

	}
}
