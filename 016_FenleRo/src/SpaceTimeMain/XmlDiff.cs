/*
 * Compares two XML schedule documents and turns their differences into text. readFiles loads both
 * documents into a two-element array, old first and new second. generateNewDeltas or
 * generateOldDeltas then parses each document into a table that maps an element id to its start,
 * duration, room and label, and reports entries that vanished, appeared or changed start, duration
 * or room. writeFile saves the result line by line. For the WbE output to show room labels instead
 * of room names, buildNameToLabelMap must fill nameToLabelMap before generateOldDeltas runs,
 * because each NodeInfoWbe copies the map when it is built.
 */
namespace SpaceTimeMain
{
  using System;
  using System.Collections;
  using System.IO;
  using System.Xml;

  class XmlDiff
  {
		/// <summary>
		/// Maps an element's id attribute to the inner XML of its type="label" child. It is filled
		/// by buildNameToLabelMap and copied into every NodeInfoWbe to translate room names.
		/// </summary>
		public Hashtable nameToLabelMap = new Hashtable();

		/// <summary>
		/// Returns the whole text of oldfile at index 0 and of newfile at index 1, which is the
		/// order both delta methods expect.
		/// </summary>
		public string[] readFiles(string oldfile, string newfile) 
		{
			string[] results = new String[2];
			string oldFile = "";
			string newFile = "";
			StreamReader file;

			file = new StreamReader(oldfile);
			oldFile = file.ReadToEnd();
			file.Close();

			file = new StreamReader(newfile);
			newFile = file.ReadToEnd();

			results[0] = oldFile;
			results[1] = newFile;
      file.Close();
      
			return results;
		}

		/// <summary>
		/// The flag only chooses the console message; both cases produce the same human-readable
		/// output.
		/// </summary>
		public string generateNewDeltas(string[] fileContents, bool briefing) {
			if (briefing) 
			{
				Console.WriteLine("Generating the diff file for the Briefing Assistant.");
			} 
			else 
			{
				Console.WriteLine("Generating the diff file in Human readable format.");
			}

			return generateNewDeltas(fileContents);
		}

		/// <summary>
		/// Returns null unless exactly two strings are given. Entries are keyed by element id, so
		/// an element counts as the same one in both versions only if its id is unchanged.
		/// </summary>
		public string generateNewDeltas(string[] fileContents)
		{
			if (fileContents.Length != 2)
			{
				Console.WriteLine("Incorrect number of strings to process.");
				return null;
			}

			string results = "";
			ArrayList inserts = new ArrayList();
			ArrayList deletions = new ArrayList();
			ArrayList stMods = new ArrayList();

			// Each table holds only top-level elements that carry an assignTo or fixTo child, so
			// unscheduled elements never show up as deletions or insertions.
			Hashtable oldAssignedNodes = allAssignedNodes(fileContents[0]);
			Hashtable newAssignedNodes = allAssignedNodes(fileContents[1]);

			// first, iterate through the old nodes to find deletions and STs
			IEnumerator iter = oldAssignedNodes.Keys.GetEnumerator();
			while(iter.MoveNext())
			{
				string key = (string) iter.Current;
				NodeInfo oldNode = (NodeInfo) oldAssignedNodes[key];
				NodeInfo newNode = (NodeInfo) newAssignedNodes[key];
				// newNode is null when the key is missing, but it is only used in the branch where
				// the key is present.
				if (!newAssignedNodes.ContainsKey(key))
				{
					deletions.Add("DELETE: " + oldNode.ToString() + "\n");
				}
				else if (((NodeInfo)newAssignedNodes[key]).start != 
					((NodeInfo)oldAssignedNodes[key]).start ||
					((NodeInfo)newAssignedNodes[key]).duration != ((NodeInfo)oldAssignedNodes[key]).duration ||
					((NodeInfo)newAssignedNodes[key]).room != ((NodeInfo)oldAssignedNodes[key]).room)
				{
					// A change is reported only for start, duration or room; a label that changed
					// on its own is ignored.
					stMods.Add("CHANGE: " + oldNode.ToString() + "\nTO:     " + newNode.ToString() + "\n");
				}
			}

			// second, iterate through the new nodes to find insertions
			iter = newAssignedNodes.Keys.GetEnumerator();
			while(iter.MoveNext())
			{
				string key = (string) iter.Current;
				NodeInfo newNode = (NodeInfo) newAssignedNodes[key];
				if (!oldAssignedNodes.Contains(key))
				{
					inserts.Add("INSERT: " + newNode.ToString() + "\n");
				}
			}

			// Every entry is followed by a "---" line and the output opens with one, so even an
			// empty diff returns a single separator. Groups come out as deletions, then
			// insertions, then changes, but Hashtable enumeration order is unspecified, so order
			// within a group can vary.
			results += "---\n";
			for (int i = 0; i < deletions.Count; i++)
			{
				results += deletions[i];
				results += "---\n";
			}
			for (int i = 0; i < inserts.Count; i++)
			{
				results += inserts[i];
				results += "---\n";
			}
			for (int i = 0; i < stMods.Count; i++)
			{
				results += stMods[i];
				results += "---\n";
			}
		
			return results;
		}

