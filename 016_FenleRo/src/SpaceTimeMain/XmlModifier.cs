using System;
using System.Collections;

using System.Xml;
using System.Collections.Generic;
using System.IO;
using SpaceTime.DataModel;

namespace SpaceTimeMain
{
	/// <summary>
	/// Summary description for XmlModifier.
	/// </summary>
	internal class XmlModifier
	{


		/// <summary>
		/// Only set by the Parameters constructor; -lockAboveScore reads accEventScore from it, so
		/// that flag needs an instance built that way.
		/// </summary>
		private SpaceTime.DataModel.Parameters param;
		
		public XmlModifier()
		{
			// Every instance built with this constructor adds one more handler to the current
			// AppDomain.
			System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

		}

		/// <summary>
		/// This constructor does not register the assembly resolver.
		/// </summary>
		public XmlModifier(Parameters p)
		{
			param = p;
		}
		
		

		/// <summary>
		///takes in the spacetime file for output and an array of flags that determine
		///what operations to perform on the table file
		///</summary>
		///<param name="fileContents">the contents of the spacetime file to process</param>
		///<param name="args">the flags that control what operations should be performed</param>
		///<param name="worldStateString">the world state definition as a string, used to find the earliest start time of the rooms</param>
		public string processFile(string fileContents, string[] args, string worldStateString)
		{

			
			//open up the output lecture and world state and create xml objects from them
			//---------------------

			XmlDocument optOutputDocument = new XmlDocument();
			// Malformed input makes LoadXml throw XmlException, which nothing in this method
			// catches.
			optOutputDocument.LoadXml(fileContents);
			
			XmlDocument worldStateDocument = new XmlDocument();
			worldStateDocument.LoadXml(worldStateString);
			
			//get the earlies start time of all the rooms
			int earliestStartTime = 0;
			const int DUR = 900;
			// The 0 and 900 fill the START_INC and DUR parameters, which getEarliestStartTime does
			// not read. Its bool result is ignored, so earliestStartTime stays 0 when no scenario
			// or room start is found.
			getEarliestStartTime(worldStateDocument, ref earliestStartTime, 0, 900);

			//**** Switch on argument type ****
			for(int argsInd = 0; argsInd<args.Length; argsInd++)
			{
				// Flags are applied in the order given, and each one works on the document the
				// previous flag left. Unknown flags are ignored. -nodeUpdate returns at once, so
				// any flags after it are not applied.
				switch (args[argsInd])
				{
					case "-lockAssigned":{
						//lock all the events that the optimizer has assigned
						//that means, move all events with type=assignTo to have be a requestOf type event
						//and remove the event node with to="grass"
						foreach(XmlNode curNode in optOutputDocument.DocumentElement)
						{
							     string startNodeString = curNode.InnerXml;
								// The checks are substring matches on the serialized children, so
								// the words count wherever they appear, including comments and
								// text values. A child is locked only if it mentions assignTo and
								// nowhere mentions grass.
								if (startNodeString.IndexOf("assignTo")!=-1 && startNodeString.IndexOf("grass")==-1)
								{
									foreach(XmlNode curInnerNode in curNode)
									{
										//they are individually labeled because not all of them have to have 
										//both end points.  there might by a sinlge endpoint on an edge i think
										if(curInnerNode.OuterXml.IndexOf("assignTo")!= -1 
											|| curInnerNode.OuterXml.IndexOf("assigned")!= -1)
										{
											
											// Comment nodes have no attribute collection, so
											// indexing Attributes on one would throw.
											if(! curInnerNode.NodeType.Equals(XmlNodeType.Comment)){
												if(curInnerNode.Attributes["type"] != null)
												{
													//it is a fixed assignement so change the type
													curInnerNode.Attributes["type"].Value = "fixTo";
													//now change all the children names starting with assigned to fixed
													//this changes both ep type=assignedStart, ep type assignedValue, and ep type = assignedDuration, if they exist
													curInnerNode.InnerXml = curInnerNode.InnerXml.Replace("assign","fix");
												}
											}
										}
									}
								}
						}
						break;}
					case "-removeUnusables":{
						Console.WriteLine("Removing all unusable rooms...");
						//-------------------
						string Availability_result = processAvailability(optOutputDocument.OuterXml);
						// processAvailability returns a string, so the document is reloaded here;
						// later flags then see the changed rooms.
						optOutputDocument.LoadXml(Availability_result);
						break;}
					case "-assignToGrass":{

						Console.WriteLine("Assigning all low-preference events to grass...");
						
						// Only the first root child that mentions assignTo is inspected; the other
						// children are left untouched.
						XmlNode rootChildNodeToInspect = null;
						foreach (XmlNode curNode in optOutputDocument.DocumentElement)
						{
							if (curNode.InnerXml.IndexOf("assignTo")!=-1)
							{
								rootChildNodeToInspect = curNode;
								break;
							}

						}
						//**** For each Root Element Child node
						if (rootChildNodeToInspect!=null)
						foreach (XmlNode curNode in rootChildNodeToInspect)
						{
							//if this node has edges to assignTo
							if (curNode.InnerXml.IndexOf("assignTo")!=-1)
							{
								//**** For each event node with edges to assignTo
								foreach (XmlNode curInnerNode in curNode)
								{
									//find a single edge that is less than -5.0 value
									if (curInnerNode.OuterXml.IndexOf("assignTo")!=-1)
									{
										XmlNode foundAssignedStartXmlNode = null;
										XmlNode foundAssignedDurationXmlNode = null;
										XmlNode foundAssignedValueXmlNode = null;

										foreach(XmlNode cur in curInnerNode)
										{
											if (cur.OuterXml.IndexOf("assignedStart")!=-1)
											{
												foundAssignedStartXmlNode = cur;
											}
											if (cur.OuterXml.IndexOf("assignedDuration")!=-1)
											{
												foundAssignedDurationXmlNode = cur;
											}
											if(cur.OuterXml.IndexOf("assignedValue")!=-1)
											{
												foundAssignedValueXmlNode = cur;
											}
										}
										// An assignedValue of -5.0 or lower counts as low
										// preference. double.Parse uses the current culture and
										// throws on bad text; nothing catches that, so the
										// exception leaves processFile.
										if(foundAssignedValueXmlNode != null && double.Parse(foundAssignedValueXmlNode.InnerText) <= -5.0)
										{
											
												// The value is pinned to -5, the duration to DUR and
												// the start to earliestStartTime. Missing duration
												// or start endpoints are appended.
												foundAssignedValueXmlNode.InnerText="-5";
												if(foundAssignedDurationXmlNode != null)
													foundAssignedDurationXmlNode.InnerText=DUR.ToString();
												else
												{
													XmlDocumentFragment durFrag = optOutputDocument.CreateDocumentFragment();
													durFrag.InnerXml = "<ep type=\"assignedDuration\">"+DUR.ToString()+"</ep>";
													curInnerNode.AppendChild(durFrag);
												}
												if(foundAssignedStartXmlNode != null)
													foundAssignedStartXmlNode.InnerText=earliestStartTime.ToString();
												else
													curInnerNode.InnerXml = curInnerNode.InnerXml +"<ep type=\"assignedStart\">"+earliestStartTime.ToString()+"</ep>";

												// START_INC is 0, so every event moved to grass here
												// shares the same start time.
												int START_INC=0;
											earliestStartTime += START_INC;
											//**** For each of the edge to to="grass"
											foreach (XmlNode cur in curInnerNode.Attributes)
											{
												// Matches attributes whose serialized form begins
												// with to=". Setting InnerXml on an attribute
												// replaces its value.
												if (cur.OuterXml.IndexOf("to=\"")==0)  cur.InnerXml="grass";
											}
										}
									}
								}
							}
						}
						break;} 
					// Within request nodes, edges that still say assignTo and point at grass are
					// made fixTo. SetNamedItem replaces an existing type attribute.
					case "-fixRejectedUnlocked":{
						Console.WriteLine("Fixing rejected items to grass...");
						//**** For each Root Element Child node
						foreach (XmlNode curNode in optOutputDocument.DocumentElement)
						{
							//if it containes requestOf
							if (curNode.InnerXml.IndexOf("requestOf")>-1)
							{
								//**** For each event node with requestOf
								foreach (XmlNode curInnerNode in curNode)
								{
									//****  string contain assignTo and to="grass"
									if (curInnerNode.OuterXml.IndexOf("assignTo")>-1 && curInnerNode.OuterXml.IndexOf("grass")>-1)
									{
										//**** For each of the edge to to="grass"
										XmlNode newChild = optOutputDocument.CreateNode("attribute", "type", "");
										newChild.Value = "fixTo";
										curInnerNode.Attributes.SetNamedItem(newChild);
										// Only "assigned" is rewritten here, so assignedStart
										// becomes fixedStart, and other text containing "assign"
										// is kept.
										curInnerNode.InnerXml = curInnerNode.InnerXml.Replace("assigned", "fixed");
									}
								}
							}
						}

						break;}
					case "-lockAllInWorldstate":{
						//lock all the rooms, the attributes we change are the same ones that "-lockAssigned" changes
						foreach(XmlNode curNode in optOutputDocument.DocumentElement)
							{
								string startNodeString = curNode.InnerXml;
								if (startNodeString.IndexOf("requestOf")!=-1)
								{
									// Any assign or fix edge sets this. If none is found, a fixed
									// grass edge is appended with the literal start and duration
									// written below, not DUR or earliestStartTime.
									bool foundRequest = false;

									//for each node labeled requestOf, change all the assignTo nodes to fix nodes
									//If there were only rejected nodes, then this would just stay as is,  which would be wrong
									//so a placed is added below to account for this case...
									foreach(XmlNode curInnerNode in curNode)
									{
										//they are individually labeled because not all of them have to have 
										//both end points.  there might by a sinlge endpoint on an edge i think
										if(curInnerNode.OuterXml.IndexOf("assignTo")!= -1 
											|| curInnerNode.OuterXml.IndexOf("assigned")!= -1
											|| curInnerNode.OuterXml.IndexOf("fixTo")!= -1
											|| curInnerNode.OuterXml.IndexOf("fixed")!= -1)
										{

											foundRequest = true;
											if(! curInnerNode.NodeType.Equals(XmlNodeType.Comment)){
												if(curInnerNode.Attributes["type"] != null)
												{
													//it is a fixed assignement so change the type
													curInnerNode.Attributes["type"].Value = "fixTo";
													//now change all the children names starting with assigned to fixed
													//this changes both ep type=assignedStart, ep type assignedValue, and ep type = assignedDuration, if they exist
													curInnerNode.InnerXml = curInnerNode.InnerXml.Replace("assign","fix");
												}
												
											}

										}
									}
									if(!foundRequest)
									{
										curNode.InnerXml = curNode.InnerXml + "<edge to=\"grass\" type=\"fixTo\">\n"+
											"<ep type=\"fixedStart\">0</ep>"+
											"<ep type=\"fixedDuration\">2700</ep></edge>";
									}

								}


							}
						break;}

					case "-lockAll":{
						//change all rooms and locations from unlocked to locked
						XmlNode nodeToApplyTo = (XmlNode) optOutputDocument;
						((XmlNode)nodeToApplyTo).InnerXml = ((XmlNode)nodeToApplyTo).InnerXml.Replace("=\"assign","=\"fix");


						break;}
					case "-lockAboveScore":{
						//  Lock all requests whose value is greater than or equal to the accpetable score parameter
						//------------



						//create a new document which is a copy of the original.
						//this is so we can do all the opreations on one document
						XmlDocument testDocument = (XmlDocument)(((XmlNode)optOutputDocument).Clone());


						//set all the requestOf events to fix, but give'm a zero so the score is negatively affected when they fail
						foreach(XmlNode curNode in testDocument.DocumentElement)
						{
							if(! curNode.NodeType.Equals(XmlNodeType.Comment)){
								string startNodeString = curNode.InnerXml;
								//find a request event
								if (startNodeString.IndexOf("requestOf")>-1)
								{
									
									bool foundRequest = false;

									//assign all the assignTo's to fixTo's
									foreach(XmlNode curInnerNode in curNode)
									{
										//make sure not a comment node
										if(! curInnerNode.NodeType.Equals(XmlNodeType.Comment)){
											//if it contains assignTo, chagen it's type=assignTo to fixTo
											if(curInnerNode.OuterXml.IndexOf("assignTo") > -1)
											{
												foundRequest = true;
												if(curInnerNode.Attributes["type"]==null)
													Console.WriteLine("\nError: A node containing assignTo was missing a type attribute.");
												else
													if(curInnerNode.Attributes["type"].Value.Equals("assignTo"))
												{
													curInnerNode.Attributes["type"].Value = "fixTo";
													curInnerNode.InnerXml = curInnerNode.InnerXml.Replace("assign","fix");
												}
											}
											//otherwise it stays the old one if its a fixTo, something's wrong cause all
											//nodes at this point sould be assignTo except for reject to grass
											else if(curInnerNode.OuterXml.IndexOf("fixTo")>-1)
												foundRequest=true;


										}
									}

									// Requests with neither assignTo nor fixTo edges get a fixed
									// grass edge in the trial copy only.
									if(!foundRequest)
									{
										XmlNode newChild = testDocument.CreateNode("element", "edge", "");

										XmlNode newChildType = testDocument.CreateNode("attribute", "to", "");
										newChildType.Value = "grass";
										newChild.Attributes.SetNamedItem(newChildType);

										newChildType = testDocument.CreateNode("attribute", "type", "");
										newChildType.Value = "fixTo";
										newChild.Attributes.SetNamedItem(newChildType);

										newChild.InnerXml = "\n<ep type=\"fixedStart\">"+earliestStartTime.ToString()+"</ep>\n"+"<ep type=\"fixedDuration\">"+DUR.ToString()+"</ep>\n";
										

										curNode.AppendChild(newChild);
										
									}
								}
								//else find the room and get it's start time for the rejected assignments
								else if(curNode.OuterXml.IndexOf("id=\"room\"")>-1)
								{
									
									//now find the start time of the room

									foreach(XmlNode curInnerNode in curNode)
									{
										//if not a comment, i.e. -- 
										if(! curInnerNode.NodeType.Equals(XmlNodeType.Comment)){
											if(curInnerNode.OuterXml.IndexOf("start")>-1)
											{
												try
												{
													//get the time this room starts at, the parse it into an intereg
													earliestStartTime=int.Parse(curInnerNode.InnerText);
												}
												catch
												{
													Console.WriteLine("\nError: There was an error parsing the room start time into an integer.");
													// An empty string means failure; callers must check
													// for it, because all edits made so far are
													// discarded.
													return "";
												}
											}

										}
									}

								}

							}
						}
						// write out the worldstate into temp/lockedWorld.stp which is used by the optimizer
						StreamWriter writeLockedTemp = new StreamWriter("../temp/lockedWorld.stp");
						// The optimizer reads this file. It is deleted only after the scores are
						// parsed, so the early returns below leave it in place, and the score file
						// is never deleted.
						writeLockedTemp.WriteLine(testDocument.OuterXml);
						writeLockedTemp.Close();
						//-----------
						//run the optimizer with lockedWorld.stp file
						//-------------

						OptimizationUtilities.runOptimizer("../temp/lockedWorld.stp","../temp/lockedWorldScore.stp");
						//-------------
						//read the new score in locked World score.stp
						//-----------------
						string scorefile = readFile("../temp/lockedWorldScore.stp");

						//load hte scorefile into a document
						XmlDocument outputDocument2 = new XmlDocument();
						try
						{
							outputDocument2.LoadXml(scorefile);
						}
						catch
						{
							Console.WriteLine("\nError: There was an error reading in the score file in -lockAboveScore");
							return "";
						}

						//---------
						//set all the scores into their proper fields (get means get the values associated with each event)
						//-------------
						
						//search for the top most Xml Node with "assignTo" contained in it
						XmlNode rootChildNodeToInspect = null;

						//**** For each Root Element Child node
						foreach (XmlNode curNode in outputDocument2.DocumentElement)
						{
							//if not a comment node
							if(! curNode.NodeType.Equals(XmlNodeType.Comment)){
								//and contains assignTo
								if(curNode.InnerXml.IndexOf("assignTo")>-1)
								{
									//we've found the desired, top most, XmlNode.  save it off
									//to a simpler XmlNode object and break out
									rootChildNodeToInspect = curNode;
									break;
								}
							}
						}
							
						//---

						//create a hashtable whose key is the request name ( search for id= to find this tag )
						Hashtable answerValues = new Hashtable();

						if(rootChildNodeToInspect != null)
						foreach(XmlNode curNode in rootChildNodeToInspect)
						{
							if(! curNode.NodeType.Equals(XmlNodeType.Comment)){
							//if it contains an assignedValue endpoint
								if(curNode.InnerXml.IndexOf("assignedValue")>-1)
								{
									if(curNode.Attributes["id"]==null || curNode.Attributes["id"].Value.Trim().Equals(""))
									{
										Console.WriteLine("\nError: A node did not have an id specified or the id was blank..");
									}
									else
									{
										string assignValueId = curNode.Attributes["id"].Value;
										foreach(XmlNode adjustedFixNode in curNode)
										{
											//if the attribute type is assignTo, not a comment, and it's a match
											if(! adjustedFixNode.NodeType.Equals(XmlNodeType.Comment) && adjustedFixNode.Attributes["type"]!=null && adjustedFixNode.Attributes["type"].Value.Equals("assignTo"))
											{
												foreach(XmlNode assignValueNode in adjustedFixNode)
												{
													if(! assignValueNode.NodeType.Equals(XmlNodeType.Comment) && assignValueNode.Attributes["type"]!=null && assignValueNode.Attributes["type"].Value.Equals("assignedValue"))
													{
														//get a double representation of the value
														try
														{
															double theValue = double.Parse(assignValueNode.InnerText);
															//save it off in a hashtable w/ the id as a key
															answerValues.Add(assignValueId,theValue);
														}
														catch
														{
															Console.WriteLine("\nError: There was an error parsing a score value from the assignments file into a double.");
															return "";
														}
													}
												}
											}
										}
									}
								}
							}
						}
						//------------

						File.Delete("../temp/lockedWorld.stp");
						//--------------

						//now try to set the acceptable score values
						double accceptValue = (double)param.accEventScore;


						//foreach curNode in the document element
						foreach(XmlNode curNode in optOutputDocument.DocumentElement)
						{
							if(! curNode.NodeType.Equals(XmlNodeType.Comment)){
								//	if this curNode represets an event, determined by the string "requestOf" 
								if(curNode.InnerXml.IndexOf("requestOf") > -1)
								{
									//make sure the id attribute is not null
									if(curNode.Attributes["id"]==null || curNode.Attributes["id"].Value.Trim().Equals(""))
									{
										Console.WriteLine("\nError: An event node did not contain an id attribute or it was blank.");
									}
									else
									{
										//			get the id attribute value from this curNode
										string idValue = curNode.Attributes["id"].Value;
										//			make sure there is an entry in the hashtable with the name == idvalue
										if(!answerValues.ContainsKey(idValue))
										{
											Console.WriteLine("\nError: An event node did not have an associated score.");
										}
										else
										{
											//			get the associated hashtable value and save it off as a double
											double scoreValue = (double)answerValues[idValue]; 

											//			if the score is greater than or equal to the acceptable score value
											if(scoreValue >= accceptValue)
											{
												//set all the assignTo's to fixTo's
												foreach(XmlNode innerNode in curNode)
												{
													//make sure not a comment node
													if(! innerNode.NodeType.Equals(XmlNodeType.Comment)){
														//if it contains assignTo, chagen it's type=assignTo to fixTo
														if(innerNode.OuterXml.IndexOf("assignTo") > -1)
														{
															if( innerNode.Attributes["type"] == null)
															{
																Console.WriteLine("\nError: A node containing assignTo was missing a type attribute.");
															}
															else
																if(innerNode.Attributes["type"].Value.Equals("assignTo"))
															{
																innerNode.Attributes["type"].Value = "fixTo";
																innerNode.InnerXml = innerNode.InnerXml.Replace("assign","fix");
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
						break;}
					case "-nodeUpdate": {
						// -nodeUpdate treats optOutputDocument as one node definition and splices
						// it into the world state text in place of the old definition.
						XmlNode testDocDefinitionNode = optOutputDocument.DocumentElement;
						int attributeIndex = 1;
						// Starting at 1 means the first attribute is never removed. Decrementing
						// after RemoveAt re-examines the attribute that shifted into the freed
						// slot.
						while(attributeIndex < testDocDefinitionNode.Attributes.Count)
						{
							if(testDocDefinitionNode.Attributes[attributeIndex].Name == "inherited"
								|| testDocDefinitionNode.Attributes[attributeIndex].Name == "default")
							{
								if(testDocDefinitionNode.Attributes[attributeIndex].Value == "true")
								{
									testDocDefinitionNode.Attributes.RemoveAt(attributeIndex--);
								}
							}
							attributeIndex++;
						}
						// The match is a prefix on the first id=" occurrence. If it is not found,
						// IndexOf returns -1 and the indexing below throws.
						int indexToAddDefinition = worldStateDocument.InnerXml.IndexOf("id=\""+testDocDefinitionNode.Attributes["id"].Value);
						while(worldStateDocument.InnerXml[indexToAddDefinition] != '<') indexToAddDefinition--;
						int indexToRemoveUpTo = worldStateDocument.InnerXml.IndexOf("</node>", indexToAddDefinition);
							// Removes from the opening '<' through the first following "</node>"
							// (7 characters). For example, '<' at 10 and "</node>" at 25 removes
							// 25-10+7 = 22 characters. The result must still parse, or
							// XmlException is thrown.
							worldStateDocument.InnerXml = worldStateDocument.InnerXml.Remove(indexToAddDefinition, indexToRemoveUpTo - indexToAddDefinition + 7);
						// Inserting at the same offset keeps the new definition where the old one
						// was.
						worldStateDocument.InnerXml = worldStateDocument.InnerXml.Insert(indexToAddDefinition, optOutputDocument.InnerXml);

						StringWriter optStateNodeUpdated = new StringWriter();
						XmlTextWriter optStateUpdatedNodeXmlWriter = new XmlTextWriter(optStateNodeUpdated);
						worldStateDocument.WriteTo(optStateUpdatedNodeXmlWriter);
						return optStateNodeUpdated.ToString();
					}
				}
			}



			//create the optimized state
			//here i have create an XmlWriter connected to a StringWriter instead
			//of just using StreamWriter for the case of the frontend, there is no file
			//object to use for a stream writer
			//the StringWriter lets me directly output the text of the file
			StringWriter output = new StringWriter();
			XmlTextWriter xmlOut = new XmlTextWriter(output);
			
			optOutputDocument.WriteTo(xmlOut);
            output.ToString();
			return output.ToString();
		}

		/// <summary>
		/// Computes each event's importance as person weight times event-type weight into
		/// globalImportance. It also fixes assigned edges and adds grass edges to requests that
		/// have none. Returns false on missing data.
		/// </summary>
		private bool updateWorldStateAndImportance(XmlDocument worldDoc,  Hashtable globalImportance, ref int startTime, int START_INC, int DUR)
		{
			Hashtable peopleWeights = new Hashtable();
			Hashtable eventWeights = null;
			foreach(XmlNode curNode in worldDoc.DocumentElement)
			{
				bool eventRequestNode = false;
				string person;
				person = null;
				if(curNode.InnerXml.IndexOf("requestOf")>-1)
				{
					eventRequestNode = true;
					bool nonSpecificEvent = true;
					foreach(XmlNode curInnerNode in curNode)
					{
						if(curInnerNode.OuterXml.IndexOf("assignTo") > -1)
						{
							nonSpecificEvent = false;
							XmlNode newChild = worldDoc.CreateNode("attribute", "type", "");
							newChild.Value = "fixTo";
							curInnerNode.Attributes.SetNamedItem(newChild);
							curInnerNode.InnerXml = curInnerNode.InnerXml.Replace("assignedStart","fixedStart");
							curInnerNode.InnerXml = curInnerNode.InnerXml.Replace("assignedDuration","fixedDuration");
						}
						else if(curInnerNode.OuterXml.IndexOf("requestOf") > -1)
						{
							// The person is taken from the to attribute of the requestOf edge.
							person = ((XmlAttribute)(curInnerNode.Attributes.GetNamedItem("to"))).Value;
						}
						else if(curInnerNode.OuterXml.IndexOf("fixTo") > -1)
							nonSpecificEvent = false;
					}
					if(nonSpecificEvent)
					{
						XmlNode newChild = worldDoc.CreateNode("element", "edge", "");

						XmlNode newChildType = worldDoc.CreateNode("attribute", "to", "");
						newChildType.Value = "grass";
						newChild.Attributes.SetNamedItem(newChildType);

						newChildType = worldDoc.CreateNode("attribute", "type", "");
						newChildType.Value = "fixTo";
						newChild.Attributes.SetNamedItem(newChildType);

						newChild.InnerXml = "\n<ep type=\"fixedStart\">"+startTime.ToString()+"</ep>\n"+"<ep type=\"fixedDuration\">"+DUR.ToString()+"</ep>\n";
						// Each grass edge added here pushes the next one later by START_INC.
						startTime+=START_INC;
						curNode.AppendChild(newChild);
					}
				}
				else if(curNode.InnerXml.IndexOf("personWeight")>-1)
				{
					string personName = ((XmlAttribute)(curNode.Attributes.GetNamedItem("id"))).Value;
					double personWeight = 0;
					foreach(XmlNode curInnerNode in curNode)
					{
						if(curInnerNode.OuterXml.IndexOf("personWeight") > -1)
						{
							personWeight = getAverageFromPUD(curInnerNode.InnerXml,curInnerNode.InnerText);
							// getAverageFromPUD returns 0 on failure, so a weight of exactly 0 is
							// treated as an error as well.
							if(personWeight == 0) 
							{
								Console.WriteLine("\n\nError: There was an error retrieving the importance of a person.  Check the file error.txt for more information\n");
								return false;
							}
						}
					}
					// Hashtable.Add throws on a duplicate person id.
					peopleWeights.Add(personName, personWeight);
				}
				else if(curNode.OuterXml.IndexOf("id=\"room\"")>-1)
				{
					foreach(XmlNode curInnerNode in curNode)
					{
						if(curInnerNode.OuterXml.IndexOf("start")>-1)
						{
							// startTime tracks the most recent room start in document order.
							startTime = int.Parse(curInnerNode.InnerText);
						}
					}
				}
				// Event types are weighed only after the node with id="request", stored as the
				// root with a null weight. A type is found only if its isA parent appeared
				// earlier.
				if(eventWeights == null && curNode.OuterXml.IndexOf("id=\"request\"") > -1)
				{
					eventWeights = new Hashtable();
					eventWeights.Add("request",null);
				}
				else if(eventWeights != null && curNode.InnerXml.IndexOf("isA") > -1)
				{
					string parent=null;
					string name = null;
					bool foundParent = false;
					foreach(XmlNode curInnerNode in curNode)
					{
						if(curInnerNode.OuterXml.IndexOf("isA") > -1)
						{
							parent = ((XmlAttribute)(curInnerNode.Attributes.GetNamedItem("to"))).Value;
							if(eventWeights.ContainsKey(parent))
							{
								foundParent = true;
								break;
							}
						}
					}
					if(foundParent)
					{
						double childWeight = 0;
						bool parentInstead = true;
						foreach(XmlNode curInnerNode in curNode)
						{
							if(curInnerNode.OuterXml.IndexOf("requestWeight") > -1)
							{
								// Here InnerText is passed first, so the text content is parsed
								// before the inner markup is tried.
								childWeight = getAverageFromPUD(curInnerNode.InnerText,curInnerNode.InnerXml);
								parentInstead = false;
							}
						}
						// A type without its own requestWeight takes its parent's weight.
						if(parentInstead) 
						{
							childWeight = (double) eventWeights[parent];
						}
						name = ((XmlAttribute)(curNode.Attributes.GetNamedItem("id"))).Value;
						eventWeights.Add(name,childWeight);
					}
					if(eventRequestNode)
					{
						if(person == null)
						{
							Console.WriteLine("\n\nError: There was no name associated with requestOf for an event.\n\n");
							return false;
						}
						// For example, a person weight of 2.0 and an event weight of 1.5 give an
						// importance of 3.0.
						double eventWeight = ((double) peopleWeights[person]) * ((double) eventWeights[name]);
						globalImportance.Add(name,eventWeight);
					}
				}
			}
			if(eventWeights == null) 
			{
				Console.WriteLine("\n\nError: a node with an id of request was never found so the importance of events was never calculated.\n");
				return false;
			}
			return true;
		}
		
		///<summary>
		///get the time that the first room in the scenario's state defintion starts
		///</summary>
		private bool getEarliestStartTime(XmlDocument worldDoc, ref int startTime, int START_INC, int DUR)
		{
			XmlNode scenarioNode = null;
			//find the one child node of the document node that is the scenario 
			//(actually, there is only one child node of the document node..)
			//but just to be sure...
			foreach(XmlNode curNode in worldDoc)
			{
				// Document-level nodes such as the XML declaration have no attributes; the last
				// scenario found wins.
				if (curNode.Attributes != null && curNode.Name == "scenario")
				{
					scenarioNode = curNode;
				}
			}

			// On false, startTime keeps its incoming value.
			if(scenarioNode == null) return false;
			
			
			//now look through the scenario nodes children, which are a bunch of nodes with ids
			//once one is labeled "room" we save it off and stop
			foreach(XmlNode curNode in scenarioNode.ChildNodes)
			{
				//the inner if is just checking if this a room node
				if(curNode.Attributes != null &&  curNode.Attributes["id"] != null && curNode.Attributes["id"].Value == "room" )
				{
					//now we know this is a valid "room" node, so look through it's sub tree and find the proper
					//node which contains informaiton about the rooms start time
					foreach(XmlNode curInnerNode in curNode.ChildNodes)
					{
						// Each matching node overwrites startTime, so the value kept comes from
						// the last room start node in document order. int.Parse throws on
						// non-integer text.
						if( curInnerNode.Attributes != null &&  curInnerNode.Attributes["type"] != null && curInnerNode.Attributes["type"].Value == "start" )
						{
							//change the "out" paramter, startTime, to the time this room startes, being the earliest we've found..
							startTime = int.Parse(curInnerNode.InnerText);
						}
					}

				}
			}

			return true;
		}

		/// <returns>array of strings of the ids of the nodes that should be removed</returns>
		private Object[] getArrayOfEventsToRemove(XmlDocument doc)
		{
			//create an array list to hold the events to remove
			ArrayList eventsToRemove = new ArrayList();
			
			//search for the top most Xml Node with "assignTo" contained in it
			XmlNode rootChildNodeToInspect = null;

			//**** For each Root Element Child node
			foreach (XmlNode curNode in doc.DocumentElement)
			{
				//if not a comment node
				if(! curNode.NodeType.Equals(XmlNodeType.Comment)){
					//and contains assignTo
					if(curNode.InnerXml.IndexOf("assignTo")>-1)
					{
						//we've found the desired, top most, XmlNode.  save it off
						//to a simpler XmlNode object and break out
						rootChildNodeToInspect = curNode;
						break;
					}
				}
			}
			

			//**** For each Root Element Child node

			//if the value attribute name is -6 add the id of the event to the 
			//remove list
			if (rootChildNodeToInspect != null)
			foreach(XmlNode curNode in rootChildNodeToInspect)
			{
				//if not a comment node
				if(! curNode.NodeType.Equals(XmlNodeType.Comment)){
					if(curNode.InnerXml.IndexOf("assignTo") != -1)
					{
						// The cast and .Value throw if the node has no id attribute.
						string eventId = ((XmlAttribute)(curNode.Attributes["id"])).Value;

						//value of truth for this event
						double eventValue =-10;

						foreach(XmlNode curInnerNode in curNode)
						{
							if(! curInnerNode.NodeType.Equals(XmlNodeType.Comment)){
								foreach(XmlNode curInnerNode2 in curInnerNode)
								{
									//read in the id from the node
									if(curInnerNode2.OuterXml.IndexOf("assignedValue") != -1)
									{
									
										//read hte value into a double
										eventValue = double.Parse(curInnerNode2.InnerText);
									}
								}
							}
						}

						//if we initialized the eventValue from above, write some errors
						if(eventValue==-10)
						{
							Console.WriteLine("\nError: There was an error reading the score from the assignments file\n");
							return null;
						}
						//if the value of the event truth is -6, it is a  reject to grass, so mark it
						//to be removed
						else if(eventValue == -6)
						{
							eventsToRemove.Add(eventId);
						}
					}
				}
			}

			//return the id's of the events to remove
			return eventsToRemove.ToArray();
		}//end event array func
		
		/// <summary>
		/// reads the contents of a file in
		/// </summary>
		/// <param name="fileToRead">the abs/relative path to the file</param>
		/// <returns>the text of the file as a string</returns>
		public string readFile(string fileToRead)
		{
			StreamReader sr = new StreamReader(fileToRead);
			
			//-- Read through the file line by line
			string resultString = "";
			string currentLine = sr.ReadLine();
			while(currentLine != null)
			{
				// Every line gets "\n", so the result ends in "\n" even if the file did not. An
				// empty file gives "".
				resultString += currentLine + "\n";
				currentLine = sr.ReadLine();
			}
			
			//-- close the file
			sr.Close();

			return resultString;
		}

		/// <summary>
		/// calling this just writes a given string into a file
		/// </summary>
		/// <param name="result">the text to write to the file</param>
		/// <param name="fileToWrite">the path of the file to write, abs/rel </param>
		public void writeFile(string result, string fileToWrite)
		{
			StreamWriter writer = new StreamWriter(fileToWrite);
			string[] tmp;
			// Each piece is written with the platform line ending. A trailing '\n' yields an extra
			// empty line, e.g. "a\n" splits into "a" and "", which writes two lines.
			tmp = result.Split('\n');
			for (int i = 0; i < tmp.Length; i++)
			{
				writer.WriteLine(tmp[i]);
			}
			writer.Flush();
			writer.Close();
		}
		
		/// <summary>
		/// handles the smoothpdf element of an e or ep node within the global worldState definition
		/// </summary>
		/// <param name="XmlDocString">the contents within an smoothpdf element</param>
		/// <param name="XmlDocString2">the value contained within an e or ep tag (i.e. <e type="x">53</e>)</param>
		/// <returns>the average double value of the smoothed pdf or single value</returns>
		private double getAverageFromPUD(string XmlDocString, string XmlDocString2)
		{
			string tempString;
			// The second argument is used only when the first is empty.
			if(XmlDocString == "")
			{
				tempString = XmlDocString2;
			}
			else
			{
				tempString = XmlDocString;
			}
			double pud;
			// A plain number is returned directly. NumberStyles.Any with a null provider parses
			// using the current culture.
			if(double.TryParse(tempString,System.Globalization.NumberStyles.Any,null,out pud))
			{
				return pud;
			}
			double theValue;
			try
			{
				XmlDocument pudVal = new XmlDocument();
				pudVal.LoadXml(tempString);
				XmlNodeList pudList = pudVal.FirstChild.ChildNodes;
				theValue = 0;
				// With no child elements, prob, low and high are scraped from the text, and low
				// and high must follow prob in each entry. For prob="0.5" at 0: subindex2 = 7, the
				// closing quote is at 9, and Substring(6, 3) gives "0.5".
				if(pudList.Count == 0)
				{
					int subindex = 0, subindex2, subindex3, subindex4, subindex5;
					double prob, low, high;
					string value;
					subindex = tempString.IndexOf("prob");
					while (subindex != -1)
					{
						subindex2 = subindex + 7;
						subindex3 = tempString.IndexOf("\"",subindex2);
						value = tempString.Substring(subindex2 - 1, subindex3 - subindex2 + 1);
						prob = double.Parse(value);
						subindex4 = tempString.IndexOf("low",subindex2)+6;
						subindex5 = tempString.IndexOf("\"",subindex4);
						low = double.Parse(tempString.Substring(subindex4 - 1, subindex5 - subindex4 + 1));
						subindex4 = tempString.IndexOf("high",subindex2)+7;
						subindex5 = tempString.IndexOf("\"",subindex4);
						high = double.Parse(tempString.Substring(subindex4 - 1, subindex5 - subindex4 + 1));
						// The expected value adds prob times the midpoint. For example, prob 0.5
						// over 2..4 plus prob 0.5 over 6..8 gives 1.5 + 3.5 = 5.0.
						theValue += ((low+high)*prob/2);
						subindex = tempString.IndexOf("prob", subindex3);
					}
					return theValue;
				}
				foreach(XmlNode curNode in pudList)
				{
					// Each child must have prob, low and high attributes; a missing one throws and
					// ends up in the catch below.
					double prob = double.Parse(((XmlAttribute)(curNode.Attributes["prob"])).Value);
					double low = double.Parse(((XmlAttribute)(curNode.Attributes["low"])).Value);
					double high = double.Parse(((XmlAttribute)(curNode.Attributes["high"])).Value);
					theValue += (prob*(high+low)/2);
				}
				return theValue;
			}
			catch(System.Exception ee)
			{
				// Failures are appended to error.txt, and 0 is returned as the error signal.
				StreamWriter errorFile = new StreamWriter("error.txt",true);
				errorFile.WriteLine("***********");
				errorFile.WriteLine(XmlDocString + " : " + XmlDocString2);
                errorFile.WriteLine(ee.StackTrace);
				errorFile.WriteLine("***********");
				errorFile.Flush();
				errorFile.Close();
				return 0;
			}
		}

		///<summary>
		///Change the respective values in the world state declaration to disallow rooms marked unusable
		///</summary>
		///<param name="worldState">this is actually the world state declaration as a string</param>
		///<returns>the world state with the rooms that are marked as unusable set so requests cannot be placed there</returns>
		private string processAvailability(string worldState)
		{
			XmlDocument worldStateDoc = new XmlDocument();
			worldStateDoc.LoadXml(worldState);

			//get the scenario node from the doc
			XmlNode scenarioNode = null;
			// Without a scenario node, scenarioNode stays null and the loop below throws.
			foreach(XmlNode curNode in worldStateDoc)
			{
				if(curNode.Name == "scenario")
				{
					scenarioNode = curNode;
				}
			}

			//Okay, now we have the scenario node.  Time to look for rooms that are marked 
			//as unusable so that we can make them unusable.

			//arraylist to hold reservations for later...
			new ArrayList(25);

			//look through the scenario nodes children
			foreach(XmlNode curNode in scenarioNode.ChildNodes)
			{
				//don't come into loop until we find a markedUsable property node as a child of this node
				XmlNode pupdMarkedUsable = null;
				//don't come into loop until we find a markedUsable property node as a child of this node
				XmlNode pupdReservations = null;
                foreach (XmlNode curInnerNode in curNode.ChildNodes)
                {
                    // The cast and .Value throw if a p element has no type attribute. If several
                    // markedUsable nodes exist, the last one decides.
                    if (curInnerNode.Name == "p" && ((XmlAttribute)(curInnerNode.Attributes["type"])).Value == "markedUsable")
                    {
                        // bool.Parse accepts only true or false, ignoring case and surrounding
                        // whitespace; anything else throws FormatException.
                        bool usable = bool.Parse(curInnerNode.InnerText);

                        //this room cannot be used so change its resourceLimit so requestsOf can't
                        //be placed here.
                        if (!usable)
                        {
                            pupdMarkedUsable = curInnerNode;
                        }
                        //this room can be used, leave it alone
                        else
                        {
                            pupdReservations = curInnerNode;
                        }
                    }
                }
				// For an unusable room, the marker is removed and every v2 under the first child
				// of each resourceLimit is set to 0.
				if(pupdMarkedUsable!=null)
				    {
						bool found = false;
                        //remove the marked usable node
                        curNode.RemoveChild(pupdMarkedUsable);

						foreach(XmlNode innerNode in curNode.ChildNodes)
						{
							if(innerNode.Name == "p" && ((XmlAttribute)(innerNode.Attributes["type"])).Value == "resourceLimit" && innerNode.FirstChild!=null)
							{
								found = true;
								foreach(XmlNode timeNode in innerNode.FirstChild.ChildNodes)
								{
									if(timeNode.Name == "v2")
									{
										timeNode.InnerText = "0";
									}
								}
							}
						}

						// When the room has no resourceLimit, one with the literal values below is
						// appended, with every v2 set to 0.
						if(!found)
						{
							string topush = "<p type='resourceLimit'>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t<plf>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t<v1>1118048400</v1>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t<v2>0</v2>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t<v1>1119200400</v1>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t<v2>0</v2>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t</plf>\r\n\t\t\t\t\t\t\t\t\t\t\t\t</p>";
							curNode.InnerXml = curNode.InnerXml + topush;
						}
                        // Cleared so the block below does not try to remove a second node for an
                        // unusable room.
                        pupdReservations = null;
                    }
                    if (pupdReservations != null)
                    {
                        // A usable room keeps its limits and only loses the markedUsable marker.
                        curNode.RemoveChild(pupdReservations);
                    }
				}

			//return back the new state string
			return worldStateDoc.InnerXml;
		}


		/// <summary>
		/// Writes out error information to the error.txt file
		/// </summary>
		/// <param name="e">the excpetion that was thrown</param>
		/// <param name="msgString">the error status message that is written out to the end user</param>
		private void writeOutError(System.Exception e, string msgString)
		{
			// Appends, so error.txt accumulates entries across runs.
			StreamWriter errorFile = new StreamWriter("error.txt",true);
			errorFile.WriteLine("***********");
			errorFile.WriteLine(e.Message);
			errorFile.WriteLine(e.StackTrace);
			errorFile.WriteLine("***********");
			errorFile.Flush();
			errorFile.Close();
			Console.WriteLine(msgString);

			//delete any temporary stp files we may have written out (I.E. for -lockAboveScore option
			//incase something goes horribly wrong
			if(File.Exists("*.stp"))
				File.Delete("*.stp");
		} // end writeOutError

		/// <summary>
		/// Loads the assembly for the compiled code
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args">The arguments passed into the method</param>
		/// <returns>The code generator assembly</returns>
		private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			//get the name of the program calling this method
			string nameString = args.Name;
			//the puts us before the "," the puts us after
			string[] nameTokenArray = nameString.Split(',');
			//the first index is the short name which is what we want
			string shortName = nameTokenArray[0];
			//this library is in the lib folder, so just append an extension to it...
			string location = string.Format(@"../lib/{0}.dll",shortName);
			Console.WriteLine("HANDLING:" + location);
			// The path is relative to the current directory; LoadFrom throws if the file is
			// missing.
			return System.Reflection.Assembly.LoadFrom(location);
		}
	}// end class
}
