/*
 * Connects over IIOP remoting to a SpaceTime session on the local machine, probes it with a score
 * request, and runs vendor optimization only if that probe does not throw.
 */
using SpaceTimeMain;

namespace st_testvo {
using System;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Http;
    class testVO
    {
        [STAThread]
        static void Main(string[] args)
        {
            STMSession session = tryConnectingToSession();
            try {
                // Connect only creates a proxy, so this is the first remote call and decides
                // whether a session is reachable.
                session.getScore();
            } catch (Exception) {
                System.Console.WriteLine("Could not find an instance of SpaceTime session running.");
                System.Environment.Exit(0);
            }

            System.Console.WriteLine("SpaceTime session found, running Vendor Optimization...");
            session.runVendorOptimizer();
        }

        private static STMSession tryConnectingToSession( )
        {
            Ch.Elca.Iiop.IiopClientChannel defaultChannel;
            defaultChannel = new Ch.Elca.Iiop.IiopClientChannel();
            
            // Registering the client channel first lets Connect handle the iiop URL.
            ChannelServices.RegisterChannel( defaultChannel );

            STMSession session = (STMSession)RemotingServices.Connect(typeof(STMSession), "iiop://localhost:8087/SpaceTimeSession");
            return session;
        }
    }
}
