using System;
using System.IO;

namespace SpaceTimeMain
{
	/// <summary>
	/// Rewrites elicitor output files in place. Each line holds six bracketed fields, which are
	/// read by position.
	/// </summary>
	public class ElicitorOutputUtilities 
	{
		#region Constructor
		public ElicitorOutputUtilities() 
		{
		}
		#endregion Constructor

		/// <summary>
		/// Replaces each line's weight with a value set only by the line's position.
		/// </summary>
		public static void biasElicitorFile(string fileName, int biasWeightMin, int biasWeightMax)
		{
			StreamReader sr = new StreamReader(fileName);
			string elicitOut = sr.ReadToEnd();
			sr.Close();
			System.Collections.ArrayList queryResults = new System.Collections.ArrayList();

			if (elicitOut.Trim() == "")//dealt with prior to item being sent to server
			{
				// A blank file is left untouched.
				return;
			}

			//Chop off the final new line
			elicitOut = elicitOut.Trim();

			//Fill the Vector with our queryResults.
			string[] lines = elicitOut.Split('\n');
			foreach(string line in lines)
			{
				//The string line should be the following format:
				//[possibley][cheese][eq][18][1.00][weight]
				string lineCP = line;
				// "][" must be replaced before the lone brackets are stripped, or the field
				// boundaries would be lost. A field that itself holds a comma shifts every later
				// index.
				lineCP = lineCP.Replace("][", ",");
				lineCP = lineCP.Replace("]","");
				lineCP = lineCP.Replace("[","");
				lineCP = lineCP.Trim();
				if (lineCP == "") continue;

				// Each line needs at least six fields and a number at index 4. Otherwise parsing
				// throws before the writer is opened, and the file is left as it was.
				string [] assnArray = lineCP.Split(',');
				//The assnArray looks like: [potentialreceiver][prefvalue][roomid][assignment id][name][question type] NOTE: this is different than what was just said above
				StringGroup sg = new StringGroup(assnArray[0], assnArray[3], assnArray[2], assnArray[1], "", "", "", "", assnArray[5]);		
			
				// Double.Parse and the string concatenation on output both follow the current
				// culture.
				ObjectTuple ot = new ObjectTuple(sg, (double)Double.Parse(assnArray[4]));
				queryResults.Add(ot);
			}
			//Reinterpret

			StreamWriter sw = new StreamWriter(fileName);
			for(int ijk = 0; ijk < queryResults.Count; ijk++)
			{
				//write it to the file.
				ObjectTuple ot = (ObjectTuple)queryResults[ijk];
				StringGroup sg = (StringGroup)ot.first;
				// Weights fall linearly by position. With min 0, max 10 and 4 lines: 10, 7.5, 5,
				// 2.5. The first line gets max and none reaches min.
				double preferenceValue = (biasWeightMax - biasWeightMin) * (queryResults.Count - ijk * 1.0) / queryResults.Count + biasWeightMin;
				// The last line is written without a newline, so the rewritten file has no
				// trailing line break.
				if (ijk != queryResults.Count-1)
				{
					sw.WriteLine("["+sg.personToContact+"]["+sg.preference+"]["+sg.roomID+"]["+sg.assignmentID+"]["+preferenceValue+"]["+sg.questionType+"]");
				}
				else
				{
					sw.Write("["+sg.personToContact+"]["+sg.preference+"]["+sg.roomID+"]["+sg.assignmentID+"]["+preferenceValue+"]["+sg.questionType+"]");
				}
			}
			sw.Flush();
			sw.Close();
		}

