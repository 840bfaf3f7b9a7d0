/*
 * Starts the SpaceTime server and its helper programs as separate processes, then checks their
 * console output and the files they leave behind. Each server test waits for a startup line or for
 * the process to exit within a timeout. Servers that stay running are ended by st_quit or by the
 * session's signalExit. One test calls the CheckXML validator through reflection on an in-line
 * scenario, with no server running.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace SpaceTime.Tests
{
	public class ServerTests
	{
		[Fact]
		public void HelpPrintsTheOptionsAndQuits()
		{
			string help = Programs.Run("SpaceTimeMain.exe", "help", Programs.Here, null);
			Assert.Contains("USE_BACKUP=", help);
			Assert.Contains("JUST_VENDOR_OPTIMIZER=", help);
		}

		// st_quit reaches the server at the default port 8087, as does an invalid IIOP_PORT
		[Fact]
		public void ServesUntilStQuitThenStartsAgainFromTheBackup()
		{
			string root = Server.NewInstall();
			// Before any server runs, st_quit must report that no session exists rather than fail.
			Assert.Contains("Could not find an instance of SpaceTime session running.", Programs.Run("st_quit.exe", "", Path.Combine(root, "bin"), null));
			using (Server first = new Server(root, "USE_BACKUP=false COLOR=red", 8087))
			{
				// The asserts below search the startup text that WaitFor returns.
				string started = first.WaitFor("STM Backend started", 60);
				Assert.Contains("Worldstate file read with 2 requests, 3 rooms, and 2 people.", started);
				Assert.Contains("COLOR", started);
				Assert.True(File.Exists(Path.Combine(root, "temp/inheritedAndRuleApplied.stp")));
				Assert.Contains("SpaceTime session found, terminating...", Programs.Run("st_quit.exe", "", Path.Combine(root, "bin"), null));
				Assert.True(first.Exited(30));
			}
			// Quitting through st_quit leaves a saved world state, which the second start reads
			// because USE_BACKUP is left at its default.
			Assert.True(File.Exists(Path.Combine(root, "save/worldstate.stp")));
			// The bad IIOP_PORT falls back to 8087, so the helper is told that port and st_quit
			// still reaches the server.
			using (Server second = new Server(root, "IIOP_PORT=abc", 8087))
			{
				string started = second.WaitFor("STM Backend started", 60);
				Assert.Contains("IIOP port argument invalid. Using default value.", started);
				// The backup is found and holds the same 2 requests, 3 rooms and 2 people as the
				// first run.
				Assert.DoesNotContain("Backup files not found", started);
				Assert.Contains("Worldstate file read with 2 requests, 3 rooms, and 2 people.", started);
				Programs.Run("st_quit.exe", "", Path.Combine(root, "bin"), null);
				Assert.True(second.Exited(30));
			}
		}

		[Fact]
		public void JustReadWriteAndJustRulesWriteTheirFilesAndQuit()
		{
			using (Server readWrite = new Server("USE_BACKUP=false JUST_READ_WRITE=true"))
			{
				// JUST_READ_WRITE makes the server quit on its own, so only its exit and the
				// output file are checked.
				Assert.True(readWrite.Exited(60));
				Assert.True(File.Exists(Path.Combine(readWrite.Root, "temp/justreadandwrite.stp")));
			}
			using (Server rules = new Server("USE_BACKUP=false JUST_RULES=true"))
			{
				Assert.True(rules.Exited(60));
				XmlDocument applied = new XmlDocument();
				// A null resolver stops Load from fetching any external DTD or entity that the
				// file names.
				applied.XmlResolver = null;
				applied.Load(Path.Combine(rules.Root, "temp/inheritedAndRuleApplied.stp"));
				// JUST_RULES leaves the world state after inheritance and rules, where e1's seats
				// must come out as 28.
				Assert.Equal("28", applied.SelectSingleNode("//node[@id='e1']/p[@type='seats']").InnerText);
			}
		}

		[Fact]
		public void RemoteEstimatesAndScore()
		{
			using (Server server = new Server("USE_BACKUP=false"))
			{
				server.WaitFor("STM Backend started", 60);
				// Session gives a remote proxy to the running server, so each call below is
				// answered by the server process.
				SpaceTimeMain.STMSession session = server.Session();
				Assert.Equal(22, session.getOptimizerTimeEstimate());	// optTime 2 + frictionTime 20
				Assert.Equal(7, session.getBatchLearningTimeEstimate());	// 2 PUDs x 1 s x 1 s + 5
				Assert.Equal(0.0, session.getScore());	// e1 placed, e2 on grass
				session.signalExit();
				Assert.True(server.Exited(30));
			}
		}

		[Fact]
		public void CheckXmlHoldsEachEventToItsOwnRoomsLimit()
		{
			// Time/value pairs of a limit: with {0}=1 the room allows 1 at every point, and with
			// {0}=0 it allows 0 from 3600 to 7200.
			string plf = "<plf><v1>0</v1><v2>1</v2><v1>3600</v1><v2>{0}</v2><v1>7200</v1><v2>{0}</v2><v1>10800</v1><v2>1</v2></plf>";
			// e1 uses r1 from 3600 to 4500, within its limit of 1. e2 uses r2 from 4500 to 5400,
			// where the limit is 0, so only e2 breaks its room's limit.
			string world = "<scenario><node id=\"r1\"><p type=\"resourceLimit\">" + string.Format(plf, 1) + "</p></node>"
				+ "<node id=\"r2\"><p type=\"resourceLimit\">" + string.Format(plf, 0) + "</p></node>"
				+ "<node id=\"e1\"><edge type=\"assignTo\" to=\"r1\"><ep type=\"assignedStart\">3600</ep><ep type=\"assignedDuration\">900</ep></edge></node>"
				+ "<node id=\"e2\"><edge type=\"assignTo\" to=\"r2\"><ep type=\"assignedStart\">4500</ep><ep type=\"assignedDuration\">900</ep></edge></node></scenario>";
			System.Collections.ArrayList warnings = (System.Collections.ArrayList) typeof(SpaceTimeMain.STMSession).Assembly.GetType("SpaceTimeMain.CheckXML")
				.GetMethod("checkXmlFile").Invoke(null, new object[] { world, true });
			// A single warning shows that each event is held to its own room's limit and not to
			// the other room's.
			Assert.Single(warnings);
			Assert.Equal(6, ((SpaceTimeMain.ObjectTuple) warnings[0]).first);
			Assert.Equal("e2", ((SpaceTimeMain.ObjectTuple) warnings[0]).second);
		}
	}
}
