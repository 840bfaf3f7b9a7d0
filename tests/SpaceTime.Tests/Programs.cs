using System;
using System.Diagnostics;
using System.IO;

namespace SpaceTime.Tests
{
	// Starts one of the built programs with mono, as its README says, in a folder of the test's own.
	public class Programs
	{
		public static string Here = AppDomain.CurrentDomain.BaseDirectory;

		public static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "st-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static string Run(string exe, string args, string workDir, string input)
		{
			return Run(exe, args, workDir, input, true);
		}

		public static string Run(string exe, string args, string workDir, string input, bool managed)
		{
			ProcessStartInfo psi = managed ? new ProcessStartInfo("mono", "\"" + Path.Combine(Here, exe) + "\" " + args) : new ProcessStartInfo(exe, args);
			psi.WorkingDirectory = workDir;
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardInput = true;
			Process p = Process.Start(psi);
			if (input != null)
				p.StandardInput.WriteLine(input);
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}
}
