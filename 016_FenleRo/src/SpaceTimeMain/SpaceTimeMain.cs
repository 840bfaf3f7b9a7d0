/*
 * Console entry point for the backend. It answers a help request and exits. Otherwise it moves to
 * the executable's folder, rewrites the schema location in the world state file, and starts an
 * STMSession from key=value arguments. It then polls the session each second and exits once the
 * session reports TimeToQuit. On an exception it prints the stack trace, removes temporary files
 * and folders, and rethrows.
 */
using System;
using System.Collections;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.CompilerServices;

/// <summary>
/// Makes the middleware available to other clients
/// </summary>

namespace SpaceTimeMain
{
	class SpaceTimeMain
	{
		// for setting the console's title:
		[DllImport("kernel32.dll",EntryPoint="SetConsoleTitle")]
		public static extern bool SetConsoleTitle(string lpConsoleTitle);

		public STMSession curSession;

		[STAThread]
		static void Main(string[] args)
		{
			if(args.Length >= 1)
			{
				if(args[0].ToLower().IndexOf("help") != -1 || args[0].IndexOf("?") != -1)
				{ // help is requested
					STMSession.printHelp();
					return;
				}

			}

			// DllNotFoundException derives from TypeLoadException, so this catch also covers a
			// missing kernel32.
			try { SetConsoleTitle("STM Backend"); } catch (TypeLoadException) { }	// no kernel32 off Windows
			
			// Change directory to the location of DLL
			String s = Environment.GetCommandLineArgs()[0];
			s = s.Replace("\"", "");
			// The cut keeps the trailing separator. A bare program name with no separator leaves
			// the directory unchanged.
			int lastBackSlash = s.LastIndexOfAny(new char[] { '\\', '/' });
			if( lastBackSlash != -1)
			{
				String currentDir = s.Substring(0, lastBackSlash+1); 
				Environment.CurrentDirectory = currentDir;
			}

			Console.WriteLine("Working directory set to: " + Environment.CurrentDirectory);

			try
			{
				// The real work happens in the middleware dll
				SpaceTimeMain obj = new SpaceTimeMain();
				// This replaces the initializer's value with the new working directory. Unlike the
				// initializer, it keeps backslashes as they are.
				obj.myDirectory = System.Environment.CurrentDirectory;
				FileUtilities.setTheSchemaLocationInFile(@"../db/worldstate.stp",obj.myDirectory, obj.nonLocal, obj.globalXSDLocation);

				if(args.Length > 0)
				{
					Hashtable options = new Hashtable(args.Length);
					foreach(string arg in args)
					{
						// Arguments without exactly one '=' are ignored. Keys are upper-cased, so
						// "port=1" and "PORT=2" collide and Hashtable.Add throws.
						String[] value = arg.Split(new char[] { '=' } );
						if(value.Length == 2)
							options.Add(value[0].ToUpper(), value[1]);
					}
					obj.curSession = new STMSession(options);
				}
				else
					obj.curSession = new STMSession();
			
				Thread.Sleep(1000);
				Console.WriteLine("STM Backend started");
				// main thread of execution
				while(true)
				{
					Thread.Sleep(1000);
					if(obj.curSession.TimeToQuit)
						System.Environment.Exit(0);
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("Exception encountered. In most cases you can keep working with the system. Stack trace follows for debugging purposes:");
				Console.WriteLine(e.StackTrace);
				FileUtilities.cleanupTempFiles();
				FileUtilities.cleanupFolders();
				// The exception is rethrown after cleanup, so the process still ends with it.
				throw(e);
			}

		}

		private String globalXSDLocation = "http://schemas.example/xsd";
		private bool nonLocal = false;

		private String myDirectory = System.IO.Directory.GetCurrentDirectory().Replace('\\','/');
	}
}
