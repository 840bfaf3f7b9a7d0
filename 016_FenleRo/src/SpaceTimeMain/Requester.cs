/*
 * Ranks the events in an assignment file by how much score they could gain from a better room, and
 * writes the top ones as XML request elements. Both XML files are loaded first. The world state
 * supplies the event weights, the room properties and the weight/preference name pairs. Each
 * assigned event is then scored against its current room. Its expected gain is the score still
 * missing below 1, scaled by the event's capacity weight relative to its total preference weight
 * and by its request weight relative to all request weights. Gains that reach the threshold are
 * sorted from largest to smallest, and at most numRoomRequests of them are written.
 */
using System;
using System.IO;
using System.Collections;
using System.Resources;
using System.Xml;

namespace SpaceTimeMain
{
	/// <summary>
	/// Finds the assigned events that would gain most from moving to another room
	/// and writes them out as room requests.
	/// </summary>
	public class Requester
	{

		public static void run(String _worldstate, String _assignments, String _outfile,
			double minExpectedGain, double numRoomRequests,double acceptableEventScore)
		{
			XmlDocument worldstate = new XmlDocument();
			XmlDocument assignments = new XmlDocument();
			worldstate.XmlResolver = null;
			assignments.XmlResolver = null;
			worldstate.Load(_worldstate);
			assignments.Load(_assignments);

			double sumOfEventWeights = ReadEventWeightSum(worldstate);
			ArrayList gainForMovingEventRBIs = new ArrayList();
			SortedList assocs = ReadAssociations(worldstate);
			// A node with several assignTo or fixTo edges still appears only once, because the
			// parent step yields a node set.
			XmlNodeList allAssignedEvents = GetAllAssignedEvents(assignments);
			foreach(XmlNode eNode in allAssignedEvents)
			{
				String eventID = ((XmlAttribute)eNode.Attributes["id"]).InnerText;
				XmlNode eventNode = GetRoomOrEvent(worldstate,eventID);
				// Every assigned event needs a requestWeight property. Without one, InnerText is
				// read from null and the run stops.
				double eventWeight = double.Parse(eventNode.SelectSingleNode("p[@type='requestWeight']").InnerText);
				XmlNode edgeNode = eNode.SelectSingleNode("edge[@type='assignTo' or @type='fixTo']");
								// if timing score is high, don't try to improve it
				XmlNode timingNode = edgeNode.SelectSingleNode("ep[@type='assignedValue']");
				// An edge with no assignedValue is always evaluated. A timing score at or above
				// the threshold drops the event.
				if(timingNode != null && double.Parse(timingNode.InnerText) >= acceptableEventScore)
					continue;
				String roomID = ((XmlAttribute)edgeNode.Attributes["to"]).InnerText;
				double totalPreferenceWeight = ReadPreferenceWeightSum(eventNode,assocs);
				String movingCap;
				// The catch turns a missing capacityType (a null node) into "unknown", which the
				// next check skips.
				try
				{
					movingCap = eventNode.SelectSingleNode("p[@type='capacityType']").InnerText;
				}
				catch
				{
					movingCap = "unknown";
				}
				if(movingCap.Equals("unknown"))
					continue;
				// The capacity type prefixes the property names: type T reads TCapacityPref and
				// TCapacityWeight from the event and TCapacity from the room.
				XmlNode eventPrefNode = eventNode.SelectSingleNode("p[@type='" + movingCap + @"CapacityPref']");
				XmlNode eventCapWeightNode = eventNode.SelectSingleNode("p[@type='" + movingCap + @"CapacityWeight']");
				if(eventPrefNode == null || eventCapWeightNode == null)
					continue;
				double eventCapWeight = double.Parse(eventCapWeightNode.InnerXml);
				// now we have the appropriate event weight, the role in which it's used, and
				// the total relative weight of the room. We still need to know the previous score of
				// the event in this room, which requires some computation.

				double previousScore = -5;
				if(!roomID.Equals("grass")) // a score of -5 has no effect, which is appropriate for the grass
				{
					XmlNode roomNode = GetRoomOrEvent(worldstate,roomID);
					XmlNode roomCapNode = roomNode.SelectSingleNode("p[@type='" + movingCap + @"Capacity']");
					String eventPrefs = eventPrefNode.InnerXml;

					PLF eventPref = new PLF(eventPrefNode);
					if(eventPref.Ignore) // if some preferences of the event are never satisfied in this role (e.g. curve is horizontal)
					{
						continue;
					}
					if(roomCapNode == null)
					{
						previousScore = TruncateScore(eventPref.MinValue);
					}
					else
					{
						String roomCap = roomCapNode.InnerXml;
						PUD roomPud = new PUD(roomCapNode);
						if(roomPud.Absent || roomPud.Unknown) // if room capacity is unknown, minimum score (no credit) is assumed
						{
							previousScore = TruncateScore(eventPref.MinValue);
						}
						else
						{							
							PUD combo = eventPref.Apply(roomPud);
							previousScore = TruncateScore(combo.MeanValue);
						}
					}
				}

				// Worked example: previousScore 0.5, capacity weight 2 of a total of 4, and
				// request weight 1 of a total of 10 give 0.5*0.5*0.1 = 0.025. An event on the
				// grass keeps -5, so its factor is 6 and it ranks high.
				double normalizedExpectedGain = (1 - previousScore)*(eventCapWeight/totalPreferenceWeight)*(eventWeight/sumOfEventWeights);
				if(normalizedExpectedGain >= minExpectedGain)
				{
					gainForMovingEventRBIs.Add(new DictionaryEntry(normalizedExpectedGain,eventID));
				}
			}
			// Entries are sorted by gain in descending order, so the loop below writes the largest
			// gains first.
			gainForMovingEventRBIs.Sort(new DictionaryEntryComparer());
			using(StreamWriter sw = new StreamWriter(_outfile))
			{
				sw.WriteLine("<requests>");
				// numRoomRequests is compared as a double. A value of 0 or less writes an empty
				// requests element.
				for(int i=0;i<gainForMovingEventRBIs.Count && i < numRoomRequests;++i)
				{
					DictionaryEntry e = (DictionaryEntry)(gainForMovingEventRBIs[i]);
					sw.WriteLine("\t<request eventID=\"{0}\" gain=\"{1}\"/>", e.Value,e.Key);
				}
				sw.WriteLine("</requests>");
			}

		}

