/*
 * Serializable record of an event's room, start time and duration, each with a fixed flag.
 */
using System;

namespace SpaceTime.DataModel
{
	[Serializable]
	public struct Assignment
	{
		public string    _eventName;
		public string    _roomName;
		public int       _startTime;
		public int       _duration;
		public bool      _roomFixed;
		public bool      _startTimeFixed;
		public bool      _durationFixed;
	}

}
