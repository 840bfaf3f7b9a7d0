using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace SpaceTimeMain 
{
	/// <summary>
	/// File and folder helpers. Every "../" path is relative to the process's current directory.
	/// </summary>
	internal class FileUtilities 
	{

		//CONSTANTS REQUIRED TO USE MAIL SLOTS
		//Win32
		const int   GENERIC_WRITE = 0x40000000;
		const int   FILE_SHARE_READ = 1;
		const int INVALID_HANDLE_VALUE = -1;
		const int OPEN_EXISTING = 3;
		const int FILE_ATTRIBUTE_NORMAL = 0x80;

		public struct OVERLAPPED
		{
			public int Internal;
			public int InternalHigh;
			public int Offset;
			public int OffsetHigh;
			public int hEvent;
		}




		#region Mailslot
		[DllImport("kernel32.dll")]
		public static extern int CreateFile(string lpFileName,uint dwDesiredAccess,
			int dwShareMode,int lpSecurityAttributes,
			int dwCreationDisposition,int dwFlagsAndAttributes,int hTemplateFile);


		[DllImport("kernel32.dll")]
		public static extern bool WriteFile(
			int hFile, 
			string lpBuffer, 
			int nNumberOfBytesToWrite,
			ref int lpNumberOfBytesWritten,
			ref OVERLAPPED lpOverlapped
			);

		/// <summary>
		/// Sends "stop!" to the local mailslot named spacetime.
		/// </summary>
		public static void sendDieSignalOverMailSlot()
		{
			int anInt=INVALID_HANDLE_VALUE;
			uint wfile= GENERIC_WRITE; //primarily to control the TYPE of what to do...
			int oCreation=OPEN_EXISTING;
			int sMode=FILE_SHARE_READ;
			int aFlag=FILE_ATTRIBUTE_NORMAL;

			string file="\\\\.\\mailslot\\spacetime";
			int hFile=anInt;

			// Polls every 200 ms until the mailslot can be opened. There is no upper bound, so
			// this waits until the receiver has created it.
			while (hFile==anInt)
			{
				hFile=CreateFile(file,wfile,sMode,0,oCreation,aFlag,0);				
				System.Threading.Thread.Sleep(200);
			}

			string msg="stop!";
			bool WritesSuccessful=false;
			int bytesWritten=0;
			OVERLAPPED overlap=new OVERLAPPED();

			while(!WritesSuccessful)
			{
				// With default ANSI string marshalling each character is one byte, so msg.Length
				// is the byte count. Failed writes are retried every 200 ms with no limit.
				WritesSuccessful=WriteFile (hFile, msg, msg.Length, ref bytesWritten,ref overlap);
				System.Threading.Thread.Sleep(200);
			}
		}
		#endregion Mailslot
		
		//PRECONDITION: None
		//POSTCONDITION: Returns the next file number that can be used for deltas.
		public static int getNextFileName(string myFolder, string fileBase)
		{
			//Determine the next delta file number
			string[] fileList = System.IO.Directory.GetFiles(myFolder, fileBase+"*");
			// Starting at -1 makes a folder with no matching files return 0. Gaps are never
			// refilled: with -0003 and -0007 present, 8 is returned. The text between the last '-'
			// and the last '.' of each matching name must be an integer, or Int32.Parse throws.
			int largestFileBaseNameNumber = -1;

			//Cycle through all files to find the largest name.
			foreach (string file in fileList)
			{
				//Get the filename from the path
				string fileNameRemainder = file.Replace(myFolder+"\\", "");

				//Remove the header info
				int firstDash = fileNameRemainder.LastIndexOf('-');

				//Dump the trailing '.stp'
				int deltaFirstPeriod = fileNameRemainder.LastIndexOf('.');

				//This should leave 'delta-000X'
				string deltaNumberString = fileNameRemainder.Substring(firstDash+1, deltaFirstPeriod-firstDash-1);

				//Convert to a number
				int currentDeltaNumber = Int32.Parse(deltaNumberString);

				//Update our count
				if (currentDeltaNumber>largestFileBaseNameNumber)
				{
					largestFileBaseNameNumber = currentDeltaNumber;
				}
			}

			//This had better be the lowest available number. Return it.
			return largestFileBaseNameNumber+1;
		}

		public static void backupOldWorldState()
		{
			// File.Copy without overwrite throws if the target exists; one past the highest number
			// avoids a clash.
			int newFileName = getNextFileName("../backup/", "oldworldstate-");
			//Copy the worldstate to the backup folder
			File.Copy("../db/worldstate.stp", "../backup/oldworldstate-"+padNumber(newFileName)+".stp");
		}

		public static void backupOldVendorInfo()
		{
			int newFileName = getNextFileName("../backup/", "vendors-");
			//Copy the vendor info to the backup folder
			File.Copy("../db/vendors.ord", "../backup/vendors-"+padNumber(newFileName)+".ord");
		}

		public static string padNumber(int number)
		{
			string numberString = number.ToString();
			// PadLeft never truncates: 7 becomes "0007", 12345 stays "12345".
			return numberString.PadLeft(4,'0');
		}
		
		public static string generateDeltas(string baFolder)
		{
			//Check delta folder to see that it exists.
			string myFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "Schedule Changes");
			if (!System.IO.Directory.Exists(myFolder))
			{
				System.IO.Directory.CreateDirectory(myFolder);
			}
			
			//Compute the next delta number we can use
			string MYBASE = "Planner Schedule Changes-";

			//Pass the calls to the XmlDiff utility.
			XmlDiff temporaryDifferenceUtility = new XmlDiff();
			string[] worldStates = temporaryDifferenceUtility.readFiles(@"../temp/worldstate.old", @"../db/worldstate.stp");
			temporaryDifferenceUtility.buildNameToLabelMap(worldStates[1]);

			//DONOT CHANGE THIS ORDER OF OPERATIONS WITHOUT UNDERSTANDING IT.
			string nDeltas =temporaryDifferenceUtility.generateOldDeltas(worldStates);
			string deltas =temporaryDifferenceUtility.generateNewDeltas(worldStates, false);

			// One number names the .txt, .wbe and .brf files so they pair up. It is taken from the
			// desktop folder only, so files already in baFolder play no part.
			int deltaNumber = FileUtilities.getNextFileName(myFolder, MYBASE);

			temporaryDifferenceUtility.writeFile(deltas, Path.Combine(myFolder, MYBASE)+FileUtilities.padNumber(deltaNumber)+".txt");
			temporaryDifferenceUtility.writeFile(nDeltas, Path.Combine(myFolder, MYBASE)+FileUtilities.padNumber(deltaNumber)+".wbe");
			
			XmlDiff newDifferencer = new XmlDiff();
			string[] worldStatesNew = newDifferencer.readFiles(@"../save/worldstate.original", @"../db/worldstate.stp");
			newDifferencer.buildNameToLabelMap(worldStatesNew[1]);
			// This diff compares the saved original with the current world state, not the previous
			// temp copy.
			string brfContents = newDifferencer.generateNewDeltas(worldStatesNew,true);

			//For the moment, a temporary fix is to just flag the be reports with the creation of
			baFolder = baFolder.TrimEnd(new char [] {' ', '\n', '\r'});
			if (!System.IO.Directory.Exists(baFolder))
			{
				System.IO.Directory.CreateDirectory(baFolder);
			}

			newDifferencer.writeFile(brfContents,Path.Combine(baFolder, MYBASE)+FileUtilities.padNumber(deltaNumber)+ ".brf");

			// The unscheduled list is appended after the diff is written, so the .brf ends with an
			// "Unscheduled:" line.
			appendUnassignedEvents(Path.Combine(baFolder, MYBASE)+FileUtilities.padNumber(deltaNumber)+ ".brf", "../db/worldstate.stp");
			
			// Only the .wbe path is returned.
			return Path.Combine(myFolder, MYBASE)+FileUtilities.padNumber(deltaNumber)+ ".wbe";			
		}

		private static void appendUnassignedEvents(string fileToAppendTo, string worldstateFile)
		{
			//Find all unassigned events
			Hashtable nameToLabel = new Hashtable();
			StreamReader sr = new StreamReader(worldstateFile);
			// worldstateFile already starts with "../", so "../temp/../db/worldstate.stp.temp"
			// resolves to ../db/worldstate.stp.temp. The temporary files land beside the source,
			// not in ../temp.
			StreamWriter sw = new StreamWriter("../temp/"+worldstateFile+".temp");
			string fileContents = sr.ReadToEnd();
			sr.Close();
			
			sw.WriteLine(fileContents);
			sw.Flush();
			sw.Close();

			// The label map comes from the file as read; the optimizer output is only scanned for
			// ids.
			XmlDiff.buildNameToLabelMap(fileContents, nameToLabel);

			//RUN THE OPTIMIZER ON THIS FILE-
			OptimizationUtilities.runOptimizer("../temp/"+worldstateFile+".temp", "../temp/"+worldstateFile+".temp.out", 0, 0, 0.0);

			sr = new StreamReader("../temp/"+worldstateFile+".temp.out");
			fileContents = sr.ReadToEnd();
			sr.Close();
			
			// Each quoted "grass" is traced back to the nearest preceding id="..." value. That id
			// is listed by label when the map has one, or as the raw id otherwise. Every
			// occurrence adds an entry, so duplicates are kept; ids a and b give "Unscheduled:
			// a,b".
			int startIndex = fileContents.IndexOf("\"grass\"");
			string unscheduledEvents = "";
			while (startIndex!=-1)
			{
				//Move back to find the ID tag.
				int lastStartBracket = fileContents.Substring(0, startIndex).LastIndexOf("id=\"");
				int realIDStart = lastStartBracket+"id=\"".Length;

				//Find the end of the quotes
				int nextQuote = fileContents.IndexOf("\"", realIDStart);

				string ID = fileContents.Substring(realIDStart, nextQuote-realIDStart);

				if (nameToLabel[ID]==null)
				{
					unscheduledEvents = unscheduledEvents + ID+",";
				}
				else
				{
					unscheduledEvents = unscheduledEvents + ((string)nameToLabel[ID])+",";
				}
				
				// Searching from startIndex+1 moves past the current match.
				startIndex = fileContents.IndexOf("\"grass\"", startIndex+1);
			}

			sw = new StreamWriter(fileToAppendTo,true);
			// The leading "\n" separates the list from what the file already ends with. An empty
			// list still writes "Unscheduled: ".
			sw.Write("\n");
			if (unscheduledEvents!="")
			{
				sw.WriteLine("Unscheduled: "+unscheduledEvents.Substring(0, unscheduledEvents.Length-1));
			}
			else
			{
				sw.WriteLine("Unscheduled: ");
			}
			sw.Flush();
			sw.Close();
			
			//Cleanup the temporary files
			deleteFile("../temp/"+worldstateFile+".temp");
			deleteFile("../temp/"+worldstateFile+".temp.out");
		}

		/// <summary>
		/// Replaces the first xsi:noNamespaceSchemaLocation value and the first DOCTYPE SYSTEM
		/// value; both must be present in worldState. The directory gets "/../db/" appended, so
		/// "C:/app/bin" gives "C:/app/bin/../db/scenario.xsd".
		/// </summary>
		public static string setTheSchemaLocation(string worldState, string myDirectory, bool nonLocal, string globalXSDLocation)
		{
			//Setup the scenario.dtd and scenario.xsd for the schema location and doctype
			string xsdSchemaLocation = "";
			string dtdSchemaLocation = "";

			if (!nonLocal)
			{
				dtdSchemaLocation = myDirectory+"/../db/scenario.dtd";
				xsdSchemaLocation = myDirectory+"/../db/scenario.xsd";
			}
			else
			{
				dtdSchemaLocation = globalXSDLocation+"/../db/scenario.dtd";
				xsdSchemaLocation = globalXSDLocation+"/../db/scenario.xsd";
			}

			//In file worldstate.stp, change the xsd location, change the dtd reference.
			//First, the XSD location (http://www.w3.org/2001/XMLSchema-instance:noNamespaceSchemaLocation)
			string definitionTag = "xsi:noNamespaceSchemaLocation=\"";
			string openingDefinitionTag = "\"";
			int startIndex = worldState.IndexOf(definitionTag);
			//Search from there on for the next opening quote
			int firstWrongOpeningQuote = worldState.IndexOf(openingDefinitionTag, startIndex+definitionTag.Length);
			// Text up to the opening quote is kept and the old value through its closing quote is
			// replaced. The rest is copied unchanged.
			worldState = worldState.Substring(0,startIndex+definitionTag.Length) + xsdSchemaLocation +"\""+ worldState.Substring(firstWrongOpeningQuote+1, worldState.Length - (firstWrongOpeningQuote+1));

			//Next, the DTD location.
			string definitionTag2 = "<!DOCTYPE scenario SYSTEM \"";
			string endingDefinitionTag = "\"";
			int startIndex2 = worldState.IndexOf(definitionTag2);
			//Search from there on for the next closing quote
			int firstWrongOpeningQuote2 = worldState.IndexOf(endingDefinitionTag, startIndex2+definitionTag2.Length);
			worldState = worldState.Substring(0,startIndex2+definitionTag2.Length) + dtdSchemaLocation +"\"" + worldState.Substring(firstWrongOpeningQuote2+1, worldState.Length - (firstWrongOpeningQuote2+1));
			
			return worldState;
		}

		public static void setTheSchemaLocationInFile(string fileName, string myDirectory, bool nonLocal, string globalXSDLocation)
		{
			StreamReader sr = new StreamReader(fileName);
			string fileContents = sr.ReadToEnd();
			sr.Close();

			fileContents = setTheSchemaLocation(fileContents, myDirectory, nonLocal, globalXSDLocation);

			StreamWriter sw = new StreamWriter(fileName);
			sw.Write(fileContents);
			sw.Flush();
			sw.Close();

		}

		/// <summary>
		/// For each child of the scenario element, a false markedUsable p sets that child's
		/// capacity to zero. The tracked markedUsable markers are then removed.
		/// </summary>
		public static string processAvailability(string worldState)
		{
//
//			Transform	<resourceLimit>
//							<plf>
//								<v1>1099905600</v1>
//								<v2>2</v2>
//								<v1>1099908000</v1>
//								<v2>2</v2>
//								<v1>1099917000</v1>
//								<v2>3</v2>
//								<v1>1099922400</v1>
//								<v2>3</v2>
//								<v1>1099963600</v1>
//								<v2>0</v2>
//								<v1>1099922400</v1>
//								<v2>0</v2>
//							</plf>
//						</resourceLimit>
//				TO
//						<resourceLimit>
//							<plf>
//								<v1>1099905600</v1>
//								<v2>0</v2>
//								<v1>1099908000</v1>
//								<v2>0</v2>
//								<v1>1099917000</v1>
//								<v2>0</v2>
//								<v1>1099922400</v1>
//								<v2>0</v2>
//								<v1>1099963600</v1>
//								<v2>0</v2>
//								<v1>1099922400</v1>
//								<v2>0</v2>
//							</plf>
//						</resourceLimit>
//						
//				NOTE: IF NO TAG and P is unusable then add it in.
//					


			XmlDocument doc = new XmlDocument();
			// XmlDocument drops whitespace-only nodes on load by default, so the returned XML
			// loses the input's indentation.
			doc.LoadXml(worldState);

			XmlNode rootNode = null;

			foreach(XmlNode current in doc.ChildNodes)
			{
				if (current.Name == "scenario")
				{
					rootNode = current;
				}
			}

			//Find Unusable resources
			foreach(XmlNode howPeopleChildren in rootNode.ChildNodes)
			{
				XmlNode unusable = null;
				XmlNode usable = null;
				foreach(XmlNode affectedNode in howPeopleChildren.ChildNodes)
				{
					// Every p child must carry a type attribute, or .Value is read from null. Only
					// the last marker of each value is tracked and removed.
					if (affectedNode.Name=="p" && ((XmlAttribute)(affectedNode.Attributes["type"])).Value == "markedUsable") 
					{
						// Boolean.Parse accepts only "true" or "false", ignoring case and
						// surrounding whitespace.
						bool value = Boolean.Parse(affectedNode.InnerText);
						if (!value)//unusable
						{
							unusable = affectedNode;
						}
						else
						{
							usable = affectedNode;
						}
					}				
				}

				if (unusable != null)
				{
					bool gotOne = false;
					howPeopleChildren.RemoveChild(unusable);
					//now change resourceLimits to 0
					foreach(XmlNode affectedNode in howPeopleChildren.ChildNodes)
					{
						if (affectedNode.Name=="p" && 
							((XmlAttribute)(affectedNode.Attributes["type"])).Value == "resourceLimit" 
							&& affectedNode.FirstChild!=null)
						{
							gotOne = true;
							// Only the v2 values under the first child change; v1 times are kept.
							foreach(XmlNode pointNode in affectedNode.FirstChild.ChildNodes)
							{
								if (pointNode.Name=="v2")
								{
									pointNode.InnerText = "0";
								}
							}
						}
					}

					//if not, then append one for when we couldn't find one.
					if (!gotOne)
					{
						//append one.
						string emptyCapacity = "<p type='resourceLimit'>\r\n"
							+ "\t\t\t\t\t\t\t\t\t\t\t\t\t<plf>\r\n"
							+ "\t\t\t\t\t\t\t\t\t\t\t\t\t\t<v1>1118048400</v1>\r\n"
							+ "\t\t\t\t\t\t\t\t\t\t\t\t\t\t<v2>0</v2>\r\n"
							+ "\t\t\t\t\t\t\t\t\t\t\t\t\t\t<v1>1119200400</v1>\r\n"
							+ "\t\t\t\t\t\t\t\t\t\t\t\t\t\t<v2>0</v2>\r\n"
							+ "\t\t\t\t\t\t\t\t\t\t\t\t\t</plf>\r\n"
							+ "\t\t\t\t\t\t\t\t\t\t\t\t</p>";

						// With no resourceLimit present, a fixed zero-capacity one is added; its
						// times do not come from the document.
						howPeopleChildren.InnerXml = howPeopleChildren.InnerXml + emptyCapacity;
					}

					//remove unusable nodes
					unusable = null;
				}

				if (usable != null)
				{
					howPeopleChildren.RemoveChild(usable);
				}
			}

			return doc.InnerXml;
		}

		public static void saveOriginalWorldstate()
		{
			//Remove any old worldstates...
			if (File.Exists("../save/worldstate.original"))
			{
				// File.Copy below does not overwrite, so the old copy is deleted first.
				File.Delete("../save/worldstate.original");
			}

			File.Copy("../db/worldstate.stp", "../save/worldstate.original");
		}

		public static void cleanupFolders()
		{
			// Only folders holding no files are removed.
			if (Directory.Exists("../temp") && Directory.GetFiles("../temp").Length == 0) 
			{
				Directory.Delete("../temp");
			}
			if (Directory.Exists("../debug") && Directory.GetFiles("../debug").Length == 0) 
			{
				Directory.Delete("../debug");
			}
			if (Directory.Exists("../backup") && Directory.GetFiles("../backup").Length == 0) 
			{
				Directory.Delete("../backup");
			}
			if (Directory.Exists("../save") && Directory.GetFiles("../save").Length == 0) 
			{
				Directory.Delete("../save");
			}
			if (Directory.Exists("../debug") && Directory.GetFiles("../debug").Length == 0) 
			{
				Directory.Delete("../debug");
			}
		}

		public static void createDebugFolder()
		{
			if (!Directory.Exists("../debug")) 
			{
				Directory.CreateDirectory("../debug");
			}
		}
		public static void createFolders()
		{
			if (!Directory.Exists("../temp")) 
			{
				Directory.CreateDirectory("../temp");
			}
			if (!Directory.Exists("../backup")) 
			{
				Directory.CreateDirectory("../backup");
			}
			if (!Directory.Exists("../save")) 
			{
				Directory.CreateDirectory("../save");
			}
		}

		//Removes all the temporary files generated
		public static void cleanupTempFiles()
		{
			//Delete worldstate.old
			deleteFile("../temp/worldstate.old");

			//Delete vendors.old
			deleteFile("../temp/vendors.old");

			//Delete whatIfWorld.stp
			deleteFile("../temp/whatIfWorld.stp");

			//Delete assignments.stp
			deleteFile("../temp/assignments.stp");

			//Delete whatIfAssignmentsCopy.stp
			deleteFile("../temp/whatIfAssignmentsCopy.stp");


			//Delete toBeElicitedWorldState.stp
			deleteFile("../temp/toBeElicitedWorldState.stp");

			//Delete toBeElicitedAssignments.stp
			deleteFile("../temp/toBeElicitedAssignments.stp");

			//Delete elicit.txt
			deleteFile("../temp/elicit.txt");

			//Delete elicitorStrings.txt
			deleteFile("../temp/elicitorStrings.txt");

			//Delete heuristicTempWorld.stp
			deleteFile("../temp/heuristicTempWorld.stp");

			//Delete heuristicTempAssignments.stp
			deleteFile("../temp/heuristicTempAssignments.stp");

			//Delete toBeScored.stp and toBeScoredAssn.stp
			deleteFile("../temp/toBeScored.stp");
			deleteFile("../temp/toBeScoredAssn.stp");

			//Delete sentToGUI.stp
			deleteFile("../temp/sentToGUI.stp");

			//Delete the vendorQuestions.xml file
			deleteFile("../temp/vendorQuestions.xml");
			
			//Delete the elicitorStrings.xml file
			deleteFile("../temp/elicitorStrings.xml");

			//Delete the resourceOptimizerStats.txt file
			deleteFile("../temp/resourceOptimizerStats.txt");

			//Delete the inheritedAndRuleApplied.stp file
			deleteFile("../temp/inheritedAndRuleApplied.stp");

			//Delete the talnoTixRequesterOut.stp file
			deleteFile("../temp/talnoTixRequesterOut.stp");

			//Delete the toTalnoTix.stp file
			deleteFile("../temp/toTalnoTix.stp");
		}

		//Try to delete twice before giving up.
		public static bool deleteFile(string fileName)
		{
			// Two immediate attempts with no pause between them. Returns true when the file is
			// gone or never existed, and false only when both attempts threw.
			try
			{
				if (File.Exists(fileName)) 
				{
					File.Delete(fileName);
				}
				
				return true;
			}
			catch
			{
				try
				{
					if (File.Exists(fileName)) 
					{
						File.Delete(fileName);
					}
					
					return true;
				}
				catch
				{
					return false;
				}
			}
		}
	}
}
