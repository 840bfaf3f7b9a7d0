/*
 * Runs the learning and order elicitation programs on the sample data and checks what they write,
 * and also exercises the DynamicLearning PUD classes in process. Program tests start each program
 * with mono through Programs.Run in a new temporary folder and then read its XML output. The
 * integrated learning test first repeats the program's steps in process on an edited copy of the
 * world state, then runs the program itself on the same file.
 */
using System;
using System.IO;
using System.Xml;
using DynamicLearning;
using Xunit;

namespace SpaceTime.Tests
{
	public class LearningTests
	{

		[Fact]
		public void DynamicLearningWritesLearnedPudsForTheRoomTree()
		{
			string dir = Programs.NewFolder();
			// The input is the sample world state beside the test assembly; the output name is
			// relative, so it lands in dir, the working folder.
			Programs.Run("DynamicLearning.exe", Path.Combine(Programs.Here, "db/worldstate.stp") + " learned.stp", dir, null);	// no round count
			XmlDocument learned = Programs.ReadXml(Path.Combine(dir, "learned.stp"));
			// Every capacity piece of the learned room PUD is summed: there must be more than one,
			// and their probabilities must add to 1 within six decimals.
			XmlNodeList pieces = learned.SelectNodes("//node[@id='room']/p[@type='capacity']/pud/piece");
			double total = 0;
			foreach (XmlElement piece in pieces)
				total += double.Parse(piece.GetAttribute("prob"));
			Assert.True(pieces.Count > 1);
			Assert.Equal(1.0, total, 6);
			Assert.Equal("10", ((XmlElement)pieces[0]).GetAttribute("low"));	// from r2's PUD; r1 has 30, r3 is unknown
		}

		[Fact]
		public void IntegratedDynamicLearningLearnsFromTheLeavesValuesOnTheModel()
		{
			string root = DataModelTests.NewRoot();
			string file = Path.Combine(root, "db/worldstate.stp");
			// r1, r2, r3 have capacity 20, 30 and 40; the room node has none
			File.WriteAllText(file, File.ReadAllText(file).Replace("<p type=\"capacity\">30</p>", "<p type=\"capacity\">20</p>")
				.Replace("<p type=\"capacity\"><pud><piece prob=\"0.7\" low=\"10\" high=\"19\" /><piece prob=\"0.2\" low=\"20\" high=\"29\" /><piece prob=\"0.1\" low=\"30\" high=\"40\" /></pud></p>", "<p type=\"capacity\">30</p>")
				.Replace("<p type=\"capacity\">unknown</p>", "<p type=\"capacity\">40</p>"));
			// the steps of its Main
			SpaceTime.DataModel.SpaceTimeDataAdapter model = SpaceTime.DataModel.SpaceTimeDataAdapterImpl.LoadXml(Programs.ReadXml(file).OuterXml);
			IntegratedDynamicLearning.WorldStateAdapter world = new IntegratedDynamicLearning.WorldStateAdapter(model);
			Assert.Equal(2, world.roots.Count);	// the room and request trees
			IntegratedDynamicLearning.IntegratedDynamicLearning learning = new IntegratedDynamicLearning.IntegratedDynamicLearning(world);
			// learnInitialPUDs runs first, so that getLearnedPUD has a learned capacity for the
			// room node to return.
			learning.learnInitialPUDs();
			SpaceTime.DataModel.UncertaintyDistributionData capacity = learning.getLearnedPUD(model.GetNodeById("room"), "capacity");
			Assert.True(capacity.Size() > 1);
			// With the three leaves at 20, 30 and 40, each learned piece's bounds must stay within
			// 20..40.
			for (int i = 0; i < capacity.Size(); i++)
			{
				Assert.InRange(int.Parse(capacity.GetItem(i).Low), 20, 40);
				Assert.InRange(int.Parse(capacity.GetItem(i).High), 20, 40);
			}
			// The program itself then runs on the edited file in root, and its output must hold no
			// exception text.
			Assert.DoesNotContain("Exception", Programs.Run("IntegratedDynamicLearning.exe", file, root, null));
		}

