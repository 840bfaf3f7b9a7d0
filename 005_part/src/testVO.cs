using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels; // for ChannelServices
using Ch.Elca.Iiop;
using SpaceTimeMain;

namespace st_testvo
{
	class testVO
	{
		[STAThread]
		static void Main(string[] args)
		{
			
			STMSession session = tryConnectingToSession();

			// Test it's running/connected.
			try 
			{
				session.getScore();
			}
			catch
			{
				Console.WriteLine("Could not find an instance of SpaceTime session running.");
				Environment.Exit(0);
			}
			Console.WriteLine("SpaceTime session found, running Vendor Optimization...");

			session.runVendorOptimizerForOutput();

		}

		private static STMSession tryConnectingToSession()
		{
			// Create a channel
			IiopClientChannel channel = new IiopClientChannel(); // client channel.  
			ChannelServices.RegisterChannel(channel);

			// Now retrieve the session using a well known object (WKO)
			// at the session's IIOP address.

			STMSession session = (STMSession)RemotingServices.Connect(typeof(SpaceTimeMain.STMSession), "iiop://localhost:8087/SpaceTimeSession");
			return session;
		}



	}
}
