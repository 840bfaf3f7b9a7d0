/*
 * xUnit tests that load the sample world state and check its rooms, people and requests, the
 * default rules, vendors and orders, backups, the auxiliary elicitor, the data-model executable,
 * and how params and stp files are parsed. Every test calls NewRoot to get a fresh install tree,
 * so files one test writes never reach another. Load always reads db/worldstate.stp from that
 * tree, passing the tree as the root.
 */
using System;
using System.IO;
using System.Xml;
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;
using Xunit;

namespace SpaceTime.Tests
{
	public class DataModelTests
	{
		// an install root of the test's own: db/ with the sample data, lib/ with the rule functions
		public static string NewRoot()
		{
			string root = Programs.NewFolder();
			foreach (string dir in new string[] { "db", "lib", "save", "temp", "bin" })
				Directory.CreateDirectory(Path.Combine(root, dir));
			// Files ending in .cs are the rule functions and go to lib; all other sample files go
			// to db.
			foreach (string f in Directory.GetFiles(Path.Combine(Programs.Here, "db")))
				File.Copy(f, Path.Combine(root, f.EndsWith(".cs") ? "lib" : "db", Path.GetFileName(f)));
			return root;
		}

		static SpaceTimeDataAdapterImpl Load(string root)
		{
			return SpaceTimeDataAdapterImpl.LoadStatic(Path.Combine(root, "db/worldstate.stp"), root);
		}

		[Fact]
		public void LoadsQueriesAndSavesTheWorldState()
		{
			string root = NewRoot();
			SpaceTimeDataAdapterImpl ws = Load(root);
			Assert.Equal(3, ws.GetRooms().Count());
			Assert.Equal(2, ws.GetPeople().Count());
			Assert.Equal(2, ws.GetRequests().Count());
			Assert.Equal("Alice", ws.GetNodeById("p1").GetProperty("label").StringValue);
			Assert.Equal("r2", ws.GetNodeById("e1").GetEdge("assignTo").Target);

			ws.SaveToFile(Path.Combine(root, "plain.stp"), false, false);
			ws.SaveInheritedStpToFile(Path.Combine(root, "inherited.stp"), false, false);
			// The plain save writes only r1's own properties, so it has no start element.
			Assert.Null(Programs.ReadXml(Path.Combine(root, "plain.stp")).SelectSingleNode("//node[@id='r1']/p[@type='start']"));
			// The inherited save also writes the start value r1 takes from an ancestor,
			// 1200000000.
			Assert.Equal("1200000000", Programs.ReadXml(Path.Combine(root, "inherited.stp")).SelectSingleNode("//node[@id='r1']/p[@type='start']").InnerText);
			// A second load from the same root still finds the three rooms.
			Assert.Equal(3, Load(root).GetRooms().Count());
		}

		[Fact]
		public void DefaultRulesSetPropertiesWherePreconditionsMatch()
		{
			SpaceTimeDataAdapterImpl ws = Load(NewRoot());
			Assert.Equal(1, ws.GetNodeById("r1").GetProperty("whiteboard").IntValue);
			Assert.Null(ws.GetNodeById("r3").GetProperty("whiteboard"));	// its capacity is unknown
			// Traced through withSpare: 25 × 1.1 = 27.5, and Ceiling gives 28.
			Assert.Equal(28, ws.GetNodeById("e1").GetProperty("seats").IntValue);	// attendance 25, rule function withSpare
			Assert.Equal(7200.0, ws.GetBumpingPenaltyFunction().GetX(1));	// the bump rule's function
			Assert.Equal(5000.0, ws.GetVendorsManager().GetCostFunction().GetX(1));	// the cost rule's function
		}

		[Fact]
		public void VendorsItemsAndOrdersLoadAndGrassGetsItsCosts()
		{
			SpaceTimeDataAdapterImpl ws = Load(NewRoot());
			VendorsManagerImpl vm = (VendorsManagerImpl)ws.GetVendorsManager();
			Assert.Equal(new string[] { "acme", "bestav" }, Sorted(vm.GetAllVendorIds()));
			Assert.Equal("300", vm.GetCost("bestav", "continentalRegular"));
			Assert.Equal("250", vm.GetLowestCost("continentalRegular"));
			Assert.Single(((OrdersManagerImpl)ws.GetOrdersManager()).GetAllConfirmedOrderIds());
			Assert.Equal(6250, ws.GetNodeById("grass").GetProperty("currentVendorsCost").MoneyValue);
			Assert.Equal(50, ws.GetNodeById("grass").GetProperty("currentRoomsCost").MoneyValue);	// e1: one hour in r2 at 50
		}

