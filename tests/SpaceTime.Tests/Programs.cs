/*
 * Gives the tests fresh temporary folders, XML loading, a poll for a file to appear, and a way to
 * run a program to its end and get what it printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;

namespace SpaceTime.Tests
{
	// Starts one of the built programs with mono, as its README says, in a folder of the test's own.
	public class Programs
	{
		/// <summary>
		/// The test assembly's folder, where the built programs and the sample db files are looked
		/// up.
		/// </summary>
		public static string Here = AppDomain.CurrentDomain.BaseDirectory;

		public static string NewFolder()
		{
			// A GUID without dashes makes each folder name new.
			string dir = Path.Combine(Path.GetTempPath(), "st-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static XmlDocument ReadXml(string file)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, Load fetches no external DTD or entity.
			doc.XmlResolver = null;
			doc.Load(file);
			return doc;
		}

		public static bool WaitForFile(string file, int seconds)
		{
			// Polls every 100 ms for up to the given seconds. It then waits half a second more in
			// any case, so a file that has just appeared can be finished, and returns whether it
			// exists.
			for (int i = 0; i < seconds * 10 && !File.Exists(file); i++)
				Thread.Sleep(100);
			Thread.Sleep(500);
			return File.Exists(file);
		}

		public static string Run(string exe, string args, string workDir, string input)
		{
			return Run(exe, args, workDir, input, true);
		}

		public static string Run(string exe, string args, string workDir, string input, bool managed)
		{
			// managed runs exe from Here under mono with its path quoted; otherwise exe is started
			// as given.
			ProcessStartInfo psi = managed ? new ProcessStartInfo("mono", "\"" + Path.Combine(Here, exe) + "\" " + args) : new ProcessStartInfo(exe, args);
			psi.WorkingDirectory = workDir;
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardInput = true;
			Process p = Process.Start(psi);
			if (input != null)
				p.StandardInput.WriteLine(input);
			// Closing standard input even when nothing was sent lets a program that reads it see
			// end of input.
			p.StandardInput.Close();
			// Output is read to the end before WaitForExit, so a full pipe cannot hold the process
			// up.
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}
}
