using System;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Xml.XPath;


using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;

namespace SpaceTimeMain
{
	/// <summary>
	/// Static helpers that run the vendor optimizer pipeline and launch the external optimizer and
	/// UI processes.
	/// </summary>
	public class VendorUtilities
	{
		public static void runVendorOptimizer(SpaceTimeDataAdapterImpl dAdapt)
		{
			runVendorOptimizer(dAdapt, true);
		}

		/// <summary>
		/// Runs whole vendor optimization process, a wrapper method for all vendor optimizer steps.
		/// </summary>
		public static void runVendorOptimizer(SpaceTimeDataAdapterImpl dAdapt, bool showGUI)
		{
			//the optimizer should be located in the same directory as the SpaceTime programs.
			string optApp = "resopt.exe";

			// The relative name is checked against the process's current directory, but
			// startVendorOptimizer launches it with ../lib/ as working directory. If the check
			// fails, no step runs and only a console message is written.
			if(File.Exists(optApp))
			{
				DateTime start = DateTime.Now;

				// The steps run in this fixed order. The chooser, diff and utility steps work on
				// whatever state the earlier steps leave in dAdapt.
				runResourceCalc(dAdapt);

				startVendorOptimizer(optApp);

				//different handling of optimizer results
				runVendorChooser(dAdapt);

				//calculate difference histograms
				runOrderDiff(dAdapt);

				//utility calculator is used for checking the performance.
				runUtilityCalc(dAdapt);

				DateTime end = DateTime.Now;
				TimeSpan diff = end.Subtract(start);
				Console.WriteLine("Vendor optimization took " + diff.TotalSeconds + " seconds.");
				// Only this overload notifies the adapter; the file-writing overload below does
				// not.
				dAdapt.NotifyVendorOptimizerDone();

				// show the GUI
				if (showGUI) showVendorOrdersUI();
			}	
			else
			{
				Console.WriteLine("Resource optimizer executable missing!");
			}
		}

		/// <summary>
		/// Runs the same pipeline, then writes every placement to fileLocation as an orders XML
		/// list instead of notifying and opening the UI.
		/// </summary>
		public static void runVendorOptimizer(SpaceTimeDataAdapterImpl dAdapt, string fileLocation)
		{
			//the optimizer should be located in the same directory as the SpaceTime programs.
			string optApp = "resopt.exe";

			if(File.Exists(optApp))
			{
				DateTime start = DateTime.Now;

				runResourceCalc(dAdapt);

				startVendorOptimizer(optApp);

				//different handling of optimizer results
				runVendorChooser(dAdapt);

				//calculate difference histograms
				runOrderDiff(dAdapt);

				//utility calculator is used for checking the performance.
				runUtilityCalc(dAdapt);

				DateTime end = DateTime.Now;
				TimeSpan diff = end.Subtract(start);
				Console.WriteLine("Vendor optimization took " + diff.TotalSeconds + " seconds.");
				
				ArrayList final = new ArrayList();
				OrdersManager om = dAdapt.GetOrdersManager();
				VendorsManager vm = dAdapt.GetVendorsManager();

				for(int i = 0; i < om.PlacementsCount(); ++i)
				{
					// Placements with no new order are skipped. Any exception while building a
					// change drops that placement without a message.
					try
					{
						OrderChange oc = om.PlacementAt(i);
						Order o = oc.GetNewOrder();
						if(o == null) continue;
						string eventId = o.EventId;
						string resId = o.VendorId;
						string itemId = o.ItemId;
						VendorChange vc = new VendorChange(ChangeType.add, resId, o.RoomId, itemId,
							o.Count, o.Cost, oc.Utility, "", o.StartTime.ToString(), o.Duration, eventId, o.URL);
						final.Add(vc);
					}
					catch(Exception)
					{
					}
				}
				final.Sort(new VendorChangeSort());
				// Creates or overwrites fileLocation. Values are concatenated into the markup as
				// they are.
				StreamWriter sw = new StreamWriter(fileLocation);
				sw.WriteLine("<orders>");
				foreach(VendorChange vc in final)
				{
					sw.WriteLine("<order>");
					sw.WriteLine("<eventID>" + vc.EventID + "</eventID>");
					// Only the item's first service is written. This lookup is outside the try, so
					// an exception here stops the write.
					sw.WriteLine("<service>" + vm.GetResourceItem(vc.Item).ServiceAt(0) + "</service>");
					sw.WriteLine("<itemCount>" + vc.Change + "</itemCount>");
					sw.WriteLine("<vendorID>" + vc.Vendor + "</vendorID>");
					sw.WriteLine("<itemID>" + vc.Item + "</itemID>");
					sw.WriteLine("<cost>" + vc.Cost + "</cost>");
					sw.WriteLine("<roomID>" + vc.Room + "</roomID>");
					sw.WriteLine("<startTime>" + vc.StartTime + "</startTime>");
					sw.WriteLine("<duration>" + vc.Duration + "</duration>");
					sw.WriteLine("<url>http://www.fakeurl.com</url>");
					sw.WriteLine("</order>");
				}
				sw.WriteLine("</orders>");
				sw.Flush();
				sw.Close();
			}	
			else
			{
				Console.WriteLine("Resource optimizer executable missing!");
			}
		}

		private static void showVendorOrdersUI()
		{
			// Any running UI instance is killed first, so the UI that opens is a new instance.
			ProcessStarter.killProcess("vendorOrdersUI");
			ProcessStartInfo uiStart = new ProcessStartInfo();
			uiStart.WorkingDirectory = "../lib/";
			uiStart.FileName = "vendorOrdersUI.exe";
			ProcessStarter.runWindowedApplicationSilent(uiStart, true);
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)	// user32 window focus
				ProcessStarter.bringProcessWindowToFront("vendorOrdersUI");
		}

		private static void startVendorOptimizer(string app)
		{
			ProcessStartInfo start = new ProcessStartInfo(app);
			start.CreateNoWindow = true;
			start.WorkingDirectory = "../lib/";
			start.WindowStyle = ProcessWindowStyle.Hidden;

			// The optimizer's captured output overwrites the stats file in ../temp on every run.
			string output = ProcessStarter.runApplicationSilent(start, false);

			//write output to file
			StreamWriter sw = new StreamWriter("../temp/resourceOptimizerStats.txt");
			sw.WriteLine(output);
			sw.Flush();
			sw.Close();
		}

		private static void runResourceCalc(SpaceTimeDataAdapterImpl dAdapt)
		{
			//this determines how many days in advance we want utilities displayed
			int daysInAdvance = 10;
			// Inputs: SpaceTimeDataAdapter; Initial announcement time in days
			ResourceCalculator.startResourceCalc(dAdapt, daysInAdvance);
		}

		private static void runVendorChooser(SpaceTimeDataAdapterImpl dAdapt)
		{
			VendorChooser.startVendorChooser(dAdapt);
		}

		private static void runOrderDiff(SpaceTimeDataAdapterImpl dAdapt)
		{
			OrderDifference.startOrderDiff(dAdapt);
		}

		private static void runUtilityCalc(SpaceTimeDataAdapterImpl dAdapt)
		{
			int numToConsider = 0;
			// Inputs: SpaceTimeDataAdapter; Number or events to consider, 0 = all
			UtilityCalculator.StartUtilityCalc(dAdapt, numToConsider);
		}

		/// <summary>
		/// Runs vendor elicitation instead of vendor optimization.
		/// </summary>
		public static void runVendorElicitor(SpaceTimeDataAdapterImpl dAdapt, string outputFile)
		{
			VendorElicitor.runElicitor(dAdapt, outputFile);
		}
	}
}
