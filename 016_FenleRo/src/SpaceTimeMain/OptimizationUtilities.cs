/*
 * Launches the external Opt.exe from the ../lib working directory in a minimized window, passing
 * paths and settings as one space-separated argument string. The two overloads with explicit paths
 * start the process themselves and block until it exits. The Parameters overload uses fixed
 * relative paths and hands the process to ProcessStarter.runApplication. A separate helper turns
 * the configured optimizer and friction times into a whole-second estimate.
 */
using System;
using System.Diagnostics;
using SpaceTime.DataModel;

namespace SpaceTimeMain
{
	/// <summary>
	/// Creates a new process to run SpaceTime optimizer. This class uses the current
	/// parameter settings to run an optimization.
	/// </summary>
	class OptimizationUtilities
	{
		public OptimizationUtilities()
		{
		}

		public static void runOptimizer(string input, string output, int seed, int moSteps, double moTime)
		{
			
			ProcessStartInfo psi = new ProcessStartInfo();
			psi.FileName = "Opt.exe";
			psi.WindowStyle = ProcessWindowStyle.Minimized;
			psi.WorkingDirectory = "../lib";
			// Arguments are joined without quoting, so paths must not contain spaces. For example,
			// a.stp, b.stp, seed 7, 100 steps and time 2.5 give "a.stp b.stp 7 0 100 2.5".
			psi.Arguments = input + " " + output + " " + seed + " 0 "+ (moSteps).ToString() + " " + moTime.ToString();   
			ProcessStarter.resolveFileName(psi);
			Process p = new Process();
			p.StartInfo = psi;
			
			p.Start();
			p.WaitForExit();
		}

		public static void runOptimizer(string input, string output)
		{
			
			ProcessStartInfo psi = new ProcessStartInfo();
			psi.FileName = "Opt.exe";
			psi.WindowStyle = ProcessWindowStyle.Minimized;
			psi.WorkingDirectory = "../lib";
			psi.Arguments = input + " " + output;
			ProcessStarter.resolveFileName(psi);
			Process p = new Process();
			p.StartInfo = psi;
			
			p.Start();
			p.WaitForExit();
		}

		public static void runOptimizer(Parameters param)
		{
			ProcessStartInfo psi = new ProcessStartInfo();
			psi.FileName = "Opt.exe";
			psi.WindowStyle = ProcessWindowStyle.Minimized;
			psi.WorkingDirectory = "../lib";
			psi.Arguments = "../db/worldstate.stp " + // input
				"../temp/assignments.stp " + // output
				"0 " + 
				"1 " + 
				(param.optSteps).ToString() + 
				" " + (param.optTime).ToString() +
				" " + (param.startTimeGran).ToString() + 
				" " + (param.durationGran).ToString() +
				" " + (param.accEventScore).ToString() +
				" " + (param.minUnlockGains).ToString() + 
				" 1 " +
				(param.minScore).ToString() +
				" " + (param.minimumEventGain).ToString(); 
			//adding the service score
			psi.Arguments = psi.Arguments + " " + (param.serviceScore).ToString();
			// start the opt process in background
			ProcessStarter.runApplication(psi,"Optimizer");
		}
		
		public static int getOptimizerRunTimeEstimate(Parameters param)
		{
			// Math.Round rounds halves to even, so optTime 10 plus frictTime 2.5 gives 12.5 and an
			// estimate of 12.
			int timeEst = (int) System.Math.Round(param.optTime + param.frictTime);
			System.Console.WriteLine("Time estimate for optimization is: " + timeEst + " seconds.");
			return timeEst;
		}

	}
}