		/// <summary>
		/// Multiplies each line's weight by biasWeight: 1.00 with biasWeight 3 is written as 3.
		/// </summary>
		public static void biasElicitorFile(string fileName, int biasWeight)
		{
			StreamReader sr = new StreamReader(fileName);
			string elicitOut = sr.ReadToEnd();
			sr.Close();
			System.Collections.ArrayList queryResults = new System.Collections.ArrayList();

			if (elicitOut.Trim() == "")//dealt with prior to item being sent to server
			{
				return;
			}

			//Chop off the final new line
			elicitOut = elicitOut.Trim();

			//Fill the Vector with our queryResults.
			string[] lines = elicitOut.Split('\n');
			foreach(string line in lines)
			{
				//The string line should be the following format:
				//[possibley][cheese][eq][18][1.00][weight]
				string lineCP = line;
				lineCP = lineCP.Replace("][", ",");
				lineCP = lineCP.Replace("]","");
				lineCP = lineCP.Replace("[","");
				lineCP = lineCP.Trim();

				if (lineCP != "")
				{
					string [] assnArray = lineCP.Split(',');
					//The assnArray looks like: [potentialreceiver][prefvalue][roomid][assignment id][name][question type] NOTE: this is different than what was just said above
					StringGroup sg = new StringGroup(assnArray[0], assnArray[3], assnArray[2], assnArray[1], "", "", "", "", assnArray[5]);		
			
					ObjectTuple ot = new ObjectTuple(sg, (double)Double.Parse(assnArray[4]));
					queryResults.Add(ot);
				}
			}
			//Reinterpret

			StreamWriter sw = new StreamWriter(fileName);
			for(int ijk = 0; ijk < queryResults.Count; ijk++)
			{
				//write it to the file.
				ObjectTuple ot = (ObjectTuple)queryResults[ijk];
				StringGroup sg = (StringGroup)ot.first;
				double preferenceValue = (double)ot.second * biasWeight;
				if (ijk != queryResults.Count-1)
				{
					sw.WriteLine("["+sg.personToContact+"]["+sg.preference+"]["+sg.roomID+"]["+sg.assignmentID+"]["+preferenceValue+"]["+sg.questionType+"]");
				}
				else
				{
					sw.Write("["+sg.personToContact+"]["+sg.preference+"]["+sg.roomID+"]["+sg.assignmentID+"]["+preferenceValue+"]["+sg.questionType+"]");
				}
			}
			sw.Flush();
			sw.Close();
		}

