/*
 * Pairs a NetMessageQueue.Message with an integer priority so messages can be sorted; CompareTo
 * orders them by ascending priority.
 */
using System;

namespace SpaceTimeMain
{
	/// <summary>
	/// A network message paired with a priority; instances compare by priority.
	/// </summary>
	public class PrioritizedMessage : IComparable
	{
		private int Priority;
		private NetMessageQueue.Message Message;

		public PrioritizedMessage()
		{
			// A new instance holds a RequestWorldState message with null content and priority 1.
			Message = new NetMessageQueue.Message(NetMessageQueue.OpCode.RequestWorldState, null);
			Priority = 1;
		}

		public int priority
		{
			get { return Priority; }
			set { Priority = value; }
		}

		public NetMessageQueue.Message message
		{
			get { return Message; }
			set { Message = value; }
		}

		public int CompareTo(object obj)
		{
			PrioritizedMessage other = (PrioritizedMessage)obj;
			return Priority.CompareTo(other.Priority);
		}
	}
}
