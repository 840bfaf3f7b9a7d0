using System;
using System.Collections;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SpaceTimeMain
{
	/// <summary>
	/// A message queue for sending and receiving messages across a network.
	/// User calls Listen() or Connect() to start the socket thread
	/// and Dispose() to stop it.
	/// SendMessage sends a message to the remote end, and received messages can
	/// be retrieved from the message queue using GetMessage.
	/// Count returns the number of messages in the outgoing queue.
	/// GetMessage removes and returns the oldest message sent by the Pocket PC.
	/// </summary>
	public class NetMessageQueue : IDisposable
	{
		/// <summary>
		/// These numbers go over the wire as the op code, so both ends must use the same values.
		/// Renumbering breaks the protocol.
		/// </summary>
		public enum OpCode
		{
			RequestWorldState = 1,
			ReturnWorldState = 2,
			CommitWorldState = 3,
			AdviseWorldState = 4,
			ReturnAssignments = 5,
			Elicit = 6,
			ReturnError = 7, 
			OptimizationResults = 8,
			AdviseWithFixed = 9,
			AdviseWithNoPenalty = 10,
			AdviseWithPenalty1 = 11,
			AdviseWithPenalty2 = 12, 
			AdviseWithPenalty3 = 13,
			AdviseWithPenalty4 = 14,
			SendScore = 15,
			RunElicitor = 16,
			AllowOptimizerUse = 17,
			SetDebugMode = 18,
			NodeChanged = 19, 
			StopOptimizer = 20,
			CancelOptimizer = 21,
			SendStatusString = 22,
			OperationComplete = 23,
			SetEstimatedOperationTime = 24, 
			SetMaximalLoss = 25,
			SetElicitationModeInGUI = 26,
			InvokeWBE = 27,
			SetMaxEventLoss = 28,
			SetMaxRoomRequests = 29,
			SetMaxPrefLoss = 30,
			SetMaxStartLoss = 31,
		};

		/// <summary>
		/// A network message made of an operation code and a string content,
		/// which is sent as UTF-8.
		/// </summary>
		public class Message
		{
			/// <summary>
			/// Kept as an int, so a received code with no named member still survives the cast back
			/// to OpCode.
			/// </summary>
			private int _opCode;
			private string _content;


			public Message(OpCode opCode, string content)
			{
				_opCode = (int)opCode;
				_content = content;
			}

			public OpCode OpCode
			{
				get { return (OpCode) _opCode; }
			}


			public string Content
			{
				get { return _content; }
			}
		};

		/// <summary>
		/// Port number for communicating with the pocket PC. Must
		/// be the same number set on the Pocket PC end.
		/// </summary>
		private const int PORT_NUMBER = 2000;

		/// <summary>
		/// Outgoing message buffer (from host to Pocket PC.)
		/// </summary>
		private Queue _inQueue;

		/// <summary>
		/// Incoming message buffer.
		/// </summary>
		private Queue _outQueue;

		/// <summary>
		/// Host thread that services the server socket and performs message
		/// transfer from the outgoing message buffer to the Pocket PC.
		/// </summary>
		private Thread _thread;

		/// <summary>
		/// True if thread should run in listen for client connect mode. False if 
		/// thread tries to connect to a server. Must call Listen() or Connect()
		/// to set mode.
		/// </summary>
		private bool _isServer;


		/// <summary>
		/// IP address entered by user. This should be an IPv4 address in dotted-decimal
		///  form as a string.
		/// </summary>
		private String _targetHostname;

		/// <summary>
		/// True if thread should be killed.
		/// </summary>
		private bool _exitThread;

		/// <summary>
		/// Socket object for listening for connections if running in server mode.
		/// </summary>
		private Socket _listenerSocket;

		/// <summary>
		/// Current connected socket.
		/// </summary>
		private Socket _socket;

		/// <summary>
		/// List of objects that wish to receive notification of incoming messages.
		/// </summary>
		private ArrayList _listeners;

		/// <summary>
		/// Interface to be implemented by classes that want to receive read notification
		/// of incoming messages. To use, first call AddListener and pass it this object.
		/// Then messageReceived will be sent to this object whenever a new message has
		/// been put into the queue.
		/// </summary>
		public interface INetMessageQueueListener
		{
			void MessageReceived();
		}


		/// <summary>
		/// Creates the queue. Returns immediately; call Listen() or Connect() to start.
		/// </summary>
		public NetMessageQueue() 
		{
			// _inQueue holds messages waiting to be sent, and _outQueue holds received messages.
			// Each is locked on its own SyncRoot.
			_inQueue = new Queue();
			_outQueue = new Queue();
			_isServer = false;
			_targetHostname = null;
			_exitThread = false;
			_listeners = new ArrayList();
			// The thread is created but not started. A Thread can only be started once, so after
			// it ends Listen and Connect cannot run it again.
			_thread = new Thread( new ThreadStart(ThreadProc) );
		}


		/// <summary>
		/// Tells the queue to listen for new clients; these should be able to connect
		/// without any additional change in configuration as they are only looking
		/// for connections on port 2000.
		/// </summary>
		public void Listen()
		{
			// A call while the thread is running is ignored and leaves the mode unchanged.
			if (_thread.IsAlive)
			{
				return;
			}
			_isServer = true;
			_thread.Start();
		}


		/// <summary>
		/// Required in client mode; stop listening for a socket connection, and
		/// instead try to open a connection to the specified host. Host name
		/// should be of the form "xxx.xxx.xxx.xxx".
		/// </summary>
		/// <param name="host">Target host address.</param>
		public void Connect(String host)
		{
			if (_thread.IsAlive)
			{
				return;
			}
			_isServer = false;
			_targetHostname = host;
			_thread.Start();
		}


		/// <summary>
		/// Add listeners to incoming message queue here.
		/// Implement interface INetMessageQueueListener in calling object.
		/// </summary>
		public void AddListener(INetMessageQueueListener listener)
		{
			_listeners.Add(listener);
		}
		
		
		/// <summary>
		/// Puts the message in the outgoing buffer, to be sent by the host thread.
		/// Locks the outgoing buffer while inserting. Returns immediately after
		/// inserting message in buffer, though (it does not block until the
		/// message has been sent.)
		/// </summary>
		/// <param name="message">Message to send.</param>
		public void SendMessage(Message message)
		{
			lock (_inQueue.SyncRoot)
			{
				Console.WriteLine("Sending message of type " +
					((OpCode)message.OpCode).ToString());
				_inQueue.Enqueue(message);
			}
		}


		/// <summary>
		/// Total number of messages in the outgoing message buffer.
		/// </summary>
		public int Count
		{
			get 
			{
				int count;
				lock(_outQueue.SyncRoot)
				{
					count = _outQueue.Count;
				}

				return count;
			}
		}


		/// <summary>
		/// Remove and return a message from the outgoing queue. Only returns
		/// messages that originate on the Pocket PC.  Locks on message queue
		/// while removing.
		/// </summary>
		public Message GetMessage()
		{
			// I don't like locking on _outQueue for this, but no other shared
			// objects are modified by it, so in practice it shouldn't
			// take very long.
			Message message;
			lock(_outQueue.SyncRoot)
			{
				// Dequeue throws InvalidOperationException on an empty queue, so check Count
				// first.
				message = (Message) _outQueue.Dequeue();
			}

			return message;
		}

		/// <summary>
		/// Returns IP address of remote host, or null if connection is not established.
		/// </summary>
		public IPAddress RemoteAddress
		{
			get
			{
				if (_socket == null || !_socket.Connected)
				{
					return null;
				}
				IPEndPoint ep = _socket.RemoteEndPoint as IPEndPoint;
				if (ep == null)
				{
					return null;
				}
				return ep.Address;
			}
		}

		/// <summary>
		/// Turns a 32-bit integer into 4 bytes, with the MSB stored leftmost in
		/// an array.
		/// </summary>
		/// <param name="val">Integer to convert.</param>
		/// <returns></returns>
		private byte[] EncodeInt(int val)
		{
			byte[] retArray = new byte[4];

			// Big-endian layout, for example 258 becomes {0, 0, 1, 2}.
			retArray[0] = (byte) ((val >> 24) & 0xFF);
			retArray[1] = (byte) ((val >> 16) & 0xFF);
			retArray[2] = (byte) ((val >> 8) & 0xFF);
			retArray[3] = (byte) ((val) & 0xFF);

			return retArray;
		}

		
		/// <summary>
		/// Turns an array of 4 bytes into a 32-bit integer, with the leftmost index
		/// being the most significant bit, and making no assumptions about
		/// the endianness of the host machine.
		/// </summary>
		/// <param name="bytes">Byte array to convert.</param>
		/// <returns></returns>
		private int DecodeInt(byte[] bytes)
		{
			// {0, 0, 1, 2} gives 258. A first byte of 128 or more gives a negative int, which
			// mirrors EncodeInt for negative values.
			return (bytes[0] << 24) +
					(bytes[1] << 16) +
					(bytes[2] << 8) +
					(bytes[3]);
		}


		/// <summary>
		/// Host thread routine. Handles both server and client mode socket management.
		/// Can close the socket and re-connect if the socket is closed by either end
		/// or an error occurs. For server mode, automatically calls Accept on the server
		/// socket when a client can be connected. Will listen for duration of program.
		/// Message output is preferred to message input, with a delay of 200ms between
		/// send / receive events.
		/// </summary>
		private void ThreadProc()
		{
			// The listener is bound once, outside the try. If the port is taken, the exception
			// ends the thread. Listen(1) allows one pending connection.
			if (_isServer)
			{
				_listenerSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				_listenerSocket.Bind(
					new IPEndPoint(IPAddress.Any, PORT_NUMBER));
				_listenerSocket.Listen(1);
			}

			// Each pass makes sure there is a connection, sends all queued messages, reads whole
			// incoming messages, then sleeps.
			while (!_exitThread)
			{
				try
				{
					if (_isServer)
					{
						if (_socket == null)
						{
							// Block until client is available
							_socket = _listenerSocket.Accept();
							// Accept blocks. Dispose closes the listener, which makes Accept
							// throw; the catch handles it and the loop then sees _exitThread.
							Console.WriteLine("Server connected");
						}
						else if (!_socket.Connected)
						{
							_socket.Close();
							_socket = _listenerSocket.Accept();
						}
						else
						{
							// pass, socket is connected and open
						}
					}
					else
					{
						if (_socket == null)
						{
							_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
						}
						if (!_socket.Connected)
						{
							// The target string is resolved through DNS, and only the first
							// address returned is used.
							IPHostEntry host = Dns.GetHostByAddress(_targetHostname);
							_socket.Connect(
								new IPEndPoint(host.AddressList[0], PORT_NUMBER));
							Console.WriteLine("Client connected");
						}
						else
						{
							// pass, socket is connected and open
						}
					}
					// Only this thread dequeues from _inQueue, so a nonzero count read here still
					// holds when the lock is taken below.
					while (_inQueue.Count > 0)
					{
						// If the socket is not writable, it is dropped and the unsent messages
						// stay queued for the next connection.
						if (_socket.Poll(0, SelectMode.SelectWrite))
						{
							Message message = null;
                            			    lock(_inQueue.SyncRoot)
		                                    {
		                             		message = (Message) _inQueue.Dequeue();
						    }

	                                    	// Frame layout is a 4-byte op code, then a 4-byte body
	                                    	// length, then the body. The length counts UTF-8
	                                    	// bytes, not characters, so "é" has length 2.
	                                    	byte[] bytes = Encoding.UTF8.GetBytes(message.Content);

	                                    	byte[] bpCode = EncodeInt((int)message.OpCode);
	                                    	byte[] blength = EncodeInt(bytes.Length);
	                                    	_socket.Send(bpCode);
	                                    	_socket.Send(blength);
					    	// Sent in 1024-byte chunks, for example 2500 bytes go as 1024, 1024
					    	// and 452.
					    	for (int i = 0; i < bytes.Length; i += 1024)
					    	{
						    int bytesToSend = (i + 1024 > bytes.Length) ? (bytes.Length - i) : (1024);
						    _socket.Send(bytes, i, bytesToSend, SocketFlags.None);
					    	}
						}
						else
						{
							Console.WriteLine("Listening...");
							_socket.Close();
							_socket = null;
							break;
						}
					}
					if (_socket == null)
					{
						continue;
					}
					// A readable socket with nothing to read means the peer has closed the
					// connection.
					if (_socket.Poll(0, SelectMode.SelectRead) && _socket.Available == 0)
					{
						// If closed but there are no more bytes to read, we
						// close the socket
						_socket.Close();
						_socket = null;
						continue;
					}
					while (_socket.Available > 0)
					{
						// Waits until the full 8-byte header has arrived. The body is then read
						// with blocking receives until complete.
						if (_socket.Available < 8)
						{
							break;
						}
						byte[] magicBytes = new byte[4];
						_socket.Receive(magicBytes, 4, SocketFlags.None);

						int opCode = DecodeInt(magicBytes);

						_socket.Receive(magicBytes, 4, SocketFlags.None);

						int bodyLength = DecodeInt(magicBytes);

						// The size comes straight from the peer's length field.
						byte[] bodyBytes = new byte[bodyLength];
						if (bodyLength > 0)
						{
							int bytesRead = 0;
							while (bytesRead < bodyLength)
							{
								int readCount = _socket.Receive(bodyBytes, bytesRead,
									Math.Min(2048, bodyLength - bytesRead), SocketFlags.None);
								// Zero bytes means the peer closed mid-message. The throw sends
								// control to the catch, which closes the socket.
								if (readCount == 0)
								{
									throw new SocketException();
								}
								bytesRead += readCount;
							}
						}

						// The message is queued before listeners are notified, so a listener may
						// call GetMessage. Listeners run on this socket thread, and while they run
						// no sending or receiving happens.
						Message message = new Message((OpCode)opCode,
							Encoding.UTF8.GetString(bodyBytes));

						lock (_outQueue.SyncRoot)
						{
							_outQueue.Enqueue(message);
						}

						// Notify anybody who is interested
						foreach (INetMessageQueueListener listener in _listeners)
						{
							listener.MessageReceived();
						}
					}
					// This 200 ms pause sets the polling rate for both sending and receiving.
					Thread.Sleep(200);
				}
				catch (Exception)
				{
					// Make sure the socket gets closed, if possible, before
					// trying to reconnect
					if (_socket != null)
					{
						// After any error the socket is closed, and the next pass accepts or
						// connects again.
						_socket.Close();
						_socket = null;
					}
				}
			}
		}

		/// <summary>
		/// Clean up - tells the thread to exit and waits for it to finish.
		/// </summary>
		public void Dispose()
		{
			// Closing the listener unblocks a pending Accept. Join then waits for the loop to see
			// the flag. Join throws if neither Listen nor Connect started the thread.
			_exitThread = true;
			if (_listenerSocket != null)
			{
				_listenerSocket.Close();
			}
			_thread.Join();
		}
	}
}
