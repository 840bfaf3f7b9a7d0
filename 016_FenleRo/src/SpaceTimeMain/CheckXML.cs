/*
 * Parses a world-state XML string and returns a list of ObjectTuple warnings, each pairing a
 * numeric code with an identifier. It first gathers events from "edge" elements whose type is
 * fixTo or assignTo, reading their start and duration from child nodes. It then walks each "plf"
 * element under a resourceLimit parent, reads its children as value pairs, and checks every
 * gathered event against those breakpoints. With optFlag set, it also compares every pair of
 * events in the same room for overlap.
 */
using System;
using System.Collections;
using System.Xml;

namespace SpaceTimeMain
{
	class CheckXML
	{
		public static ArrayList checkXmlFile( string worldState, bool optFlag )
		{
			ArrayList plfArray = new ArrayList();
			ArrayList warningIndices = new ArrayList();
			ArrayList allEvents = new ArrayList();

			XmlDocument xmlDocument = new XmlDocument();
			try
			{
				xmlDocument.LoadXml(worldState);
			}
			catch
			{
				// A parse failure is recorded as code 0, but processing carries on with whatever
				// the document holds instead of returning.
				warningIndices.Add( new ObjectTuple( 0, "worldstate" ) );
			}

			XmlNodeList edgeElements = xmlDocument.GetElementsByTagName("edge");
			for(int j=0; j<edgeElements.Count; j++)
			{
				STEvent sEvent = null;
				for(int k=0; k<edgeElements[j].Attributes.Count; k++)
				{
					if( edgeElements[j].Attributes[k].Name == "type" )
					{
						if( edgeElements[j].Attributes[k].Value == "fixTo" || edgeElements[j].Attributes[k].Value == "assignTo" )
						{
							sEvent = new STEvent();
							sEvent.room = edgeElements[j].Attributes["to"].Value;
							break;
						}
					}
				}
				if( sEvent != null )
				{
   					// The event ID is the first attribute of the edge's parent element, whatever
   					// that attribute is named.
   					sEvent.nodeID = edgeElements[j].ParentNode.Attributes[0].Value;
					XmlNodeList edgeDetails = edgeElements[j].ChildNodes;
					for(int k=0; k<edgeDetails.Count; k++)
					{
						if( edgeDetails[k].Attributes[0].Value == "fixedStart" || edgeDetails[k].Attributes[0].Value == "assignedStart" )
							sEvent.startTime = int.Parse(edgeDetails[k].InnerText);
						else if( edgeDetails[k].Attributes[0].Value == "fixedDuration" || edgeDetails[k].Attributes[0].Value == "assignedDuration" )
							sEvent.duration = int.Parse(edgeDetails[k].InnerText);
					}
					allEvents.Add( sEvent );
					// Code 1 marks times not on a 900 grid: a start of 1800 passes, while 1850
					// adds a warning.
					if( sEvent.startTime % 900 != 0 || sEvent.duration % 900 != 0 )
					{
						warningIndices.Add( new ObjectTuple( 1, sEvent.nodeID ) );
					}
				}
			}

			XmlNodeList plfElements = xmlDocument.GetElementsByTagName("plf");
			for(int i=0; i<plfElements.Count; i++)
			{
				XmlNode parentNode = plfElements[i].ParentNode;
				if( parentNode.Attributes[0].Value == "resourceLimit" )
				{
					XmlNode roomNode = parentNode.ParentNode;
					if( roomNode.Attributes[0].Value == "room" )
					{
						if( int.Parse(roomNode.FirstChild.InnerText) % 900 != 0 )
						{
							warningIndices.Add( new ObjectTuple( 1, roomNode.Attributes[0].Value ) );
						}
						if( int.Parse(roomNode.FirstChild.NextSibling.InnerText) % 900 != 0 )
						{
							warningIndices.Add( new ObjectTuple( 1, roomNode.Attributes[0].Value ) );
						}
					}
					XmlNode fnNode = plfElements[i];
					// plfArray is reused for each plf element, so clearing it keeps one resource
					// limit's pairs from mixing with the next.
					plfArray.Clear();
					// Children are read two at a time: the even-index child is the breakpoint
					// position (first) and the following child is its value (second).
					for(int y=0; y<fnNode.ChildNodes.Count; y+=2)
					{
						if( int.Parse(fnNode.ChildNodes[y].InnerText) % 900 != 0 )
						{
							warningIndices.Add( new ObjectTuple( 1, roomNode.Attributes[0].Value ) );
						}
						plfArray.Add(
							new Tuple(
							double.Parse(fnNode.ChildNodes[y].InnerText),
							double.Parse(fnNode.ChildNodes[y+1].InnerText) ) );
					}
					for(int e=0; e<allEvents.Count; e++)
					{
						STEvent sEvent = (STEvent) allEvents[e];
						// Code 4 applies when the grandparent's first attribute is "room" and
						// checks every event. Otherwise code 6 is used, and only for events whose
						// room equals that attribute value.
						int warningType = roomNode.Attributes[0].Value == "room" ? 4 : 6;
						if( warningType == 6 && sEvent.room != roomNode.Attributes[0].Value )
							continue;
						// An event starting before the first breakpoint gets code 2, and one
						// starting after the last breakpoint gets code 3.
						if( warningType == 4 && sEvent.startTime < ((Tuple)plfArray[0]).first )
						{
							warningIndices.Add( new ObjectTuple( 2, sEvent.nodeID ) );
						}
						else if( warningType == 4 && sEvent.startTime > ((Tuple)plfArray[plfArray.Count-1]).first )
						{
							warningIndices.Add( new ObjectTuple( 3, sEvent.nodeID ) );
						}
						else if( warningType == 4 || optFlag )
						{
							// Only segments from index 1 to Count-2 are checked, so with 5 pairs
							// only pieces 1 and 2 are examined. A segment whose two values are
							// both 0 flags an event that starts in [b1, b2) or ends in (b1, b2].
							for( int piece=1; piece<plfArray.Count-2; piece++ )
							{
								Tuple bounds1 = (Tuple) plfArray[piece];
								Tuple bounds2 = (Tuple) plfArray[piece+1];
								if( bounds1.second == 0 && bounds2.second == 0 )
								{
									if( sEvent.startTime >= bounds1.first && sEvent.startTime < bounds2.first )
									{
										warningIndices.Add( new ObjectTuple( warningType, sEvent.nodeID ) );
									}
									else if( (sEvent.startTime+sEvent.duration) > bounds1.first && (sEvent.startTime+sEvent.duration) <= bounds2.first )
									{
										warningIndices.Add( new ObjectTuple( warningType, sEvent.nodeID ) );
									}
								}
							}
						}
					}
				}
			}

			if( optFlag )
			{
				for(int x=0; x<allEvents.Count; x++)
				{
					STEvent sEvent1 = (STEvent) allEvents[x];
					for(int y=x+1; y<allEvents.Count; y++)
					{
						STEvent sEvent2 = (STEvent) allEvents[y];
						if( sEvent1.room == sEvent2.room )
						{
							// Three cases add code 5: the first event starts inside the second,
							// ends inside it, or encloses it. Each pair gets at most one entry.
							if( sEvent1.startTime >= sEvent2.startTime && sEvent1.startTime < (sEvent2.startTime+sEvent2.duration) )
							{
								warningIndices.Add( new ObjectTuple( 5, sEvent1.nodeID + " and " + sEvent2.nodeID ) );
							}
							else if( (sEvent1.startTime+sEvent1.duration) > sEvent2.startTime && (sEvent1.startTime+sEvent1.duration) <= (sEvent2.startTime+sEvent2.duration) )
							{
								warningIndices.Add( new ObjectTuple( 5, sEvent1.nodeID + " and " + sEvent2.nodeID ) );
							}
							else if( sEvent1.startTime < sEvent2.startTime && (sEvent1.startTime+sEvent1.duration) > (sEvent2.startTime+sEvent2.duration) )
							{
								warningIndices.Add( new ObjectTuple( 5, sEvent1.nodeID + " and " + sEvent2.nodeID ) );
							}
						}
					}
				}
			}

			// Only the warnings leave the method; the gathered events and breakpoints are
			// discarded.
			return warningIndices;
		}
	}

	/// <summary>
	/// Holds one scheduled edge: its room from the "to" attribute, the parent's ID, and the integer
	/// start and duration.
	/// </summary>
	class STEvent
	{
		public string room;
		public string nodeID;
		public int startTime;
		public int duration;
	}
}