		/// <summary>
		/// Unlike the readable diff, a wrong argument count yields an empty string rather than
		/// null. Rooms are printed through nameToLabelMap, so that map should be built first.
		/// </summary>
		public string generateOldDeltas(string[] fileContents)
		{
			Console.WriteLine("Generating WbE delta file.");
			if (fileContents.Length != 2)
			{
				Console.WriteLine("Incorrect number of strings to process.");
				return "";
			}

			string results = "";
			ArrayList editions = new ArrayList();
			ArrayList nop = new ArrayList();
			ArrayList deletions = new ArrayList();
			Hashtable oldAssignedNodes = allAssignedNodesWbe(fileContents[0]);
			Hashtable newAssignedNodes = allAssignedNodesWbe(fileContents[1]);

			// first, iterate through the old nodes to find deletions and STs
			IEnumerator iter = oldAssignedNodes.Keys.GetEnumerator();
			while(iter.MoveNext())
			{
				string key = (string) iter.Current;
				NodeInfoWbe oldNode = (NodeInfoWbe) oldAssignedNodes[key];
				NodeInfoWbe newNode = (NodeInfoWbe) newAssignedNodes[key];
				if (!newAssignedNodes.ContainsKey(key))
				{
					// A removed entry is written as an edit that moves its label to the 1970-01-01
					// epoch with zero start and duration and the literal room text, rather than as
					// a delete command.
					deletions.Add("EDIT, " + oldNode.label + ", 1970-01-01, 00:00:00, 00:00:00, grass\n");
				}
				else
				{
					if (((NodeInfoWbe)newAssignedNodes[key]).start != ((NodeInfoWbe)oldAssignedNodes[key]).start ||
						((NodeInfoWbe)newAssignedNodes[key]).duration != ((NodeInfoWbe)oldAssignedNodes[key]).duration ||
						((NodeInfoWbe)newAssignedNodes[key]).room != ((NodeInfoWbe)oldAssignedNodes[key]).room)
					{
						// Changed entries are printed with their new values only.
						editions.Add("EDIT, " + newNode.ToString() + "\n");
					}
				}
			}

			// second, iterate through the new nodes to find insertions
			iter = newAssignedNodes.Keys.GetEnumerator();
			while(iter.MoveNext())
			{
				string key = (string) iter.Current;
				NodeInfoWbe newNode = (NodeInfoWbe) newAssignedNodes[key];
				// New entries use the same EDIT form as changed ones, so the two cannot be told
				// apart in the output.
				if (!oldAssignedNodes.Contains(key))
				{
					// for deltas, we shouldn't add insertions -- we should be able to just 
					// edit an already inserted event
					editions.Add("EDIT, " + newNode.ToString() + "\n");
				}
			}

			for (int i = 0; i < nop.Count; i++)
			{
				results += nop[i];
			}
			// Edits are written before the removals, with no separators; each entry already ends
			// in a newline.
			for (int i = 0; i < editions.Count; i++)
			{
				results += editions[i];
			}
			for (int i = 0; i < deletions.Count; i++)
			{
				results += deletions[i];
			}
			return results;
		}

