/*
 * Runs the optimizer through a server's remote session. It checks the score, the files a commit
 * writes, stopping a run, a world state with no requests, and the room requests sent when talnoTix
 * is on. Each test starts SpaceTimeMain through the Server helper, waits for "STM Backend started"
 * and then calls the session. Tests that edit db/params.txt or db/worldstate.stp do so on a new
 * install before its server starts, and give that server a port of its own. WorldState does a
 * plain text replacement in the install's world state file.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using SpaceTime.DataModel;
using Xunit;

namespace SpaceTime.Tests
{
	public class OptimizerTests
	{

		static void WorldState(string root, string from, string to)
		{
			string file = Path.Combine(root, "db/worldstate.stp");
			File.WriteAllText(file, File.ReadAllText(file).Replace(from, to));
		}

		[Fact]
		public void OptimizerPlacesTheUnassignedEventAndCommitsWriteTheChanges()
		{
			using (Server server = new Server("USE_BACKUP=false"))
			{
				server.WaitFor("STM Backend started", 60);
				SpaceTimeMain.STMSession session = server.Session();
				Assert.Equal(0.0, session.getScore());
				session.runOptimizer(false);
				// The score goes from 0 to 2 once the run has placed the unassigned event e2,
				// which the commit below shows in r1.
				Assert.Equal(2.0, session.getScore());

				// The first commit writes numbered files ending in 0000. These are the change file
				// in ba/, the change files on the Desktop (HOME is root), and a backup of the old
				// world state.
				session.commitWorldstate();
				Assert.True(Programs.WaitForFile(Path.Combine(server.Root, "ba/Planner Schedule Changes-0000.brf"), 60));
				Assert.Equal("r1", Programs.ReadXml(Path.Combine(server.Root, "db/worldstate.stp")).SelectSingleNode("//node[@id='e2']/edge[@type='assignTo']/@to").Value);
				Assert.Contains("r1, Lecture", File.ReadAllText(Path.Combine(server.Root, "Desktop/Schedule Changes/Planner Schedule Changes-0000.txt")));
				Assert.Contains("EDIT, Lecture, 2008-01-10, 21:20:00, 01:00:00, Room 101", File.ReadAllText(Path.Combine(server.Root, "Desktop/Schedule Changes/Planner Schedule Changes-0000.wbe")));
				Assert.True(File.Exists(Path.Combine(server.Root, "backup/oldworldstate-0000.stp")));
				Assert.True(File.Exists(Path.Combine(server.Root, "db/vendors.ord")));

				// A second commit takes number 0001, and this time vendors.ord is backed up as
				// well.
				session.commitWorldstate();
				Assert.True(Programs.WaitForFile(Path.Combine(server.Root, "ba/Planner Schedule Changes-0001.brf"), 60));
				Assert.True(File.Exists(Path.Combine(server.Root, "backup/vendors-0001.ord")));
				session.signalExit();
			}
		}

		[Fact]
		public void StopOptimizerEndsTheRunAndTheServerGoesOn()
		{
			// optTime is set to 60 seconds, so returning within 40 seconds of the start means the
			// run was cut short.
			using (Server server = new Server(Server.Parameters(Server.NewInstall(), "optTime,60.0"), "USE_BACKUP=false", 18301))
			{
				server.WaitFor("STM Backend started", 60);
				DateTime start = DateTime.Now;
				// a client in a domain of its own: its connections end with the domain, as a client program's end with it
				AppDomain domain = AppDomain.CreateDomain("client", null, AppDomain.CurrentDomain.SetupInformation);
				OptimizerClient client = (OptimizerClient)domain.CreateInstanceAndUnwrap(typeof(OptimizerClient).Assembly.FullName, typeof(OptimizerClient).FullName);
				client.Run(server.Port);
				server.WaitFor("Starting what if scenario on Optimizer.", 30);
				Assert.True(client.Stop());
				Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(40));
				Assert.Contains("Optimizer terminated by user.", server.Output);
				client.Exit();
				// Unloading the domain ends the client's connections before the server's exit is
				// checked.
				AppDomain.Unload(domain);
				Assert.True(server.Exited(30), server.Output);
			}
		}

		/// <summary>
		/// Created in the client domain and reached through a proxy, since it derives from
		/// MarshalByRefObject, so its session and thread belong to that domain. Run must come
		/// first, because Stop and Exit use the session and thread it sets.
		/// </summary>
		public class OptimizerClient : MarshalByRefObject
		{
			SpaceTimeMain.STMSession session;
			Thread optimizing;

			public void Run(int port)
			{
				session = Server.Session(port);
				// runOptimizer only returns when the run ends, so it runs on a thread of its own
				// while Stop is called.
				optimizing = new Thread(delegate() { session.runOptimizer(false); });
				optimizing.Start();
			}

			// the run ends, and the server still serves; whether the run left a result depends on when it ended
			public bool Stop()
			{
				session.stopOptimizer();
				// True only if the optimizing thread ends within 30 seconds and the server still
				// answers getScore with a value of at least 0.
				return optimizing.Join(30000) && session.getScore() >= 0;
			}

			public void Exit()
			{
				session.signalExit();
			}
		}

		[Fact]
		public void AnOptimizerOutputWithoutNodesIsRejected()
		{
			string root = Server.NewInstall();
			string file = Path.Combine(root, "db/worldstate.stp");
			// Removes nodes e1 and e2 with all they contain. Singleline lets the lazy .*? cross
			// lines, so each match stops at the first </node> after its opening tag.
			File.WriteAllText(file, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(file), "<node id=\"e[12]\">.*?</node>", "",
				System.Text.RegularExpressions.RegexOptions.Singleline));	// no requests
			using (Server server = new Server(root, "USE_BACKUP=false", 18303))
			{
				server.WaitFor("STM Backend started", 60);
				SpaceTimeMain.STMSession session = server.Session();
				// With no requests the server reports -6 before any run.
				Assert.Equal(-6.0, session.getScore());
				session.runOptimizer(false);
				session.signalExit();
				Assert.True(server.Exited(30));
				Assert.Contains("The optimizer was not able to produce assignments.", server.Output);
			}
		}

		[Fact]
		public void TalnoTixRequestsRoomsAndTheReservationComesBack()
		{
			string root = Server.Parameters(Server.NewInstall(), "talnoTix,true");
			// Adds the pdefs a classroom capacity request uses ahead of the first epdef, then a
			// request node e3 with those properties before the closing scenario tag.
			WorldState(root, "<epdef ", "<pdef id=\"capacityType\" type=\"str\" /><pdef id=\"classroomCapacity\" type=\"int\" />"
				+ "<pdef id=\"classroomCapacityPref\" type=\"plf\" /><pdef id=\"classroomCapacityWeight\" type=\"int\" /><epdef ");
			WorldState(root, "</scenario>", "<node id=\"e3\"><edge type=\"isA\" to=\"request\" /><p type=\"label\">Congress</p><p type=\"duration\">90000</p>"
				+ "<p type=\"capacityType\">classroom</p><p type=\"classroomCapacityWeight\">3</p>"
				+ "<p type=\"classroomCapacityPref\"><plf><v1>0</v1><v2>-1</v2><v1>100</v1><v2>1</v2></plf></p></node></scenario>");
			using (Server server = new Server(root, "USE_BACKUP=false", 18305))
			{
				server.WaitFor("STM Backend started", 60);
				SpaceTimeMain.STMSession session = server.Session();
				session.runOptimizer(false);
				// With talnoTix on, the run writes temp/talnoTixRequesterOut.stp holding a request
				// for e3.
				Assert.NotNull(Programs.ReadXml(Path.Combine(root, "temp/talnoTixRequesterOut.stp")).SelectSingleNode("/requests/request[@eventID='e3']"));
				// The data model is reached over IIOP at the server's port, under the name
				// SpaceTimeDataModel.
				SpaceTimeDataAdapter model = (SpaceTimeDataAdapter)System.Runtime.Remoting.RemotingServices.Connect(typeof(SpaceTimeDataAdapter),
					"iiop://localhost:" + server.Port + "/SpaceTimeDataModel");
				RoomRequestor requestor = model.GetRoomRequestor();
				Assert.Single(requestor.GetRoomRequests());

				// Deleting the what-if file first means its return shows a write made after the
				// reservation.
				File.Delete(Path.Combine(root, "temp/whatIfWorld.stp"));
				// The reservation gives room r9 a classroomCapacity of 120. Property names and
				// values are passed as parallel arrays.
				requestor.SubmitRoomReservation(new RoomReservationImpl(1200000000, 1200090000, "r9",
					new string[] { "classroomCapacity" }, new double[] { 120 }));
				Assert.True(Programs.WaitForFile(Path.Combine(root, "temp/whatIfWorld.stp"), 60));	// Notify runs the what-if again
				Assert.Equal("120", Programs.ReadXml(Path.Combine(root, "temp/whatIfWorld.stp")).SelectSingleNode("//node[@id='r9']/p[@type='classroomCapacity']").InnerText);
				// Once the reservation is in, the request list is empty.
				Assert.Empty(requestor.GetRoomRequests());
				session.signalExit();
			}
		}
	}
}