		[Fact]
		public void BackupIsSavedAndTheNextStartReadsIt()
		{
			string root = NewRoot();
			SpaceTimeDataAdapterImpl ws = Load(root);
			ws.GetNodeById("r1").GetProperty("capacity").SetIntValue(99);
			ws.SaveBackup();
			Assert.True(File.Exists(Path.Combine(root, "save/worldstate.stp")));
			Assert.True(File.Exists(Path.Combine(root, "save/simpleOrders.ord")));
			Assert.Equal("99", Programs.ReadXml(Path.Combine(root, "save/worldstate.stp")).SelectSingleNode("//node[@id='r1']/p[@type='capacity']").InnerText);

			// LoadBackup starts the model's never-ending threads: run it in a domain of its own, then unload that
			AppDomain domain = AppDomain.CreateDomain("backup", null, AppDomain.CurrentDomain.SetupInformation);
			try {
				BackupStart start = (BackupStart)domain.CreateInstanceAndUnwrap(typeof(BackupStart).Assembly.FullName, typeof(BackupStart).FullName);
				Assert.Equal(99, start.Capacity(root, "r1"));
			} finally {
				// Unloading the domain also ends the threads that LoadBackup started in it, so
				// they cannot keep the test process alive.
				AppDomain.Unload(domain);
			}
		}

		/// <summary>
		/// Deriving from MarshalByRefObject makes CreateInstanceAndUnwrap return a proxy, so
		/// Capacity runs inside the separate domain.
		/// </summary>
		public class BackupStart : MarshalByRefObject
		{
			public int Capacity(string root, string room)
			{
				return SpaceTimeDataAdapterImpl.LoadBackup(root).GetNodeById(room).GetProperty("capacity").IntValue;
			}
		}

		[Fact]
		public void AuxiliaryElicitorLearnsWeightsAndAddsQuestionsForSimilarRooms()
		{
			string root = NewRoot();
			string model = Path.Combine(root, "db/aux.model");
			File.WriteAllText(Path.Combine(root, "temp/elicit.txt"), "[Administrator][capacity][r2][e1][4][property]\n\n");
			string cwd = Environment.CurrentDirectory;
			try {
				// The elicitor runs with bin as the current directory. The finally block restores
				// the previous directory so later tests are not affected.
				Environment.CurrentDirectory = Path.Combine(root, "bin");
				SpaceTimeMain.AuxElicitor.learnElicitation(Path.Combine(root, "db/worldstate.stp"), null, model);
				// The answer 4 for r2's capacity is stored in the model as a line of room, type,
				// property, value and weight.
				Assert.Contains("r2,room,capacity,4,1", File.ReadAllLines(model));
				File.WriteAllText(Path.Combine(root, "temp/list.txt"), "[Administrator][capacity][r2][e1][2][property]\n");
				SpaceTimeMain.AuxElicitor.generateQuestions(Path.Combine(root, "db/worldstate.stp"), null, Path.Combine(root, "temp/list.txt"), model);
				// After generateQuestions, the list also holds the capacity question for r3, a
				// room of the same type as r2.
				Assert.Contains("[Administrator][capacity][r3][e1][0][property]", File.ReadAllLines(Path.Combine(root, "temp/list.txt")));
			} finally {
				Environment.CurrentDirectory = cwd;
			}
		}

		[Fact]
		public void ExtractorStartsFromTheDataModelAssemblyAndSaves()
		{
			string root = NewRoot();
			// Deleting save checks that the executable creates the folder itself before writing
			// simpleOrders.ord there.
			Directory.Delete(Path.Combine(root, "save"));	// a new install tree has none
			Programs.Run("SpaceTimeDataModel.exe", "", Path.Combine(root, "bin"), null);
			Assert.True(File.Exists(Path.Combine(root, "save/simpleOrders.ord")));
			Assert.Equal("acme", Programs.ReadXml(Path.Combine(root, "save/simpleOrders.ord")).SelectSingleNode("//order/vendorID").InnerText);
		}

		[Fact]
		public void LoadingRules()
		{
			string root = NewRoot();
			// a params file that stops early keeps what it read and the defaults after it
			File.WriteAllText(Path.Combine(root, "db/params.txt"), "movingPenalty,0.5\nweightScaling,false\n");
			string stp = File.ReadAllText(Path.Combine(root, "db/worldstate.stp"));
			// a node whose parent comes later becomes top-level; a property without a definition loads empty
			stp = stp.Replace("<node id=\"person\" />", "<node id=\"p9\"><edge type=\"isA\" to=\"person\" /></node><node id=\"person\" />")
				.Replace("<p type=\"label\">Bob</p>", "<p type=\"label\">Bob</p><p type=\"shoeSize\">42</p>");
			File.WriteAllText(Path.Combine(root, "db/worldstate.stp"), stp);
			SpaceTimeDataAdapterImpl ws = Load(root);
			// The penalty comes from the file, while optTime keeps its default of 120.
			Assert.Equal(0.5, ws.GetParameters().movingPenaltyValue);
			Assert.Equal(120.0, ws.GetParameters().optTime);
			Assert.Equal("false", ws.GetParameters().defaultRules);
			// With defaultRules read as false, the whiteboard rule is not applied, so r1 gets no
			// whiteboard property.
			Assert.Null(ws.GetNodeById("r1").GetProperty("whiteboard"));
			Assert.Null(ws.GetNodeById("p9").Parent.Parent);
			Assert.Equal(2, ws.GetPeople().Count());
			// The undefined shoeSize property exists on p2 but reads as 0.
			Assert.Equal(0, ws.GetNodeById("p2").GetProperty("shoeSize").IntValue);
		}

		static string[] Sorted(string[] a)
		{
			// Array.Sort sorts in place, so the array it returns is the same one, now ordered, and
			// the vendor comparison does not depend on the order the manager returns ids.
			Array.Sort(a);
			return a;
		}
	}
}
