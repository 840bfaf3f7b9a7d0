/*
 * Checks the vendorOrdersUI and vendorDebugger windows. It tests that the server starts
 * vendorOrdersUI.exe with the right arguments, and what text the windows show for question files
 * and for the server's order data. Texts gathers the Text of a control and its children. Windows
 * that connect to a server are built inside InOwnDomain, whose callback stores their texts under
 * "texts" in that domain's data to be read back before the domain is unloaded. Call invokes a
 * form's private event handler with a null sender and empty event args.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SpaceTime.Tests
{
	public class ScreenTests
	{
		// every text a window shows
		static string Texts(Control control)
		{
			// Depth first, one line per control, each control before its children.
			string texts = control.Text + "\n";
			foreach (Control child in control.Controls)
				texts += Texts(child);
			return texts;
		}

		// a screen registers its own client channel: it runs in an application domain of its own
		static string InOwnDomain(CrossAppDomainDelegate work)
		{
			AppDomain domain = AppDomain.CreateDomain("screen", null, AppDomain.CurrentDomain.SetupInformation);
			try {
				domain.DoCallBack(work);
				// The callback must have stored a string under "texts"; otherwise this returns
				// null.
				return (string)domain.GetData("texts");
			} finally {
				// The domain is unloaded even if the callback throws.
				AppDomain.Unload(domain);
			}
		}

		static void Call(object form, string method)
		{
			form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		// waits for the server to start vendorOrdersUI.exe with these arguments, lets it open, then closes it
		static bool WindowStarted(string arguments, int seconds)
		{
			// Scans every /proc entry every 100 ms for up to the given seconds.
			for (int i = 0; i < seconds * 10; i++)
			{
				foreach (string dir in Directory.GetDirectories("/proc"))
				{
					string commandLine = "";
					// cmdline separates arguments with NUL bytes, which become spaces so the whole
					// command can be searched. Entries that are not processes, or that vanish
					// while being read, are skipped.
					try { commandLine = File.ReadAllText(Path.Combine(dir, "cmdline")).Replace('\0', ' '); } catch { }
					if (commandLine.Contains("vendorOrdersUI.exe") && commandLine.Contains(arguments))
					{
						// The window gets two seconds to open before it is killed; its process id
						// is the /proc folder's name.
						System.Threading.Thread.Sleep(2000);
						try { System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(dir))).Kill(); } catch { }
						return true;
					}
				}
				System.Threading.Thread.Sleep(100);
			}
			return false;
		}

		[Fact]
		public void TheServerShowsItsWindows()
		{
			string root = Server.Parameters(Server.NewInstall(), "standAloneMode,true");
			using (Server server = new Server(root, "USE_BACKUP=false TEST_ELICITOR=true", 18601))
			{
				// TEST_ELICITOR makes the server show the room question window for the file it
				// wrote.
				Assert.True(WindowStarted("xmlRoomQuestionsDisplay ../temp/elicitorStrings.xml", 180), server.Output);
				Assert.True(server.Exited(60), server.Output);
			}
			// The same install runs again on a new port, this time for the vendor elicitor's
			// window.
			using (Server server = new Server(root, "USE_BACKUP=false JUST_VENDOR_ELICITOR=true", 18603))
			{
				// The argument is matched exactly as the server builds it, path included.
				Assert.True(WindowStarted("xmlVendorQuestionDisplay ../temp/../temp/vendorQuestions.xml", 180), server.Output);
				Assert.True(server.Exited(60), server.Output);
			}
			using (Server server = new Server(Server.NewInstall(), "USE_BACKUP=false", 18605))
			{
				server.WaitFor("STM Backend started", 60);
				server.Session().runVendorOptimizer();	// the window looks for a server at 8087: it may show its sample
				Assert.True(WindowStarted("vendorOrdersUI.exe", 180), server.Output);
				// The session still answers after the window was started and killed.
				Assert.Equal(0.0, server.Session().getScore());	// still serving
				server.Session().signalExit();
			}
		}

		[Fact]
		public void VendorOrdersShowsTheQuestionFilesTheElicitorsWrite()
		{
			using (Server server = new Server("USE_BACKUP=false JUST_VENDOR_ELICITOR=true"))
			{
				Assert.True(server.Exited(60));
				string shown = Texts(new vendorOrdersUI.Form1("xmlVendorQuestionDisplay", Path.Combine(server.Root, "temp/vendorQuestions.xml")));
				Assert.Contains("Vendor Elicitor Output", shown);
				Assert.Contains("Find out the cost of ordering Lunch from Best Audio.", shown);
			}
			using (Server server = new Server("USE_BACKUP=false TEST_ELICITOR=true"))
			{
				Assert.True(server.Exited(180));
				string shown = Texts(new vendorOrdersUI.Form1("xmlRoomQuestionsDisplay", Path.Combine(server.Root, "temp/elicitorStrings.xml")));
				Assert.Contains("Room and Event Elicitor Output", shown);
				Assert.Contains("what is the number of seats of r 2?", shown);
			}
		}

		[Fact]
		public void VendorOrdersListsTheServersOrderChanges()
		{
			// This server runs at 8087, where Form1 looks for it, and runVendorOptimizerForOutput
			// gives it order changes to list.
			using (Server server = new Server(Server.NewInstall(), "USE_BACKUP=false", 8087))
			{
				server.WaitFor("STM Backend started", 60);
				server.Session().runVendorOptimizerForOutput();
				string shown = InOwnDomain(ListOrderChanges);
				Assert.Contains("Recommended Vendor Order Changes", shown);
				Assert.Contains("Modify the vendor order for Coffee break from Acme Catering.", shown);
				Assert.Contains("Increase the number ordered by 5.", shown);	// 25 coffee breaks ordered, 30 pre-ordered
				Assert.Contains("Add a vendor order for Projector", shown);
				server.Session().signalExit();
			}
		}

		static void ListOrderChanges()
		{
			// Form1 built without arguments lists the server's order changes; its texts are stored
			// for InOwnDomain to return.
			AppDomain.CurrentDomain.SetData("texts", Texts(new vendorOrdersUI.Form1()));
		}

		[Fact]
		public void VendorDebuggerListsVendorsAndOrdersAndParsesATemplate()
		{
			using (Server server = new Server(Server.NewInstall(), "USE_BACKUP=false", 8087))
			{
				server.WaitFor("STM Backend started", 60);
				string shown = InOwnDomain(DebugVendors);
				Assert.Contains("[acme]", shown);
				Assert.Contains("with label \"Best Audio\"", shown);
				Assert.Contains("There are 2 orders.", shown);	// the sample's and the template's
				Assert.Contains("Item:\tvideoProjector", shown);
				server.Session().signalExit();
			}
		}

		static void DebugVendors()
		{
			vendorDebugger.Form1 debugger = new vendorDebugger.Form1();
			// The form is loaded and its vendors listed first; that text is kept before the
			// template is parsed.
			Call(debugger, "Form1_Load");
			Call(debugger, "listVendorsButton_Click");
			string texts = Texts(debugger);
			// "Parse Template" answers in a message box: close it when it shows
			Timer closer = new Timer();
			closer.Interval = 200;
			// The list of open forms is copied first, so it can change during the loop. Each form
			// other than the debugger gets DialogResult OK.
			closer.Tick += delegate {
				foreach (Form box in new System.Collections.ArrayList(Application.OpenForms))
					if (box != debugger)
						box.DialogResult = DialogResult.OK;
			};
			closer.Start();
			// The template box is found by name anywhere among the debugger's controls.
			Control template = debugger.Controls.Find("templateText", true)[0];
			template.Text = "<orders><order><eventID>e1</eventID><service>av</service><itemCount>2</itemCount><vendorID>Best Audio</vendorID>"
				+ "<itemID>videoProjector</itemID><cost>10000</cost><roomID>r2</roomID><startTime>1200003600</startTime><duration>3600</duration>"
				+ "<orderID>ba-7</orderID></order></orders>";
			Call(debugger, "button1_Click");
			closer.Stop();
			// Orders are listed after the template is parsed, and the returned text joins both
			// listings.
			Call(debugger, "listOrdersButton_Click");
			AppDomain.CurrentDomain.SetData("texts", texts + Texts(debugger));
		}
	}
}