		/// <summary>
		/// Merges the elicitor output in fileName with the optional search output in
		/// searchElicitOut, then overwrites fileName with at most noOfQuestions lines.
		/// </summary>
		public static void unifyElicitorOutput(string  fileName, int noOfQuestions, string searchElicitOut, bool debugModeON)
		{
			System.Collections.ArrayList queryResults = new System.Collections.ArrayList();
			System.Collections.ArrayList searchResults = new System.Collections.ArrayList();

			//No elicitor may have written a list
			StreamReader sr;
			string elicitOut = "";
			if (File.Exists(fileName))
			{
				sr = new StreamReader(fileName);
				elicitOut = sr.ReadToEnd();
				sr.Close();
			}
			
			//Chop off the final new line
			elicitOut = elicitOut.Trim();

			//Handle the search elicitor output, if it is to be used in the first place
			if (File.Exists(searchElicitOut))
			{
				sr = new StreamReader(searchElicitOut);
				string searchOut = sr.ReadToEnd();
				sr.Close();
			
				//Chop off the final new line
				searchOut = searchOut.Trim();

				if (searchOut!="")
				{
					//Fill the Vector with our queryResults.
					string[] lines = searchOut.Split('\n');
					foreach(string line in lines)
					{
						//The string line should be the following format:
						//[possibley][cheese][eq][18][1.00][weight]
						string lineCP = line.Trim();
						if (lineCP!="")
						{
							lineCP = lineCP.Replace("][", ",");
							lineCP = lineCP.Replace("]","");
							lineCP = lineCP.Replace("[","");

							string [] assnArray = lineCP.Split(',');
							//The assnArray looks like: [potentialreceiver][prefvalue][roomid][assignment id][name][question type] NOTE: this is different than what was just said above
							StringGroup sg = new StringGroup(assnArray[0], assnArray[3], assnArray[2], assnArray[1], "", "", "", "", assnArray[5]);		
			
							ObjectTuple ot = new ObjectTuple(sg, (double)Double.Parse(assnArray[4]));
							searchResults = insertToSearchOutputList(ot, searchResults);
						}
					}
				}
			}
			// end handling the search elicitor output... Woohooo!			

			if (elicitOut == "")//dealt with prior to item being sent to server
			{
				// If the main file is missing or blank, the method returns before writing, so
				// search output alone never reaches fileName.
				return;
			}

			// The debug copy overwrites ../debug/elicitorTesting.txt on every call, and that
			// folder must already exist.
			if (debugModeON)
			{
				//STREAM TO TEXT WINDOW, TEST
				StreamWriter sw = new StreamWriter("../debug/elicitorTesting.txt");
				sw.WriteLine("****");
				sw.Write(elicitOut);
				sw.WriteLine("****");
				sw.Flush();
				sw.Close();
			}

			//Fill the Vector with our queryResults.
			string[] lines2 = elicitOut.Split('\n');
			foreach(string line in lines2)
			{
				//The string line should be the following format:
				//[possibley][cheese][eq][18][1.00][weight]
				string lineCP = line;
				lineCP = lineCP.Trim();
				if (lineCP!="")
				{
					lineCP = lineCP.Replace("][", ",");
					lineCP = lineCP.Replace("]","");
					lineCP = lineCP.Replace("[","");

					string [] assnArray = lineCP.Split(',');
					//The assnArray looks like: [potentialreceiver][prefvalue][roomid][assignment id][name][question type] NOTE: this is different than what was just said above
					StringGroup sg = new StringGroup(assnArray[0], assnArray[3], assnArray[2], assnArray[1], "", "", "", "", assnArray[5]);		
			
					ObjectTuple ot = new ObjectTuple(sg, (double)Double.Parse(assnArray[4]));
					// An entry matching any search entry is dropped here, so the search output
					// takes precedence over the elicitor output for that entry.
					queryResults = insertToQueryList(ot, queryResults, searchResults);
				}
			}
			//Reinterpret

			StreamWriter sw2 = new StreamWriter(fileName);
			//Perform A Sort
			queryResults.Sort(new SecondNumberObjectTupleSort());
			//Output top X query results, where X is the question count.
			for(int ijk = 0; ijk < System.Math.Min(queryResults.Count + searchResults.Count, noOfQuestions); ijk++)
			{
				//write it to the file.
				if (ijk < searchResults.Count)
				{
					// Search entries are written first, in file order and unsorted; sorted query
					// entries fill the rest up to noOfQuestions. With 2 search and 5 query entries
					// and noOfQuestions 4, the file gets both search entries and the first 2 query
					// entries.
					ObjectTuple ot = (ObjectTuple)searchResults[ijk];
					StringGroup sg = (StringGroup)ot.first;
					double preferenceValue = (double)ot.second;
					if (ijk != System.Math.Min(queryResults.Count + searchResults.Count, noOfQuestions)-1)
					{
						sw2.WriteLine("["+sg.personToContact+"]["+sg.preference+"]["+sg.roomID+"]["+sg.assignmentID+"]["+preferenceValue+"]["+sg.questionType+"]");
					}
					else
					{
						sw2.Write("["+sg.personToContact+"]["+sg.preference+"]["+sg.roomID+"]["+sg.assignmentID+"]["+preferenceValue+"]["+sg.questionType+"]");
					}
				}
				else
				{
					// Query entries are indexed after the search entries, so ijk -
					// searchResults.Count starts at 0.
					ObjectTuple ot = (ObjectTuple)queryResults[ijk - searchResults.Count];
					StringGroup sg = (StringGroup)ot.first;
					double preferenceValue = (double)ot.second;
					if (ijk != System.Math.Min(queryResults.Count + searchResults.Count, noOfQuestions)-1)
					{
						sw2.WriteLine("["+sg.personToContact+"]["+sg.preference+"]["+sg.roomID+"]["+sg.assignmentID+"]["+preferenceValue+"]["+sg.questionType+"]");
					}
					else
					{
						sw2.Write("["+sg.personToContact+"]["+sg.preference+"]["+sg.roomID+"]["+sg.assignmentID+"]["+preferenceValue+"]["+sg.questionType+"]");
					}
				}
			}
			sw2.Flush();
			sw2.Close();
		}
		
		private static System.Collections.ArrayList insertToSearchOutputList(ObjectTuple ot, System.Collections.ArrayList searchList)
		{
			// An empty search list means the search-match check never drops anything, so search
			// entries only merge among themselves.
			return insertToQueryList(ot, searchList, new System.Collections.ArrayList(1));
		}

