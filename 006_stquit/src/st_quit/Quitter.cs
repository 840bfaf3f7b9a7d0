using System;

using Ch.Elca.Iiop;
using Ch.Elca.Iiop.Idl;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;

using SpaceTimeMain;

namespace st_quit
{
  class Quitter
  {
   

    [STAThread]
    static void Main(string[] args)
    {
	    // There should be a running SpaceTime session. Try connecting to it. Exit in huff if can't.
	
      SpaceTimeMain.STMSession session = st_quit.Quitter.tryConnectingToSession();

      // Connect only builds a proxy and contacts nothing, so getScore is the first real call and
      // serves as the liveness check.
      try {
        // Try getting the score.
        session.getScore();
      }
      catch {
        System.Console.WriteLine("Could not find an instance of SpaceTime session running.");
        // Exit code is 0 even when no session is found.
        System.Environment.Exit(0);
      }
      // If we are still here, then we had a live connection to the SpaceTime session.
      System.Console.WriteLine("SpaceTime session found, terminating...");
      
      session.signalExit();
    }

    private static SpaceTimeMain.STMSession tryConnectingToSession() 
    {
        IiopClientChannel channel = new IiopClientChannel();
        // Registering the IIOP channel must precede Connect so the iiop URL resolves.
        ChannelServices.RegisterChannel(channel);
        SpaceTimeMain.STMSession session = (SpaceTimeMain.STMSession) 
            RemotingServices.Connect(typeof(SpaceTimeMain.STMSession), 
            "iiop://localhost:8087/SpaceTimeSession");
        return session;    
    }
  }
}
