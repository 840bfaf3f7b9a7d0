/*
 * Starts the SpaceTimeMain server through the Server helper and checks the question lists its
 * elicitors leave in temp/elicitorStrings.xml under the install root. One test lets TEST_ELICITOR
 * run the elicitors until the server quits. One drives elicitation and batch learning over a
 * remote session. One turns off the heuristic and auxiliary elicitors, so the search elicitor has
 * no list to rank. Questions loads the file again on each call, so a check made after the file is
 * deleted sees whatever was written since.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using Xunit;

namespace SpaceTime.Tests
{
	public class ElicitationTests
	{
		static XmlDocument Questions(string root)
		{
			return Programs.ReadXml(Path.Combine(root, "temp/elicitorStrings.xml"));
		}

		[Fact]
		public void TestElicitorLeavesQuestionsAboutTheSampleAndQuits()
		{
			using (Server server = new Server("USE_BACKUP=false TEST_ELICITOR=true"))
			{
				Assert.True(server.Exited(180));
				// The question file is read only after the server has exited, so the elicitors
				// have finished writing it.
				XmlDocument questions = Questions(server.Root);
				Assert.NotNull(questions.SelectSingleNode("/todolist/todo[location='r2' and attribute='capacity']"));
				Assert.NotNull(questions.SelectSingleNode("/todolist/todo[location='r3' and attribute='PerHourCost']"));	// the room cost elicitor
				Assert.Contains("number of seats", questions.SelectSingleNode("/todolist/todo/text").InnerText);
				Assert.True(File.Exists(Path.Combine(server.Root, "temp/elicitorStrings.txt")));
			}
		}

		[Fact]
		public void RemoteElicitationAndBatchLearning()
		{
			using (Server server = new Server("USE_BACKUP=false"))
			{
				server.WaitFor("STM Backend started", 60);
				SpaceTimeMain.STMSession session = server.Session();
				session.runElicitation();
				Assert.True(Programs.WaitForFile(Path.Combine(server.Root, "temp/elicitorStrings.xml"), 120));
				Assert.NotNull(Questions(server.Root).SelectSingleNode("/todolist/todo[location='r2']"));

				// Deleting the list first means the next check proves batch learning wrote it
				// again, rather than finding the copy runElicitation left.
				File.Delete(Path.Combine(server.Root, "temp/elicitorStrings.xml"));
				session.startBatchLearning();
				Assert.Contains("Batch learning completed.", server.WaitFor("Batch learning completed.", 120));
				Assert.NotNull(Questions(server.Root).SelectSingleNode("/todolist/todo[location='r2']"));

				// This second run is interrupted once its search elicitor has started.
				session.startBatchLearning();
				server.WaitFor("Running Search Elicitor", 60);
				session.interruptBatchLearning();
				Thread.Sleep(6000);
				string output = server.Output;
				Assert.Contains("Batch learning terminated.", output);
				// Equal first and last indexes mean "Batch learning completed." was printed once,
				// by the first run only.
				Assert.Equal(output.IndexOf("Batch learning completed."), output.LastIndexOf("Batch learning completed."));
				session.signalExit();
			}
		}

		[Fact]
		public void SearchElicitorWithoutAnotherElicitorsListGivesAnEmptyQuestionList()
		{
			// The install's params.txt is edited before the server starts, and this server gets a
			// port of its own.
			string root = Server.Parameters(Server.NewInstall(), "heuristicElicitor,false auxiliaryElicitor,false");
			using (Server server = new Server(root, "USE_BACKUP=false TEST_ELICITOR=true", 18001))
			{
				Assert.Contains("Search elicitor requires heuristic or auxiliary elicitor's output", server.WaitFor("Time to quit", 120));
				Assert.True(server.Exited(60));
				Assert.Empty(Questions(root).SelectNodes("/todolist/todo"));
			}
		}
	}
}
