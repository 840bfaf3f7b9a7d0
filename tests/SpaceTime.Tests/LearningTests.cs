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
			Programs.Run("DynamicLearning.exe", Path.Combine(Programs.Here, "db/worldstate.stp") + " learned.stp", dir, null);	// no round count
			XmlDocument learned = Programs.ReadXml(Path.Combine(dir, "learned.stp"));
			XmlNodeList pieces = learned.SelectNodes("//node[@id='room']/p[@type='capacity']/pud/piece");
			double total = 0;
			foreach (XmlElement piece in pieces)
				total += double.Parse(piece.GetAttribute("prob"));
			Assert.True(pieces.Count > 1);
			Assert.Equal(1.0, total, 6);
			Assert.Equal("10", ((XmlElement)pieces[0]).GetAttribute("low"));	// from r2's PUD; r1 has 30, r3 is unknown
		}

		[Fact]
		public void IntegratedDynamicLearningLearnsOnTheModel()
		{
			string root = DataModelTests.NewRoot();
			SpaceTime.DataModel.SpaceTimeDataAdapterImpl model = SpaceTime.DataModel.SpaceTimeDataAdapterImpl.LoadStatic(Path.Combine(root, "db/worldstate.stp"), root);
			IntegratedDynamicLearning.WorldStateAdapter world = new IntegratedDynamicLearning.WorldStateAdapter(model);
			Assert.Equal(2, world.roots.Count);	// the room and request trees
			Assert.Equal(7, world.nodes.Count);
			new IntegratedDynamicLearning.IntegratedDynamicLearning(world).learnInitialPUDs();
			Assert.DoesNotContain("Exception", Programs.Run("IntegratedDynamicLearning.exe", Path.Combine(Programs.Here, "db/worldstate.stp"), root, null));
		}

		[Fact]
		public void BinningAbsentAndUnknownValues()
		{
			ArrayPUD pud = new ArrayPUD(2);
			pud.addPiece(1, 4, 3);	// three quarters spread over 1..4
			pud.addPiece(10, 10, 1);
			BinnedPUD bins = pud.binFixedCountBins(1, 10, 5);	// bins 1-2, 3-4, 5-6, 7-8, 9-10
			Assert.Equal(0.375, bins.getProb(0), 9);
			Assert.Equal(0.375, bins.getProb(1), 9);
			Assert.Equal(0.25, bins.getProb(4), 9);
			SparseArrayPUD filled = new SparseArrayPUD(bins);
			Assert.Equal(3, filled.PieceCount);
			Assert.Equal(4, filled.getBinNum(2));

			Assert.Equal(1.0, AbsentPUD.Instance.binFixedCountBins(1, 10, 5).AbsentProb);
			Assert.Equal(0.0, UnknownPUD.Instance.binFixedCountBins(1, 10, 5).Divisor);
			bins.incrementAbsentProb(3);	// mostly absent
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
			new STEGUI.ServiceTypeElicitorGUI().load(Path.Combine(dir, "serviceQuestions.xml"));
		}

		[Fact]
		public void OrderElicitorTakesAVendorWithoutItems()
		{
			string dir = Programs.NewFolder();
			File.WriteAllText(Path.Combine(dir, "vendors.xml"), File.ReadAllText(Path.Combine(Programs.Here, "db/vendors.ord")).Replace(
				"</vendorsList>", "<vendor><id>idle</id><label>Idle Inc</label><items /></vendor></vendorsList>"));
			Programs.Run("OrderElicitation.exe", "vendors.xml " + Path.Combine(Programs.Here, "db/resourceFn.ord") + " v.xml s.xml", dir, null);
			Assert.NotEmpty(Programs.ReadXml(Path.Combine(dir, "v.xml")).SelectNodes("/qanda/q"));
			Assert.NotEmpty(Programs.ReadXml(Path.Combine(dir, "s.xml")).SelectNodes("/qanda/q"));
		}
	}
}
