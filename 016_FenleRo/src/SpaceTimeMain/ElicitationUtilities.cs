/*
 * Drives external elicitor and optimizer programs by exchanging temp files under ../temp. World
 * states are written to disk, the executables run on them, and each run's elicit.txt output is
 * appended to elicitationList.txt. The heuristic path first does one run with every assignment
 * locked and weights that output. It then reruns the optimizer and elicitor with different seeds.
 * unifyElicitationLists has to come after those runs: it merges the accumulated list, installs it
 * as elicit.txt and turns it into sentences.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using SpaceTime.DataModel;

namespace SpaceTimeMain
{
	internal class ElicitationUtilities
	{

		/// <summary>
		/// Writes the world state to a temp file and launches SearchElicitor.exe with positional
		/// arguments, so their order must match what that program expects. Batch and fast mode
		/// differ only in the evaluation count, evaluation time, utility ratio and improvement
		/// time. The min/high utilities, optTime, the literal 1 and optSteps are shared.
		/// </summary>
		public static void runSearchElicitor(Parameters param, String worldstateString, String questionsList, String fileOut, bool batchMode)
		{
			Console.WriteLine("Running Search Elicitor...");
			String fileName = "../temp/toBeElicitedWorldState.stp";
            StreamWriter wsFile = new StreamWriter(fileName);
            // Rewrites the ">Bool<" tag to lower case in the text the search elicitor reads.
            wsFile.WriteLine(worldstateString.Replace(">Bool<", ">bool<"));
            wsFile.Flush();
            wsFile.Close();
            ProcessStartInfo EPI = new ProcessStartInfo();
			EPI.WindowStyle = ProcessWindowStyle.Minimized;
            EPI.FileName = "../elicitor/SearchElicitor.exe";
			EPI.WorkingDirectory = "../elicitor";
			EPI.Arguments = fileName + " " + questionsList + " " + fileOut + " ";
			if (batchMode)
			{
                EPI.Arguments += param.batchQuestEvalNum + " " + param.batchQuestEvalTime + " " + param.minSearchUtil +" " + param.highSearchUtil + " " + param.batchUtilRatio + " " + param.batchImpTime + " " + param.optTime + " 1 " + param.optSteps;
				
			}
			else
			{
                EPI.Arguments += param.fastQuestEvalNum + " " + param.fastQuestEvalTime + " " + param.minSearchUtil +" " + param.highSearchUtil + " " + param.fastUtilRatio + " " + param.fastImpTime + " " + param.optTime + " 1 " + param.optSteps;
				
			}
			
			ProcessStarter.runApplication(EPI, "Search elicitor");
		}

        /// <summary>
        /// The locked run inside doElicitationWithoutChangingAssignments happens even when
        /// noAlternativeSchedules is 0. With noAlternativeSchedules = 3, that locked run plus two
        /// seeded runs (i = 0 and i = 1) give the three starting points announced below.
        /// </summary>
        public static void runHeuristicElicitor(String worldstateString, Parameters param, int seed)
		{
			doElicitationWithoutChangingAssignments(worldstateString, param);
            // Overwrites the locked world state written by the call above, so the seeded runs
            // below may change assignments.
            StreamWriter worldStateFile = new StreamWriter("../temp/toBeElicitedWorldState.stp");
			worldStateFile.WriteLine(worldstateString);
			worldStateFile.Flush();
			worldStateFile.Close();
				if (param.noAlternativeSchedules>0)
				{
				
				
				Console.WriteLine("Running heuristic elicitor with " + param.noAlternativeSchedules + " different starting points.");
				var t1 = DateTime.Now; //start time
				
				
				for (int i=0;i<param.noAlternativeSchedules-1;i++)
				{
					
					// Passing the loop index as the seed gives each run a different starting
					// schedule.
					OptimizationUtilities.runOptimizer("../temp/toBeElicitedWorldState.stp", "../temp/toBeElicitedAssignments.stp",i, 1, param.partialOptTime);
					
					ElicitationUtilities.runElicitor("../temp/toBeElicitedAssignments.stp", "../temp/toBeElicitedWorldState.stp", param);

					// Each elicitor run overwrites elicit.txt, so its contents are copied out
					// before the next iteration.
					StreamReader elicitation = new StreamReader("../temp/elicit.txt");					
					String fileContents = elicitation.ReadToEnd();					
					elicitation.Close();
				
					
					// The list collects every run's output and is created on first use.
					if (System.IO.File.Exists("../temp/elicitationList.txt"))
					{
						worldStateFile = System.IO.File.AppendText("../temp/elicitationList.txt");
					}
					else
					{
						worldStateFile = System.IO.File.CreateText("../temp/elicitationList.txt");
					}
					
					worldStateFile.Write(fileContents);
					worldStateFile.Flush();
					worldStateFile.Close();
					if (param.debugModeOn) Console.WriteLine("Finished heuristic elicitor - run " + i);
				}
				
				var t2 = DateTime.Now;
                var tmDiff = t2.Subtract(t1); //time spent on the elicitor
				

                // The checks below report the coarsest nonzero unit: 0 h 2 min 5 s prints minutes
                // and seconds only.
                var min = tmDiff.Minutes.ToString();
                var sec = tmDiff.Seconds.ToString();
                var hour = tmDiff.Hours.ToString();

				//here, they are strings

                if (hour != "0")
                    Console.WriteLine("Heuristic elicitations took a total of " + hour + " hour(s), " + min + " minutes and " + sec + " seconds to complete.");
                else if (min != "0")
                    Console.WriteLine("Heuristic elicitations took a total of " + min + " minute(s) and " + sec + " second(s) to complete.");
                else
                    Console.WriteLine("Heuristic elicitations took a total of " + sec + " seconds to complete.");
			}
		}

		/// <summary>
		/// Merges the accumulated list with the question limit, then makes it the new elicit.txt.
		/// Delete comes first because File.Move fails when the destination already exists. If no
		/// list was produced, an empty elicit.txt is created instead.
		/// </summary>
		public static void unifyElicitationLists (int elicitorMaxNoOfQ, String searchElicitOut, bool debugModeON)
		{
			ElicitorOutputUtilities.unifyElicitorOutput("../temp/elicitationList.txt", elicitorMaxNoOfQ, searchElicitOut, debugModeON);
			System.IO.File.Delete("../temp/elicit.txt");
			
			if (System.IO.File.Exists("../temp/elicitationList.txt"))
			{
				System.IO.File.Move("../temp/elicitationList.txt", "../temp/elicit.txt"); 
			}
			else
			{
				// Closes the returned stream so the sentence builder can open the file.
				System.IO.File.Create("../temp/elicit.txt").Close();
			}
						
			// Reads the unified elicit.txt together with the question and template databases, and
			// writes the resulting strings to both a text and an XML file.
			ElicitationStringBuilder sentenceBuilder = new ElicitationStringBuilder(
				"../temp/elicitorStrings.txt",
				"../temp/elicitorStrings.xml");
			sentenceBuilder.Build("../temp/elicit.txt", "../db/question.txt", "../db/template.txt");
		}

		/// <summary>
		/// Rooms that have a PerHourCost property without a value each get an Administrator
		/// question line. Rooms lacking the property entirely are skipped.
		/// </summary>
		public static void elicitRoomCosts (SpaceTimeDataAdapterImpl dAdapt, String fileName)
		{
			DMArrayList rooms = dAdapt.GetRooms();
			ArrayList newRoomCosts = new ArrayList();
			for (int i=0; i<rooms.Count(); i++)
			{
				SpaceTimeNode room = (SpaceTimeNode)rooms.GetAt(i);
				SpaceTimeProperty costProp = room.GetProperty("PerHourCost");
				if (costProp!=null && !costProp.ContainsValue())
				{
					String defaultMissingCost="[Administrator][PerHourCost]["+room.Name+"][multi][1][property]";
					newRoomCosts.Add(defaultMissingCost);
				}
			}
			
			if (newRoomCosts.Count>0)
			{
				ArrayList preexistingCosts = new ArrayList();
				if (System.IO.File.Exists(fileName))
				{
					StreamReader prefile = new StreamReader(fileName);
					String line = "";
					while ((line =prefile.ReadLine())!=null)
					{
						preexistingCosts.Add(line);
					}
					prefile.Close();
				}

				int newCount=0;
				int preCount=0;
				// The writer truncates fileName, which is why the existing lines were read into
				// memory first.
				StreamWriter worldStateFile = new StreamWriter(fileName);
				for (int i=0; i<preexistingCosts.Count+newRoomCosts.Count; i++)
				{
					// && binds tighter than ||, so a new line is written at every
					// roomCostPriority-th position or once old lines run out. For priority 3, four
					// old lines (P) and two new (N): P P N P P N.
					if (newCount<newRoomCosts.Count && ((i+1)%dAdapt.GetParameters().roomCostPriority)==0 || preCount>=preexistingCosts.Count)
					{
						worldStateFile.WriteLine((String)newRoomCosts[newCount]);
						newCount++;
					}
					else
					{
						worldStateFile.WriteLine((String)preexistingCosts[preCount]);
						preCount++;
					}
				}
				worldStateFile.Flush();
				worldStateFile.Close();
			}
		}

		/// <summary>
		/// Locks every assignment in the world state before optimizing, so this run asks questions
		/// about the current schedule.
		/// </summary>
		private static void doElicitationWithoutChangingAssignments(String worldState, Parameters param)
		{
			XmlModifier modifier = new XmlModifier(param);
			string[] modifierParams = {"-lockAllInWorldstate"};
			String output=modifier.processFile(worldState, modifierParams, worldState);
						
			StreamWriter worldStateFile = new StreamWriter("../temp/toBeElicitedWorldState.stp");
			worldStateFile.WriteLine(output);
			worldStateFile.Flush();
			worldStateFile.Close();

			OptimizationUtilities.runOptimizer("../temp/toBeElicitedWorldState.stp",
				"../temp/toBeElicitedAssignments.stp");
			
			
			ElicitationUtilities.runElicitor("../temp/toBeElicitedAssignments.stp", "../temp/toBeElicitedWorldState.stp", param);
			// Weights the locked run's output by curScheduleWeight before it is appended to the
			// list.
			biasFile(true, param.curScheduleWeight, -1);
            StreamReader elicitation = new StreamReader("../temp/elicit.txt");
			String fileContents = elicitation.ReadToEnd();
			elicitation.Close();

			worldStateFile = System.IO.File.AppendText("../temp/elicitationList.txt");
			worldStateFile.Write(fileContents);
			worldStateFile.Flush();
			worldStateFile.Close();
		}

		/// <summary>
		/// Applies only one of the two weights, depending on initialBias; the other argument is
		/// ignored.
		/// </summary>
		public static void biasFile (bool initialBias, int elicitorInitBias, int elicitorFinBias)
		{
			if (initialBias)
			{
				ElicitorOutputUtilities.biasElicitorFile("../temp/elicit.txt", elicitorInitBias);
			}
			else
			{
				ElicitorOutputUtilities.biasElicitorFile("../temp/elicit.txt", elicitorFinBias);
			}
		}

		/// <summary>
		/// Runs Elicitor.exe from ../elicitor, and its output always lands in ../temp/elicit.txt.
		/// Training and testing differ only in the composed parameter string; the remaining
		/// arguments are shared.
		/// </summary>
		private static void runElicitor (String assignmentFile, String worldStateFile, Parameters param)
		{
			
			System.Diagnostics.ProcessStartInfo EPI = new System.Diagnostics.ProcessStartInfo();
			EPI.FileName = "Elicitor.exe";
			EPI.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;

			EPI.WorkingDirectory = "../elicitor";
			if (param.trainingMode)
			{
				EPI.Arguments = worldStateFile+" "+assignmentFile+" "+"../temp/elicit.txt "+param.ComposeTrainingString()+" " + param.minHeuristicUtil + " " + param.noQuestions + " " +param.minScore+" "+param.askHiddenQuestions;;
			}
			else
			{
				EPI.Arguments = worldStateFile+" "+assignmentFile+" "+"../temp/elicit.txt "+param.ComposeTestingString() +" " + param.minHeuristicUtil + " " + param.noQuestions + " " +param.minScore+" "+param.askHiddenQuestions;;
			}

			ProcessStarter.runApplicationSilent(EPI, true);
		}
	}
	
}