		/// <summary>
		/// Only top-level elements whose inner XML contains the text "p type" are scanned. This is
		/// a plain substring test, not an attribute check.
		/// </summary>
		public static void buildNameToLabelMap(string fileContents, Hashtable nameToLabelMap)
    {
      XmlDocument doc = new XmlDocument();
      doc.XmlResolver = null;
      doc.LoadXml(fileContents);

      IEnumerator preIter = doc.DocumentElement.GetEnumerator();
      while (preIter.MoveNext())
      {
        XmlNode node = (XmlNode) preIter.Current;

        if (node.InnerXml.IndexOf("p type") > -1)
        {
          if (node.Attributes != null)
          {
            // find the actual XML node!
            string nameNode = node.Attributes.GetNamedItem("id").Value;
            // GetNamedItem returns null when there is no id attribute, so reading its Value above
            // throws for such an element.
            IEnumerator tmpIter = node.GetEnumerator();
            while(tmpIter.MoveNext()) 
            {
              XmlNode current = (XmlNode) tmpIter.Current;
              if (current.Attributes != null) 
              {
                XmlNode label = current.Attributes.GetNamedItem("type");
                if (label != null && label.Value.Equals("label"))
                {
                  string labelNode = current.InnerXml;
                  // Hashtable.Add throws on a duplicate key, so an element with two label
                  // children, or filling the same map twice, raises an exception.
                  nameToLabelMap.Add(nameNode, labelNode);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Fills the instance map used later by allAssignedNodesWbe; calling it again on the same
    /// document throws on the first repeated id.
    /// </summary>
    public void buildNameToLabelMap(string fileContents)
    {
      buildNameToLabelMap(fileContents, nameToLabelMap);
    }

		private static Hashtable allAssignedNodes(string fileContents)
		{
			Hashtable map = new Hashtable();
			XmlDocument doc = new XmlDocument();
			string fidelity = "", label = "";
      int start = 0, duration = 0;
			doc.XmlResolver = null;
			doc.LoadXml(fileContents);

			IEnumerator preIter = doc.DocumentElement.GetEnumerator();
			while (preIter.MoveNext())
			{
				XmlNode node = (XmlNode) preIter.Current;

        // The substring test also matches these words anywhere in the inner text. An element
        // passes this check even if no child actually has type assignTo or fixTo, in which case it
        // is stored with zero start and duration.
        if (node.InnerXml.IndexOf("assignTo") > -1 || node.InnerXml.IndexOf("fixTo") > -1)
        {
          if (node.Attributes != null)
          {
            // find the actual XML node!
            string nameNode = node.Attributes.GetNamedItem("id").Value;
            IEnumerator tmpIter = node.GetEnumerator();
            while(tmpIter.MoveNext()) 
            {
              XmlNode current = (XmlNode) tmpIter.Current;
              if (current.Attributes != null) 
              {
                XmlNode labelAtt = current.Attributes.GetNamedItem("type");
                if (labelAtt != null && labelAtt.Value.Equals("label"))
                {
                  label = current.InnerXml;
                }

                // The "to" attribute becomes the room. If several assignTo or fixTo children
                // exist, the last one that has a "to" attribute wins.
                if (labelAtt != null && (labelAtt.Value.Equals("assignTo") || labelAtt.Value.Equals("fixTo")))
                {
                  if (current.Attributes.GetNamedItem("to") != null)
                  {
                    fidelity = current.Attributes.GetNamedItem("to").Value;  
                    IEnumerator lastIter = current.GetEnumerator();
                    while(lastIter.MoveNext())
                    {
                      XmlNode more = (XmlNode) lastIter.Current;

                      if (more.Attributes != null)
                      {
                        for (int i = 0; i < more.Attributes.Count; i++)
                        {
                          // Any attribute whose value matches is accepted, not only one named
                          // type. int.Parse throws a FormatException if the inner XML is not a
                          // plain integer.
                          if (more.Attributes.Item(i).Value.Equals("assignedStart") || more.Attributes.Item(i).Value.Equals("fixedStart"))
                          {
                            start = int.Parse(more.InnerXml);
                          }
                          if (more.Attributes.Item(i).Value.Equals("assignedDuration") ||more.Attributes.Item(i).Value.Equals("fixedDuration"))
                          {
                            duration = int.Parse(more.InnerXml);
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
            
            // Add throws if two top-level elements share an id.
            map.Add(nameNode, new NodeInfo(start, duration, fidelity, label));
            // Reset so values from this element do not carry into the next one.
            fidelity = ""; label = "";
            start = 0; duration = 0;
          }
        }       
			}

			return map;
		}
    
		/// <summary>
		/// Same walk as allAssignedNodes but builds NodeInfoWbe records. It is an instance method
		/// because it needs nameToLabelMap.
		/// </summary>
		private Hashtable allAssignedNodesWbe(string fileContents)
		{
			Hashtable map = new Hashtable();
			XmlDocument doc = new XmlDocument();
			string fidelity = "", label = "";
			int start = 0, duration = 0;
			doc.XmlResolver = null;
			doc.LoadXml(fileContents);

			IEnumerator preIter = doc.DocumentElement.GetEnumerator();
			while (preIter.MoveNext())
			{
				XmlNode node = (XmlNode) preIter.Current;

				if (node.InnerXml.IndexOf("assignTo") > -1 || node.InnerXml.IndexOf("fixTo") > -1)
				{
					if (node.Attributes != null)
					{
						// find the actual XML node!
						string nameNode = node.Attributes.GetNamedItem("id").Value;
						IEnumerator tmpIter = node.GetEnumerator();
						while(tmpIter.MoveNext()) 
						{
							XmlNode current = (XmlNode) tmpIter.Current;
							if (current.Attributes != null) 
							{
								XmlNode labelAtt = current.Attributes.GetNamedItem("type");
								if (labelAtt != null && labelAtt.Value.Equals("label"))
								{
									label = current.InnerXml;
								}
              }
                
              if (current.Attributes != null)
              {
                XmlNode labelAtt = current.Attributes.GetNamedItem("type");
                if (labelAtt != null && (labelAtt.Value.Equals("assignTo") || labelAtt.Value.Equals("fixTo")))
                {
                  if (current.Attributes.GetNamedItem("to") != null)
                  {
                    fidelity = current.Attributes.GetNamedItem("to").Value;
                    IEnumerator lastIter = current.GetEnumerator();
                    while(lastIter.MoveNext())
                    {
                      XmlNode more = (XmlNode) lastIter.Current;

                      if (more.Attributes != null)
                      {
                        for (int i = 0; i < more.Attributes.Count; i++)
                        {
                          if (more.Attributes.Item(i).Value.Equals("assignedStart") || more.Attributes.Item(i).Value.Equals("fixedStart"))
                          {
                            start = int.Parse(more.InnerXml);
                          }
                          if (more.Attributes.Item(i).Value.Equals("assignedDuration") ||more.Attributes.Item(i).Value.Equals("fixedDuration"))
                          {
                            duration = int.Parse(more.InnerXml);
                          }
                        }
                      }
                    }                      
                  }
                }
              }
						}

						// The map is copied here, so labels added after this call do not reach the
						// record.
						map.Add(nameNode, new NodeInfoWbe(start, duration, fidelity, label, nameToLabelMap));
						fidelity = ""; label = "";
						start = 0; duration = 0;
					}
				}       
			}

			return map;
		}

		/// <summary>
		/// Because WriteLine appends the platform newline, "\n" endings become native line endings.
		/// A result ending in "\n" gains a final empty line: "a\nb\n" splits into "a", "b" and ""
		/// and writes three lines.
		/// </summary>
		public void writeFile(string result, string fileToWrite)
		{
			StreamWriter sw = new StreamWriter(fileToWrite);
			string[] lines = result.Split('\n');
			int len = lines.Length;
			for (int i = 0; i < len; i++)
			{
				sw.WriteLine(lines[i]);
			}
			sw.Flush();
			sw.Close();
		}
		
		#region internal classes

		/// <summary>
		/// Holds one scheduled element for the readable diff. start is in seconds from 1970-01-01,
		/// duration is in seconds, and room holds the assignTo or fixTo target.
		/// </summary>
		public class NodeInfo
		{
			public int start = 0;
			public int duration = 0;
			public string room;
			public string label;
			
			public NodeInfo()
			{
				this.start = this.duration = 0;
				this.room = "";
			}

			public NodeInfo(int start, int duration, string room, string label)
			{
				this.start = start;
				this.duration = duration;
				this.room = room;
				this.label = label;
			}

			/// <summary>
			/// Renders the date, a 12-hour start and end time, the room and the label. For example,
			/// start 50400 and duration 5400 give "01/01/1970, 2:00pm - 3:30pm, room, label". Only
			/// the start date is shown, even when the end falls on the next day.
			/// </summary>
			public override string ToString()
			{
				DateTime time = new DateTime(1970, 1, 1, 0, 0, 0);
				DateTime secs = new DateTime(1970, 1, 1, 0, 0, 0);
				
				time = time.AddSeconds(start);
				secs = secs.AddSeconds(start);

				string date, starttime, endtime;
				int sHour, sMin, eHour, eMin;
				bool startpm, endpm;

				// secs becomes the end time, start plus duration; time stays at the start.
				secs = secs.AddSeconds(duration);

				sHour = time.Hour;
				sMin = time.Minute;
				eHour = secs.Hour;
				eMin = secs.Minute;

				startpm = endpm = false;
				// Converts to a 12-hour clock: 0 becomes 12am, 12 becomes 12pm (12 - 12 = 0, then
				// 0 becomes 12), and 23 becomes 11pm.
				if (sHour >= 12)
				{
					sHour -= 12;
					startpm = true;
				}
				if (sHour == 0)
				{
					sHour = 12;
				}
				if (eHour >= 12)
				{
					eHour -= 12;
					endpm = true;
				}
				if (eHour == 0)
				{
					eHour = 12;
				}

				// Month and day are zero-padded, but hours are not; minutes are padded, so 14:05
				// becomes "2:05pm".
				date = intToString(time.Month) + "/" + intToString(time.Day) + "/" + intToString(time.Year);
				starttime = "" + sHour + ":" + intToString(sMin);
				if (startpm)
					starttime += "pm";
				else
					starttime += "am";
				endtime = "" + eHour + ":" + intToString(eMin);
				if (endpm)
					endtime += "pm";
				else
					endtime += "am";

				return date + ", " + starttime + " - " + endtime + ", " + room + ", " + label;
			}

			/// <summary>
			/// Pads values below 10 with one leading zero, so 7 becomes "07" and 12 stays "12".
			/// </summary>
			private string intToString(int num)
			{
				if (num < 10)
					return "0" + num.ToString();
				else
					return num.ToString();
			}
		}

		/// <summary>
		/// Record for the WbE delta format. It has the same fields as NodeInfo plus its own copy of
		/// the name-to-label map, which it uses to print rooms.
		/// </summary>
		public class NodeInfoWbe
		{
			public int start = 0;
			public int duration = 0;
			public string room;
			public string label;
			private Hashtable nameLabelMap = new Hashtable();
			
			public NodeInfoWbe(Hashtable table)
			{
				this.start = this.duration = 0;
				this.room = "";
				// The Hashtable(IDictionary) constructor copies the entries, so each record keeps
				// a snapshot of the map.
				nameLabelMap = new Hashtable(table);
			}

			public NodeInfoWbe(int start, int duration, string room, string label, Hashtable table)
			{
				this.start = start;
				this.duration = duration;
				this.room = room;
				this.label = label;
				nameLabelMap = new Hashtable(table);
			}

			/// <summary>
			/// Produces "label, YYYY-MM-DD, HH:MM:SS, duration, room". For example, start 50400 and
			/// duration 5400 give "label, 1970-01-01, 14:00:00, 01:30:00, room".
			/// </summary>
			public override string ToString()
			{
				DateTime time = new DateTime(1970, 1, 1, 0, 0, 0);
				DateTime secs = new DateTime(1970, 1, 1, 0, 0, 0);
				
				time = time.AddSeconds(start);
				secs = secs.AddSeconds(start);

				string date, starttime, endtime;
				String roomLabel;
				secs = secs.AddSeconds(duration);

        // TotalHours is cast to int so durations of a day or more keep counting hours: 90000
        // seconds gives "25:00:00" instead of rolling over.
        TimeSpan tSpan = new TimeSpan(0, 0, 0, duration, 0);
				// DateTime.AddSeconds treats start as seconds from a 1970 DateTime with no time
				// zone applied, so the printed clock time is the raw offset.
				date = intToString(time.Year) + "-" + intToString(time.Month) + "-" + intToString(time.Day);
				starttime = intToString(time.Hour) + ":" + intToString(time.Minute) + 
          ":" + intToString(time.Second);
				endtime = intToString(secs.Hour) + ":" + intToString(secs.Minute);
        // look up the room in the nameLabelMap
        // if found, print its label, otherwise, print the name
        roomLabel = (string) nameLabelMap[room];
        if (roomLabel == null) // not there?
        {
          roomLabel = room;
        }
				// The room is printed as its label when the map has one, and otherwise as the room
				// name itself.
				return label + ", " + date + ", " + starttime + 
          ", " + intToString((int) tSpan.TotalHours) + ":" + intToString(tSpan.Minutes) + ":" + intToString(tSpan.Seconds) +
          ", " + roomLabel;
      }

			private string intToString(int num)
			{
				if (num < 10)
					return "0" + num.ToString();
				else
					return num.ToString();
			}
		}
		#endregion
	}
}
