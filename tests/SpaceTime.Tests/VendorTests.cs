/*
 * Exercises the server's vendor features: the vendor elicitor and optimizer modes, processVOP
 * order messages, multiorders and the vendor extractor. Each test starts a server and waits for
 * its startup line or its exit. It then works through two remote views of the server: the session
 * from Server.Session and the data model from Model. Counts and costs are checked through the data
 * model after each step. Tests that need a fixed port or an edited world state use their own
 * install from Server.NewInstall, so their edits and backups stay apart from the other tests.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;
using System.Xml;
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;
using Xunit;

namespace SpaceTime.Tests
{
	public class VendorTests
	{

		/// <summary>
		/// Connect builds a proxy to the SpaceTimeDataModel object at server.Port over IIOP. The
		/// callers' remote calls then go through that proxy.
		/// </summary>
		static SpaceTimeDataAdapter Model(Server server)
		{
			server.Session();	// registers the client channel
			return (SpaceTimeDataAdapter)RemotingServices.Connect(typeof(SpaceTimeDataAdapter), "iiop://localhost:" + server.Port + "/SpaceTimeDataModel");
		}

		[Fact]
		public void VendorElicitorAsksAboutTheSampleVendorsAndItems()
		{
			// JUST_VENDOR_ELICITOR makes the server write its vendor questions and quit on its
			// own.
			using (Server server = new Server("USE_BACKUP=false JUST_VENDOR_ELICITOR=true"))
			{
				Assert.True(server.Exited(60));
				XmlDocument questions = Programs.ReadXml(Path.Combine(server.Root, "temp/vendorQuestions.xml"));
				// lunch has no known cost at Best Audio; projectors are of unknown availability at Acme
				Assert.Equal("Find out the cost of ordering Lunch from Best Audio.", questions.SelectSingleNode("/questions/question/text").InnerText);
				// Acme's projector question names its item by node id and label.
				Assert.NotNull(questions.SelectSingleNode("/questions/question[vendorID='acme']/item[@nodeID='videoProjector' and @label='Projector']"));
			}
		}

		// testVO reaches the server at the default port 8087
		[Fact]
		public void TestVoShowsTheOrdersOfTheVendorOptimizer()
		{
			string root = Server.NewInstall();
			using (Server server = new Server(root, "USE_BACKUP=false", 8087))
			{
				server.WaitFor("STM Backend started", 60);
				// testVO starts the vendor optimizer on the running server. After it returns, the
				// orders and statistics files in temp are checked.
				Assert.Contains("running Vendor Optimization", Programs.Run("testVO.exe", "", Path.Combine(root, "bin"), null));
				XmlDocument orders = Programs.ReadXml(Path.Combine(root, "temp/voOrders.xml"));
				// bestav is the vendor the orders give the projector to.
				Assert.Equal("videoProjector", orders.SelectSingleNode("/orders/order[vendorID='bestav']/itemID").InnerText);
				Assert.Contains("resopt:", File.ReadAllText(Path.Combine(root, "temp/resourceOptimizerStats.txt")));
				// Output holds the server's log, which must report the utility of two order
				// changes.
				Assert.Contains("Utility of the 2 order changes", server.Output);
				server.Session().signalExit();
			}
		}

		[Fact]
		public void ProcessVopAddsOrdersAndVendorsAndCancels()
		{
			using (Server server = new Server("USE_BACKUP=false"))
			{
				server.WaitFor("STM Backend started", 60);
				SpaceTimeMain.STMSession session = server.Session();
				// Both managers are fetched once, yet each later assert sees the change made by
				// the processVOP call before it.
				OrdersManager orders = Model(server).GetOrdersManager();
				VendorsManager vendors = Model(server).GetVendorsManager();
				// A new catering order for e1 in r2 from Acme Catering, priced 12000.
				session.processVOP("<orders><order><eventID>e1</eventID><service>catering</service><itemCount>10</itemCount><vendorID>Acme Catering</vendorID>"
					+ "<itemID>smallBuffetLunchRegular</itemID><cost>12000</cost><roomID>r2</roomID><startTime>1200003600</startTime><duration>3600</duration><orderID>acme-2</orderID></order></orders>");
				// acme-1 is already confirmed, so adding acme-2 makes 2.
				Assert.Equal(2, orders.GetAllConfirmedOrderIds().Length);
				Assert.Equal(2, vendors.GetAllVendorIds().Length);	// Acme Catering is acme

				// An order from a vendor name that matches none of the known vendors.
				session.processVOP("<orders><order><eventID>e1</eventID><service>av</service><itemCount>1</itemCount><vendorID>Cheap Screens</vendorID>"
					+ "<itemID>videoProjector</itemID><cost>4000</cost><roomID>r2</roomID><startTime>1200003600</startTime><duration>3600</duration><orderID>cs-1</orderID></order></orders>");
				Assert.Equal(3, vendors.GetAllVendorIds().Length);	// an unknown vendor is added
				Assert.Equal(3, orders.GetAllConfirmedOrderIds().Length);

				// Cancelling acme-1 by its id leaves acme-2 and cs-1 confirmed.
				session.processVOP("<orderChanges><cancellations><cancellation><orderID>acme-1</orderID></cancellation></cancellations></orderChanges>");
				Assert.Equal(2, orders.GetAllConfirmedOrderIds().Length);
				// The grass node's total covers only the orders still confirmed.
				Assert.Equal(16000, Model(server).GetNodeById("grass").GetProperty("currentVendorsCost").MoneyValue);	// 12000 + 4000

				string projector = "<order><eventID>e1</eventID><service>av</service><itemCount>1</itemCount><vendorID>Cheap Screens</vendorID><itemID>videoProjector</itemID>"
					+ "<cost>4000</cost><roomID>r2</roomID><startTime>1200003600</startTime><duration>3600</duration><orderID>cs-{0}</orderID></order>";
				// Two orders in one message are both added, taking the count from 2 to 4.
				session.processVOP("<orders>" + string.Format(projector, 2) + string.Format(projector, 3) + "</orders>");
				Assert.Equal(4, orders.GetAllConfirmedOrderIds().Length);
				session.signalExit();
			}
		}

		[Fact]
		public void AMultiOrdersSimpleOrdersComeBackWithTheBackup()
		{
			string root = Server.NewInstall();
			using (Server server = new Server(root, "USE_BACKUP=false", 18411))
			{
				server.WaitFor("STM Backend started", 60);
				// A multiorder gives one vendor, event, room and time for two catering items, with
				// its cost Unknown.
				server.Session().processVOP("<multiorders><order><eventID>e1</eventID><vendorID>Acme Catering</vendorID><cost>Unknown</cost><roomID>r2</roomID>"
					+ "<startTime>1200003600</startTime><duration>3600</duration><orderID>acme-m4</orderID><orders><order><service>catering</service><itemCount>10</itemCount>"
					+ "<itemID>smallBuffetLunchRegular</itemID></order><order><service>catering</service><itemCount>5</itemCount><itemID>continentalRegular</itemID></order></orders></order></multiorders>");
				Assert.Equal(19500, Model(server).GetNodeById("grass").GetProperty("currentVendorsCost").MoneyValue);	// 6250 + 10 x 1200 + 5 x 250
				OrdersManager orders = Model(server).GetOrdersManager();
				// The multiorder is stored with 10 × 1200 + 5 × 250 = 13250, the same amount the
				// grass total rose by.
				Assert.Equal(13250, orders.GetMultiorder(orders.GetAllMultiorderIds()[0]).Cost);
				server.Session().signalExit();
				Assert.True(server.Exited(30));
			}
			// With no options, USE_BACKUP keeps its default and the first run's saved state is
			// read.
			using (Server server = new Server(root, "", 18413))
			{
				server.WaitFor("STM Backend started", 60);
				Assert.Equal(19500, Model(server).GetNodeById("grass").GetProperty("currentVendorsCost").MoneyValue);
				// The restored multiorder must load with no exception in the log while the 19500
				// total is kept.
				Assert.DoesNotContain("Exception", server.Output);
				server.Session().signalExit();
			}
		}

		[Fact]
		public void ExtractorTakesTheOrdersPricesIntoTheVendorsAndLowestCosts()
		{
			string root = Server.NewInstall();
			string file = Path.Combine(root, "db/worldstate.stp");
			// e1 takes half an hour: the projector ordered for it costs 2500
			File.WriteAllText(file, File.ReadAllText(file).Replace("<ep type=\"assignedDuration\">3600</ep>", "<ep type=\"assignedDuration\">1800</ep>"));
			// The edit is made before start, so the server reads the shorter duration.
			using (Server server = new Server(root, "USE_BACKUP=false", 18407))
			{
				server.WaitFor("STM Backend started", 60);
				SpaceTimeMain.STMSession session = server.Session();
				VendorsManager vendors = Model(server).GetVendorsManager();
				// Before the optimizer runs, the lowest projector cost is 5000.
				Assert.Equal("5000", vendors.GetLowestCost("videoProjector"));
				session.runVendorOptimizerForOutput();
				session.runVendorExtractor();
				// Polls for up to 50 × 100 ms = 5 s until the lowest cost changes, since it may
				// change only after runVendorExtractor returns.
				for (int i = 0; i < 50 && vendors.GetLowestCost("videoProjector") == "5000"; i++)
					Thread.Sleep(100);
				// The half-hour projector price of 2500 becomes the lowest cost.
				Assert.Equal("2500", vendors.GetLowestCost("videoProjector"));
				// bestav's own price for the item changes to 2500 as well.
				Assert.Equal("2500", vendors.GetCost("bestav", "videoProjector"));
				session.signalExit();
			}
		}
	}
}
