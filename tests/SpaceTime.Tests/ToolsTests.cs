/*
 * Runs the command-line tools around the server in fresh folders and checks the files they write.
 * It also calls library classes directly for the piecewise-linear functions, the merge code and
 * the question window. Folder-based tests write their inputs into a new folder from
 * Programs.NewFolder and read the tool's output back from that folder. The merge test checks that
 * three separate merge implementations give the same assignment.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Xunit;

namespace SpaceTime.Tests
{
	public class ToolsTests
	{
		/// <summary>
		/// Optimizer output shared by several tests: e1 in r2 from 1200003600 and e2 in r3 from
		/// 1200007200, each lasting 3600, with objective 3.5.
		/// </summary>
		const string Assignment = "<?xml version=\"1.0\"?><optimization><scenario obj=\"3.5\">"
			+ "<node id=\"e1\"><edge type=\"assignTo\" to=\"r2\"><ep type=\"assignedStart\">1200003600</ep><ep type=\"assignedDuration\">3600</ep></edge></node>"
			+ "<node id=\"e2\"><edge type=\"assignTo\" to=\"r3\"><ep type=\"assignedStart\">1200007200</ep><ep type=\"assignedDuration\">3600</ep></edge></node>"
			+ "</scenario></optimization>";

		[Fact]
		public void ElicitorAsksAboutTheUncertainPropertyOfTheAssignedRoom()
		{
			string dir = Programs.NewFolder();
			File.WriteAllText(Path.Combine(dir, "assn.stp"), Assignment);
			// Elicitor takes the world state, assignment and output file by name, followed by
			// flags and numbers passed as they are. Relative names resolve in dir, which is where
			// out.txt is read back.
			Programs.Run("Elicitor.exe", Path.Combine(Programs.Here, "db/worldstate.stp") + " assn.stp out.txt True True True False True True 0.1 10 -5 True", dir, null);
			string questions = File.ReadAllText(Path.Combine(dir, "out.txt"));
			// Each question is written as bracketed fields, and the capacity of r2, the room given
			// to e1, must be asked about.
			Assert.Contains("[Administrator][capacity][r2][e1][", questions);
			Assert.Contains("][property]", questions);
		}

		[Fact]
		public void ElicitorAsksAboutAnUnknownRoomPropertyForAMultiModePreference()
		{
			string dir = Programs.NewFolder();
			File.WriteAllText(Path.Combine(dir, "assn.stp"), Assignment);
			// A capacity preference curve rising from 0 at 0 to 1 at 20; the second piece uses 40
			// in place of 20.
			string plf = "<plf><v1>0</v1><v2>0</v2><v1>20</v1><v2>1</v2></plf>";
			// The projectorWeight entry is replaced by a capacity weight of 2 and a preference
			// made of two equally likely pieces.
			File.WriteAllText(Path.Combine(dir, "ws.stp"), File.ReadAllText(Path.Combine(Programs.Here, "db/worldstate.stp")).Replace(
				"<p type=\"projectorWeight\">unknown</p>", "<p type=\"capacityWeight\">2</p><p type=\"capacityPref\"><pud><piece prob=\"0.5\">"
				+ plf + "</piece><piece prob=\"0.5\">" + plf.Replace("20", "40") + "</piece></pud></p>"));
			// With this preference, r3, the room assigned to e2, becomes the subject of a capacity
			// question.
			Programs.Run("Elicitor.exe", "ws.stp assn.stp out.txt True True True False True True 0.1 10 -5 True", dir, null);
			Assert.Contains("[Administrator][capacity][r3][e2][", File.ReadAllText(Path.Combine(dir, "out.txt")));
		}

		[Fact]
		public void UnifiedFunctionKeepsItsLastSegment()
		{
			ElicitationEngine.PLFunction f = new ElicitationEngine.PLFunction();
			// Two segments with slopes 1 and 2. A single straight line from (0,0) to (2,3) would
			// give 2.25 at 1.5.
			f.addPoint(0, 0); f.addPoint(1, 1); f.addPoint(2, 3);
			f.unifySegments();
			// 2.0 lies on the last segment from (1,1) to (2,3), which unifySegments must keep.
			Assert.Equal(2.0, f.getVal(1.5), 6);
			ElicitationEngine.PLFunction line = new ElicitationEngine.PLFunction();
			// A function with one segment must come through unifySegments unchanged.
			line.addPoint(0, 0); line.addPoint(2, 2);
			line.unifySegments();
			Assert.Equal(1.0, line.getVal(1), 6);
		}

		[Fact]
		public void AverageFunctionLeavesOutAFunctionWithNoPieces()
		{
			ElicitationEngine.PLFunction line = new ElicitationEngine.PLFunction();
			line.addPoint(0, 0); line.addPoint(4, 4);
			System.Collections.ArrayList functions = new System.Collections.ArrayList();
			functions.Add(new ElicitationEngine.ObjectTuple(0.5, line));
			functions.Add(new ElicitationEngine.ObjectTuple(0.5, new ElicitationEngine.PLFunction()));
			// The line gives 2 at x=2, and weighted by 0.5 that is 1.0; the empty function adds
			// nothing.
			Assert.Equal(1.0, new ElicitationEngine.PLFunction().buildAverageFunction(functions).getVal(2), 6);
			// The server's own PLFunction and ObjectTuple must average in the same way.
			SpaceTimeMain.PLFunction serverLine = new SpaceTimeMain.PLFunction();
			serverLine.addPoint(0, 0); serverLine.addPoint(4, 4);
			functions.Clear();
			functions.Add(new SpaceTimeMain.ObjectTuple(0.5, serverLine));
			functions.Add(new SpaceTimeMain.ObjectTuple(0.5, new SpaceTimeMain.PLFunction()));
			Assert.Equal(1.0, new SpaceTimeMain.PLFunction().buildAverageFunction(functions).getVal(2), 6);
		}

		[Fact]
		public void InheritCopiesOnlyWhatTheChildLacks()
		{
			string dir = Programs.NewFolder();
			// inherit reads ws.xml and writes ws_out.xml beside it, so the shared world state is
			// copied in first.
			File.Copy(Path.Combine(Programs.Here, "db/worldstate.stp"), Path.Combine(dir, "ws.xml"));
			Programs.Run("inherit.exe", "ws.xml", dir, null);
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(Path.Combine(dir, "ws_out.xml"));
			// r3 gets a duration of 86400 marked inherited='true'.
			Assert.Equal("86400", doc.SelectSingleNode("//node[@id='r3']/p[@type='duration' and @inherited='true']").InnerText);
			// r3 already has a projector property, so exactly one remains and no inherited copy is
			// added.
			Assert.Equal(1, doc.SelectNodes("//node[@id='r3']/p[@type='projector']").Count);
		}

		[Fact]
		public void MergePutsTheOptimizerAssignmentIntoTheWorldState()
		{
			string dir = Programs.NewFolder();
			File.WriteAllText(Path.Combine(dir, "assn.stp"), Assignment);
			// The arguments are the assignment, the world state and the output file.
			Programs.Run("mergeWorldstateAndAssignment.exe", "assn.stp " + Path.Combine(Programs.Here, "db/worldstate.stp") + " out.stp", dir, null);
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(Path.Combine(dir, "out.stp"));
			Assert.Equal("r3", doc.SelectSingleNode("//node[@id='e2']/edge[@type='assignTo']/@to").Value);
			// e1 must end with exactly one assignTo edge: replaced, not doubled.
			Assert.Equal(1, doc.SelectNodes("//node[@id='e1']/edge[@type='assignTo']").Count);

			// e1, left out of the assignment, keeps its room in each copy of the merge
			string onlyE2 = Assignment.Substring(0, Assignment.IndexOf("<node id=\"e1\">")) + Assignment.Substring(Assignment.IndexOf("<node id=\"e2\">"));
			// onlyE2 is the Assignment with e1's node cut out. It keeps the text before e1 and
			// everything from e2 onward.
			File.WriteAllText(Path.Combine(dir, "assn.stp"), onlyE2);
			Programs.Run("mergeWorldstateAndAssignment.exe", "assn.stp " + Path.Combine(Programs.Here, "db/worldstate.stp") + " out.stp", dir, null);
			// The SearchElicitor merge is private and static, so it is found and called through
			// reflection with the same inputs, and it writes search.stp.
			typeof(SearchElicitor.StringGroup).Assembly.GetType("SearchElicitor.ElicitationDeterminant").GetMethod("mergeAssignments", BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new object[] { Path.Combine(dir, "assn.stp"), Path.Combine(Programs.Here, "db/worldstate.stp"), Path.Combine(dir, "search.stp") });
			// The server merge is picked by its (string, string) signature, takes both documents
			// as text and returns the merged text.
			string server = (string) typeof(SpaceTimeMain.STMSession).Assembly.GetType("SpaceTimeMain.MergingUtilities").GetMethod("mergeAssignments", new Type[] { typeof(string), typeof(string) })
				.Invoke(null, new object[] { onlyE2, File.ReadAllText(Path.Combine(Programs.Here, "db/worldstate.stp")) });
			// All three merges must leave e1 in r2 and put e2 in the assigned r3.
			foreach (string merged in new string[] { File.ReadAllText(Path.Combine(dir, "out.stp")), File.ReadAllText(Path.Combine(dir, "search.stp")), server })
			{
				doc.LoadXml(merged);
				Assert.Equal("r2", doc.SelectSingleNode("//node[@id='e1']/edge[@type='assignTo']/@to").Value);
				Assert.Equal("r3", doc.SelectSingleNode("//node[@id='e2']/edge[@type='assignTo']/@to").Value);
			}
		}

		[Fact]
		public void ChooserInstallsAScheduleAndRestoresTheBackup()
		{
			string root = Programs.NewFolder();
			Directory.CreateDirectory(Path.Combine(root, "Schedules"));
			Directory.CreateDirectory(Path.Combine(root, "db"));
			// Distinct file contents show which file ended up in db.
			File.WriteAllText(Path.Combine(root, "db/worldstate.stp"), "<original/>");
			File.WriteAllText(Path.Combine(root, "Schedules/monday.stp"), "<monday/>");
			// The fourth argument answers the chooser's prompt: 0 picks the first listed schedule,
			// which replaces db/worldstate.stp.
			Assert.Contains("[0] monday.stp", Programs.Run("ChooseWorldStateCMD.exe", "", root, "0"));
			Assert.Equal("<monday/>", File.ReadAllText(Path.Combine(root, "db/worldstate.stp")));
			// A number outside the listed schedules is refused with a message.
			Assert.Contains("Invalid file number.", Programs.Run("ChooseWorldStateCMD.exe", "", root, "5"));
			// r brings back the world state that was there before monday.stp was installed.
			Programs.Run("ChooseWorldStateCMD.exe", "", root, "r");
			Assert.Equal("<original/>", File.ReadAllText(Path.Combine(root, "db/worldstate.stp")));
		}

		[Fact]
		public void QuestionWindowSavesTheAnswerIntoItsFile()
		{
			string file = Path.Combine(Programs.NewFolder(), "vendorQuestions.xml");
			File.Copy(Path.Combine(Programs.Here, "vendorQuestions.xml"), file);
			STEGUI.ServiceTypeElicitorGUI gui = new STEGUI.ServiceTypeElicitorGUI();
			gui.load(file);
			// pnlControls is private, so reflection reaches it. Control 1 on the panel is the
			// answer list, and entry 2 is selected.
			System.Windows.Forms.Panel panel = (System.Windows.Forms.Panel) typeof(STEGUI.ServiceTypeElicitorGUI)
				.GetField("pnlControls", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gui);
			((System.Windows.Forms.ListBox) panel.Controls[1]).SelectedIndex = 2;
			// btnClose_Click is invoked directly with no sender, as if the window were closed.
			typeof(STEGUI.ServiceTypeElicitorGUI).GetMethod("btnClose_Click", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(gui, new object[] { null, EventArgs.Empty });
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			// Closing writes the chosen answer into the a element of the first question in the
			// same file.
			Assert.Equal("Best Audio", doc.SelectSingleNode("/qanda/q/a").InnerText);
		}
	}
}
