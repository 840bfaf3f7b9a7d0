/*
 * Starts external programs through Process, either waiting and timing them or capturing their
 * standard output, and brings a named process's window forward or kills processes by name through
 * user32 calls. Each run method first passes the start info through resolveFileName. These calls
 * write back into the ProcessStartInfo they are given.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace SpaceTimeMain
{
	/// <summary>
	/// Class to start external processes. Other applications are run as part of the whole application.
	/// </summary>
	internal class ProcessStarter
	{
		/// <summary>
		/// These are ShowWindow command values: 5 shows the window, and 9 restores a minimized one.
		/// </summary>
		private const int SW_SHOW = 5;
		private const int SW_RESTORE = 9;

		[ DllImport( "user32.dll", EntryPoint = "SetForegroundWindow" ) ]
		static extern bool SetForegroundWindow( IntPtr hWnd );

		[ DllImport( "user32.dll", EntryPoint = "AttachThreadInput" ) ]
		static extern bool AttachThreadInput( uint idAttach,uint idAttachTo,bool fAttach );

		[ DllImport( "user32.dll", EntryPoint = "GetForegroundWindow" ) ]
		static extern IntPtr GetForegroundWindow( );

		[ DllImport( "user32.dll", EntryPoint = "GetWindowThreadProcessId" ) ]
		// if lpdwProcessId is of type IntPtr then the compile crashes with error BC30491 for VB apps, so it's object
		static extern uint GetWindowThreadProcessId( IntPtr hWnd,object lpdwProcessId );

		[ DllImport( "user32.dll", EntryPoint = "IsIconic" ) ]
		static extern bool IsIconic( IntPtr hWnd );

		[ DllImport( "user32.dll", EntryPoint = "ShowWindow" ) ]
		static extern bool ShowWindow( IntPtr hWnd,int nCmdShow );

		#region public static void runApplication(ProcessStartInfo psi, String appName)
		/// <summary>
		/// Blocks until the child exits. The time is taken before Start, so startup time is
		/// counted. Minutes and Seconds are components of the span, so a 75 s run reports "1
		/// minutes and 15 seconds" and any whole hours are left out.
		/// </summary>
		public static void runApplication(ProcessStartInfo psi, string appName)
		{
			resolveFileName(psi);
			Process newProcess = new Process();
			newProcess.StartInfo = psi;
			DateTime startTime = DateTime.Now;
			newProcess.Start();
			Console.WriteLine("Starting " + appName + ".");
			newProcess.WaitForExit();
			DateTime endTime = DateTime.Now;
			TimeSpan timeSpan = endTime.Subtract( startTime );
			String seconds, minutes;
			seconds = timeSpan.Seconds.ToString();
			minutes = timeSpan.Minutes.ToString();
			// Under one second, only the milliseconds component is printed.
			if (timeSpan.Seconds < 1 && timeSpan.Minutes == 0)
				Console.WriteLine(appName + " run completed. The run took " + timeSpan.Milliseconds.ToString() + " milliseconds.");
			else if ( timeSpan.Minutes == 0)
				Console.WriteLine(appName + " run completed. The run took " + seconds + " seconds.");
			else
				Console.WriteLine(appName + " run completed. The run took " + minutes + " minutes and " + seconds + " seconds.");
		}
		#endregion

		/// <summary>
		/// Run an application, without it popping up in its own window.
		/// </summary>
		/// <param name="psi"></param>
		public static string runApplicationSilent(ProcessStartInfo psi, bool useShellExecute)
		{
			// Returns the child's whole standard output, or "" when shell execute is used.
			string rtValue = "";
			resolveFileName(psi);
			Process newProcess = new Process();
			newProcess.StartInfo = psi;
			// StartInfo is the caller's psi object, so its UseShellExecute is changed too.
			// Redirecting output is only allowed without shell execute.
			newProcess.StartInfo.UseShellExecute = useShellExecute;
			if (!useShellExecute)
				newProcess.StartInfo.RedirectStandardOutput = true;
			newProcess.Start();
			if (!useShellExecute)
				rtValue = newProcess.StandardOutput.ReadToEnd();
			newProcess.WaitForExit();

			return rtValue;
		}

		/// <summary>
		/// Run an application, without it popping up in its own window.
		/// </summary>
		/// <param name="psi"></param>
		public static string runWindowedApplicationSilent(ProcessStartInfo psi, bool useShellExecute)
		{
			string rtValue = "";
			resolveFileName(psi);
			Process newProcess = new Process();
			newProcess.StartInfo = psi;
			newProcess.StartInfo.UseShellExecute = useShellExecute;
			if (!useShellExecute)
				newProcess.StartInfo.RedirectStandardOutput = true;
			newProcess.Start();
			if (!useShellExecute)
				rtValue = newProcess.StandardOutput.ReadToEnd();
			// With shell execute, this returns right after starting, without waiting for the
			// program.
			if (!useShellExecute)
				newProcess.WaitForExit();

			return rtValue;
		}

		// Windows finds a program in its working directory; Mono looks in the caller's: give it the full path
		internal static void resolveFileName(ProcessStartInfo psi)
		{
			// Example: WorkingDirectory "tools" and FileName "run.exe" become the absolute path of
			// tools/run.exe, but only if that file exists; otherwise FileName is left alone.
			if (psi.WorkingDirectory != "" && File.Exists(Path.Combine(psi.WorkingDirectory, psi.FileName)))
				psi.FileName = Path.GetFullPath(Path.Combine(psi.WorkingDirectory, psi.FileName));
		}

		/// <summary>
		/// Only the first process with the name is used; with none, proc[0] throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static void bringProcessWindowToFront( string processName )
		{
			Process[] proc = Process.GetProcessesByName( processName );

			IntPtr focusOnWindow = proc[ 0 ].MainWindowHandle;

			if ( focusOnWindow != GetForegroundWindow() )
			{
				uint HostForegroundWindow = GetWindowThreadProcessId( GetForegroundWindow(),null );

				uint LocalWindowThread = GetWindowThreadProcessId( focusOnWindow,null );

				if ( HostForegroundWindow != LocalWindowThread )
				{
					// The input of the two threads is joined only for the SetForegroundWindow call
					// and is detached right after.
					AttachThreadInput( HostForegroundWindow,LocalWindowThread,true );

					SetForegroundWindow( focusOnWindow );

					AttachThreadInput( HostForegroundWindow,LocalWindowThread,false );
				}
				else
					SetForegroundWindow( focusOnWindow );

				// A minimized window is restored; otherwise it is just shown.
				if (IsIconic( focusOnWindow ) )
					ShowWindow( focusOnWindow,SW_RESTORE );
				else
					ShowWindow( focusOnWindow,SW_SHOW );
			}
		}

		/// <summary>
		/// Returns true when at least one process with that name was found; each one gets Kill.
		/// </summary>
		public static bool killProcess(string processName)
		{
			bool rtValue = false;
			Process[] proc = Process.GetProcessesByName( processName );
			Process.GetProcesses();
			if (proc.Length != 0)
			{
				foreach (Process p in proc)
					p.Kill();
				rtValue = true;
			}
			return rtValue;
		}
	}
}