		[Fact]
		public void BinningAbsentAndUnknownValues()
		{
			ArrayPUD pud = new ArrayPUD(2);
			pud.addPiece(1, 4, 3);	// three quarters spread over 1..4
			pud.addPiece(10, 10, 1);
			BinnedPUD bins = pud.binFixedCountBins(1, 10, 5);	// bins 1-2, 3-4, 5-6, 7-8, 9-10
			// Worked: the weights 3 and 1 total 4, so the 1..4 piece holds 0.75, split evenly as
			// 0.375 over bins 1-2 and 3-4, while the point at 10 gives bin 9-10 its 0.25.
			Assert.Equal(0.375, bins.getProb(0), 9);
			Assert.Equal(0.375, bins.getProb(1), 9);
			Assert.Equal(0.25, bins.getProb(4), 9);
			// Only the three bins with mass become pieces, so the piece at index 2 is bin 4.
			SparseArrayPUD filled = new SparseArrayPUD(bins);
			Assert.Equal(3, filled.PieceCount);
			Assert.Equal(4, filled.getBinNum(2));

			// An absent PUD bins to an absent probability of 1, while an unknown one bins with a
			// divisor of 0.
			Assert.Equal(1.0, AbsentPUD.Instance.binFixedCountBins(1, 10, 5).AbsentProb);
			Assert.Equal(0.0, UnknownPUD.Instance.binFixedCountBins(1, 10, 5).Divisor);
			bins.incrementAbsentProb(3);	// mostly absent
			// After three more units of absent probability, conform with 0.2 and 0.7 gives back
			// the shared AbsentPUD instance.
			Assert.Same(AbsentPUD.Instance, bins.conform(0.2, 0.7));
		}

		[Fact]
		public void OrderElicitorWritesBothQuestionFilesTheWindowCanOpen()
		{
			string dir = Programs.NewFolder();
			Programs.Run("OrderElicitation.exe", Path.Combine(Programs.Here, "db/vendors.ord") + " " + Path.Combine(Programs.Here, "db/resourceFn.ord")
				+ " vendorQuestions.xml serviceQuestions.xml", dir, null);
			XmlDocument vendorQuestions = Programs.ReadXml(Path.Combine(dir, "vendorQuestions.xml"));
			Assert.Contains("Best Audio", vendorQuestions.SelectSingleNode("/qanda/q/questionText").InnerText);
			Assert.Empty(vendorQuestions.SelectNodes("/qanda/q[not(a)]"));	// every question has its answer
			XmlDocument serviceQuestions = Programs.ReadXml(Path.Combine(dir, "serviceQuestions.xml"));
			Assert.Equal("Does avItem support service catering?", serviceQuestions.SelectSingleNode("/qanda/q/questionText").InnerText);
			// The written service question file must load into the service type elicitor window
			// without throwing.
			new STEGUI.ServiceTypeElicitorGUI().load(Path.Combine(dir, "serviceQuestions.xml"));
		}

		[Fact]
		public void OrderElicitorTakesAVendorWithoutItems()
		{
			string dir = Programs.NewFolder();
			// A copy of the vendors file gains a vendor with an empty items element before the
			// closing vendorsList tag. The program then reads it by relative name from dir.
			File.WriteAllText(Path.Combine(dir, "vendors.xml"), File.ReadAllText(Path.Combine(Programs.Here, "db/vendors.ord")).Replace(
				"</vendorsList>", "<vendor><id>idle</id><label>Idle Inc</label><items /></vendor></vendorsList>"));
			Programs.Run("OrderElicitation.exe", "vendors.xml " + Path.Combine(Programs.Here, "db/resourceFn.ord") + " v.xml s.xml", dir, null);
			Assert.NotEmpty(Programs.ReadXml(Path.Combine(dir, "v.xml")).SelectNodes("/qanda/q"));
			Assert.NotEmpty(Programs.ReadXml(Path.Combine(dir, "s.xml")).SelectNodes("/qanda/q"));
		}
	}
}
