// Stand-in for resopt.exe, SpaceTime's resource optimizer (an outside program whose source is not here).
// It takes no arguments and reads nothing; the server keeps only its standard output
// (temp/resourceOptimizerStats.txt) and then chooses the orders from its own pre-orders.
using System;

namespace resopt
{
	public class ResourceOptimizer
	{
		static int Main(string[] args)
		{
			Console.WriteLine("resopt: resource optimizer stand-in, started " + DateTime.Now.ToString("u"));
			Console.WriteLine("resopt: no resource model to optimize; the pre-orders are left to the vendor chooser");
			return 0;
		}
	}
}
