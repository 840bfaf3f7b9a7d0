// Stand-in for IIOP.NET's channels (IIOP.NET is in no package registry). IiopChannel(port) serves the objects the
// server marshals, and IiopClientChannel lets clients reach them at iiop://host:port/uri; the calls travel over
// .NET Remoting's own TCP channel, on loopback, with object references published as localhost.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters;
using System.Threading;

namespace Ch.Elca.Iiop
{
	public class IiopChannel : TcpChannel, IChannelSender
	{
		public IiopChannel(int port) : base(Properties(port), null, FullFilter())
		{
			AppDomain.CurrentDomain.ProcessExit += StopChannels;
		}

		// Mono's Environment.Exit hangs while it suspends remoting threads that wait for calls on the pool all TCP channels
		// share (concurrent calls leave several): stop every channel, which aborts them, and wait until they have ended
		private static void StopChannels(object sender, EventArgs e)
		{
			object pool = typeof(TcpChannel).Assembly.GetType("System.Runtime.Remoting.Channels.RemotingThreadPool")
				.GetField("sharedPool", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			ArrayList threads = pool == null ? new ArrayList()
				: new ArrayList((ArrayList)pool.GetType().GetField("runningThreads", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pool));
			foreach (IChannel channel in ChannelServices.RegisteredChannels)
				ChannelServices.UnregisterChannel(channel);
			foreach (Thread thread in threads)
				thread.Join();
		}

		IMessageSink IChannelSender.CreateMessageSink(string url, object remoteChannelData, out string objectURI)
		{
			return IiopSink.Create(new IiopSink.Factory(base.CreateMessageSink), url, remoteChannelData, out objectURI);
		}

		private static IDictionary Properties(int port)
		{
			Hashtable properties = new Hashtable();
			properties["name"] = IiopSink.ChannelName;
			properties["port"] = port;
			properties["bindTo"] = "127.0.0.1";
			properties["machineName"] = "localhost";
			return properties;
		}

		private static IServerChannelSinkProvider FullFilter()
		{
			BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
			provider.TypeFilterLevel = TypeFilterLevel.Full;
			return provider;
		}
	}

	public class IiopClientChannel : TcpClientChannel, IChannelSender
	{
		public IiopClientChannel() : base(IiopSink.ChannelName, null)
		{
		}

		IMessageSink IChannelSender.CreateMessageSink(string url, object remoteChannelData, out string objectURI)
		{
			return IiopSink.Create(new IiopSink.Factory(base.CreateMessageSink), url, remoteChannelData, out objectURI);
		}
	}

	// Passes each call on to the TCP sink, with its iiop:// target turned into the tcp:// one the server knows.
	internal class IiopSink : IMessageSink
	{
		public const string ChannelName = "IIOPChannel";

		public delegate IMessageSink Factory(string url, object remoteChannelData, out string objectURI);

		private IMessageSink m_next;

		private IiopSink(IMessageSink next)
		{
			m_next = next;
		}

		// iiop:// urls become tcp:// ones; object references (no url) go to TCP as they are; other schemes are not ours
		public static IMessageSink Create(Factory tcp, string url, object remoteChannelData, out string objectURI)
		{
			objectURI = null;
			if (url == null)
				return tcp(null, remoteChannelData, out objectURI);
			if (!url.StartsWith("iiop://"))
				return null;
			IMessageSink next = tcp(Tcp(url), remoteChannelData, out objectURI);
			return next == null ? null : new IiopSink(next);
		}

		private static string Tcp(string url)
		{
			return url.StartsWith("iiop://") ? "tcp://" + url.Substring("iiop://".Length) : url;
		}

		public IMessage SyncProcessMessage(IMessage msg)
		{
			return m_next.SyncProcessMessage(Retarget(msg));
		}

		public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
		{
			return m_next.AsyncProcessMessage(Retarget(msg), replySink);
		}

		public IMessageSink NextSink
		{
			get { return m_next; }
		}

		private static IMessage Retarget(IMessage msg)
		{
			string uri = msg.Properties["__Uri"] as string;
			if (uri != null)
				msg.Properties["__Uri"] = Tcp(uri);
			return msg;
		}
	}
}