		private class DictionaryEntryComparer : IComparer
		{

			/// <summary>
			/// Orders entries by descending key (the gain). Equal gains fall back to ascending
			/// string order of the event ID, which keeps the output order repeatable.
			/// </summary>
			public int Compare(object x, object y)
			{
				int retVal;
				retVal = ((double)(((DictionaryEntry)y).Key)).CompareTo(((double)((DictionaryEntry)x).Key));
				if(retVal != 0)
					return retVal;
				return ((String)((DictionaryEntry)x).Value).CompareTo((String)((DictionaryEntry)y).Value); 
			}
		}

		private static double ReadEventWeightSum(XmlDocument d)
		{
			XmlNodeList eventWeights = d.DocumentElement.SelectNodes("/scenario/node/p[@type='requestWeight']");
			double retVal = 0;
			foreach(XmlNode eventWeight in eventWeights)
			{
				retVal += double.Parse(eventWeight.InnerText);
			}
			return retVal;
		}

		/// <summary>
		/// Adds the weight of every associated pair for which the event has both the weight and the
		/// preference property, plus every edgeWeight on its edges. The total is the denominator
		/// for the capacity weight share in run.
		/// </summary>
		private static double ReadPreferenceWeightSum(XmlNode node, SortedList assocs)
		{
			double retVal = 0;
			foreach(DictionaryEntry assoc in assocs)
			{
				String weight = (String)(assoc.Key);
				String pref = (String)(assoc.Value);
				XmlNode w = node.SelectSingleNode("p[@type='" + weight +"']");
				XmlNode p = node.SelectSingleNode("p[@type='" + pref+ "']");	
				if(w != null && p != null)
				{
					retVal += double.Parse(w.InnerText);
				}
			}
			// add in relative role weights:
			XmlNodeList edgeWeights = node.SelectNodes("edge/ep[@type='edgeWeight']");
			foreach(XmlNode edgeWeight in edgeWeights)
			{
				retVal += double.Parse(edgeWeight.InnerText);
			}			
			return retVal;
		}

		/// <summary>
		/// Maps each assoc element's requestWeight name to its requestPref name. SortedList.Add
		/// throws on a duplicate weight name, so two assoc elements that share one stop the run.
		/// </summary>
		private static SortedList ReadAssociations(XmlDocument d)
		{
			SortedList retVal = new SortedList();
			XmlNodeList possibleAssocs = d.DocumentElement.SelectNodes("/scenario/assoc");
			foreach(XmlNode assoc in possibleAssocs)
			{
				String weight = ((XmlAttribute)assoc.Attributes["requestWeight"]).InnerText;
				String pref = ((XmlAttribute)assoc.Attributes["requestPref"]).InnerText;
				retVal.Add(weight,pref);
			}
			return retVal;
		}

		/// <summary>
		/// Returns null when no node has that id, and callers do not check for this.
		/// </summary>
		private static XmlNode GetRoomOrEvent(XmlDocument d, String name)
		{
			return d.DocumentElement.SelectSingleNode("/scenario/node[@id='"+name+"']");
		}

		private static XmlNodeList GetAllAssignedEvents(XmlDocument d)
		{
			return d.DocumentElement.SelectNodes("//scenario/node/edge[@type='assignTo' or @type='fixTo']/..");
		}


		/// <summary>
		/// Clamps scores to at most 1 and maps anything below -5 to -6. So -7 becomes -6 and gives
		/// a gain factor of 7, while exactly -5 stays -5.
		/// </summary>
		public static double TruncateScore(double x)
		{
			if(x < -5)
			{
				return -6;
			}
			if(x > 1)
				return 1;
			return x;
		}

	}
}
