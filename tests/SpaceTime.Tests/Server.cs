using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Text;
using System.Threading;

namespace SpaceTime.Tests
{
	// SpaceTimeMain.exe started from the bin/ folder of an install tree of the test's own, on loopback ports.
	public class Server : IDisposable
	{
		/// <summary>
		/// Ports go in pairs, IIOP and then DOTNET at +1. Interlocked.Add gives each server its own
		/// pair, the first being 18089.
		/// </summary>
		static int nextPort = 18087;
		/// <summary>
		/// Static, so a domain of its own registers its own channel. A second registration in one
		/// domain is refused.
		/// </summary>
		static bool channelRegistered;

		public string Root;
		public int Port;
		Process process;
		StringBuilder output = new StringBuilder();

		// an install tree: the programs in bin/, the stand-ins and vendorOrdersUI in lib/, the elicitors in elicitor/, the sample data in db/
		public static string NewInstall()
		{
			string root = DataModelTests.NewRoot();
			Directory.CreateDirectory(Path.Combine(root, "elicitor"));
			foreach (string f in Directory.GetFiles(Programs.Here))
				if (f.EndsWith(".exe") || f.EndsWith(".dll"))
					File.Copy(f, Path.Combine(root, "bin", Path.GetFileName(f)));
			// The server starts these directly, so each is copied and made executable.
			foreach (string exe in new string[] { "lib/Opt.exe", "lib/resopt.exe", "lib/vendorOrdersUI.exe", "elicitor/Elicitor.exe", "elicitor/SearchElicitor.exe" })
			{
				File.Copy(Path.Combine(Programs.Here, Path.GetFileName(exe)), Path.Combine(root, exe));
				Programs.Run("/bin/chmod", "+x " + Path.Combine(root, exe), root, null, false);
			}
			return root;
		}

		// sets keys of the install tree's db/params.txt: "key,value key,value"
		public static string Parameters(string root, string changes)
		{
			string file = Path.Combine(root, "db/params.txt");
			string text = File.ReadAllText(file);
			foreach (string change in changes.Split(' '))
				text = System.Text.RegularExpressions.Regex.Replace(text, "(?m)^" + change.Split(',')[0] + ",.*$", change);
			File.WriteAllText(file, text);
			return root;
		}

		public Server(string options) : this(NewInstall(), options, Interlocked.Add(ref nextPort, 2))
		{
		}

		public Server(string root, string options, int port)
		{
			Root = root;
			Port = port;
			string ports = port == 8087 ? "" : " IIOP_PORT=" + port + " DOTNET_PORT=" + (port + 1);	// 8087 is the server's default
			// The server starts only once the port is free.
			WaitForFreePort(port);
			ProcessStartInfo psi = new ProcessStartInfo("mono", Path.Combine(root, "bin/SpaceTimeMain.exe") + ports + " " + options);
			psi.WorkingDirectory = root;
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.EnvironmentVariables["HOME"] = root;	// its Desktop folder, where a commit writes the changes
			process = Process.Start(psi);
			// The handler is attached before reading starts. Lines arrive on another thread, hence
			// the lock.
			process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { lock (output) { output.AppendLine(e.Data); } };
			process.BeginOutputReadLine();
		}

		// the port a server closed its connections on stays taken for up to a minute (TIME_WAIT): wait for it
		static void WaitForFreePort(int port)
		{
			// /proc/net/tcp lists the port as four uppercase hex digits, 18089 as "46A9". The
			// colon and trailing space match the port field only.
			string local = ":" + port.ToString("X4") + " ";
			// This waits at most 900 × 100 ms = 90 s, then starts anyway.
			for (int i = 0; i < 900; i++)
			{
				// Both IPv4 and IPv6 sockets are checked.
				string sockets = File.ReadAllText("/proc/net/tcp") + File.ReadAllText("/proc/net/tcp6");
				bool taken = false;
				foreach (string line in sockets.Split('\n'))
				{
					string[] fields = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (fields.Length > 1 && (fields[1] + " ").EndsWith(local))
						taken = true;
				}
				if (!taken)
					return;
				Thread.Sleep(100);
			}
		}

		public string Output
		{
			get { lock (output) { return output.ToString(); } }
		}

		// waits until the server has printed the text, or has ended; gives what it printed
		public string WaitFor(string text, int seconds)
		{
			// Stops early if the server has ended.
			for (int i = 0; i < seconds * 10 && Output.IndexOf(text) < 0 && !process.HasExited; i++)
				Thread.Sleep(100);
			return Output;
		}

		public bool Exited(int seconds)
		{
			// With a timeout, the wait can return before the output handlers are done.
			bool exited = process.WaitForExit(seconds * 1000);
			if (exited)
				process.WaitForExit();	// and its output read to the end
			return exited;
		}

		public SpaceTimeMain.STMSession Session()
		{
			return Session(Port);
		}

		public static SpaceTimeMain.STMSession Session(int port)
		{
			// Sessions may be opened from several threads, so registration is serialized.
			lock (typeof(Server))
			{
				if (!channelRegistered)
					ChannelServices.RegisterChannel(new Ch.Elca.Iiop.IiopClientChannel());
				channelRegistered = true;
			}
			return (SpaceTimeMain.STMSession)RemotingServices.Connect(typeof(SpaceTimeMain.STMSession), "iiop://localhost:" + port + "/SpaceTimeSession");
		}

		public void Dispose()
		{
			// Killing a server still running frees its ports when a test fails.
			if (!process.HasExited)
				process.Kill();
		}
	}
}