		/// <summary>
		/// Merges one parsed entry into queryList and returns the list to use from then on. An
		/// entry with roomID "grass", or one that matches a search entry on person, room,
		/// preference and question type, is dropped, and the same list instance comes back.
		/// Otherwise a new list keeps the old order, and an entry that merged with nothing goes at
		/// the end.
		/// </summary>
		private static System.Collections.ArrayList insertToQueryList(ObjectTuple ot, System.Collections.ArrayList queryList, System.Collections.ArrayList searchList)
		{
			StringGroup sg = (StringGroup)ot.first;
			if (sg.roomID=="grass")
			{
				return queryList;
			}
			double newValue = (double)ot.second;
			System.Collections.ArrayList newList = new System.Collections.ArrayList(queryList.Count);
			if (Double.IsNaN(newValue))
			{
				// NaN counts as zero when it is added into an existing entry.
				newValue = 0.0;
			}

			for(int c = 0; c < searchList.Count; c++)
			{
				ObjectTuple searchOT = (ObjectTuple)searchList[c];
				StringGroup searchStringGroup = (StringGroup)searchOT.first;
				if (searchStringGroup.personToContact == sg.personToContact
					&& searchStringGroup.roomID == sg.roomID
					&& searchStringGroup.preference == sg.preference
					&& searchStringGroup.questionType == sg.questionType
					)
				{
					return queryList;
				}
			}

			if (sg.personToContact == "Administrator")
			{
				bool unionPerformed = false;
				for(int c = 0; c < queryList.Count; c++)
				{
					ObjectTuple otemp = (ObjectTuple)queryList[c];
					StringGroup sgtemp = (StringGroup)otemp.first;
					double dtemp = (double)otemp.second;
					if (sgtemp.personToContact == "Administrator" 
						&& sgtemp.roomID == sg.roomID
						&& sgtemp.preference == sg.preference)
					{
						// Values add: an existing 0.5 merged with a new 0.25 becomes 0.75, and
						// assignmentID becomes "multi".
						dtemp += newValue;
						otemp.second = dtemp;
						sgtemp.assignmentID = "multi";
						otemp.first = sgtemp;
						newList.Add(otemp);
						unionPerformed = true;
					}
					else
					{
						newList.Add(otemp);
					}
				}
				if (!unionPerformed)
				{
					newList.Add(ot);
				}
			}
			else if(sg.preference == "userimportance")
			{
				bool unionPerformed = false;
				for(int c = 0; c < queryList.Count; c++)
				{
					ObjectTuple otemp = (ObjectTuple)queryList[c];
					StringGroup sgtemp = (StringGroup)otemp.first;
					double dtemp = (double)otemp.second;
					// Only the person is compared here, so a "userimportance" entry folds into any
					// entry for that person whatever its preference.
					if (sgtemp.personToContact == sg.personToContact)
					{
						dtemp += newValue;
						otemp.second = dtemp;
						sgtemp.assignmentID = "multi";
						otemp.first = sgtemp;
						newList.Add(otemp);
						unionPerformed = true;
					}
					else
					{
						newList.Add(otemp);
					}
				}
				if (!unionPerformed)
				{
					newList.Add(ot);
				}
			}
			else if(sg.preference == "request")
			{
				bool unionPerformed = false;
				for(int c = 0; c < queryList.Count; c++)
				{
					ObjectTuple otemp = (ObjectTuple)queryList[c];
					StringGroup sgtemp = (StringGroup)otemp.first;
					double dtemp = (double)otemp.second;
					if (sgtemp.personToContact == sg.personToContact
						&& sgtemp.assignmentID == sg.assignmentID
						&& sgtemp.preference == sg.preference 
						&& sgtemp.questionType == sg.questionType
						&& sgtemp.questionType == "weight")
					{
						dtemp += newValue;
						otemp.second = dtemp;
						sgtemp.roomID = "multi";
						otemp.first = sgtemp;
						newList.Add(otemp);
						unionPerformed = true;
					}
					else
					{
						newList.Add(otemp);
					}
				}
				if (!unionPerformed)
				{
					newList.Add(ot);
				}
			}
			else
			{
				bool unionPerformed = false;
				for(int c = 0; c < queryList.Count; c++)
				{
					ObjectTuple otemp = (ObjectTuple)queryList[c];
					StringGroup sgtemp = (StringGroup)otemp.first;
					double dtemp = (double)otemp.second;
					if (sgtemp.personToContact == sg.personToContact
						&& sgtemp.roomID == sg.roomID
						&& sgtemp.preference == sg.preference
						&& (sgtemp.assignmentID == sg.assignmentID || sgtemp.assignmentID == "multi" || sg.assignmentID == "multi"))
					{
						dtemp += newValue;
						otemp.second = dtemp;
						otemp.first = sgtemp;
						newList.Add(otemp);
						unionPerformed = true;
					}
					else
					{
						newList.Add(otemp);
					}
				}
				if (!unionPerformed)
				{
					newList.Add(ot);
				}
			}
			return newList;
		}
	}
}
