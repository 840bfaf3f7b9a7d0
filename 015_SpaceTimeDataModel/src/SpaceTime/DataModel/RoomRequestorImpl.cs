/*
 * Collects room requests, one per event with its expected gain, in a list that every method locks,
 * so remote callers can add and read requests concurrently. Each new batch is announced to the
 * data adapter. SubmitRoomReservation builds an XML room node, with an isA edge to room and one p
 * element per reservation property, and asks the adapter to create it. The pending requests are
 * then cleared whether or not the node was created, and the adapter is told the outcome.
 */
using System;
using System.Collections;
using System.Globalization;
using Ch.Elca.Iiop.Idl;

namespace SpaceTime.DataModel
{
	/// <summary>
	/// Keeps the rooms the optimizer asks for (one request per event, with its expected gain) until the
	/// reservation system answers: a submitted reservation becomes a room of the world state.
	/// </summary>
	public class RoomRequestorImpl : MarshalByRefObject, RoomRequestor
	{
		private SpaceTimeDataAdapterImpl _dAdapt;
		private ArrayList _requests = new ArrayList();

		public RoomRequestorImpl(SpaceTimeDataAdapterImpl dAdapt)
		{
			_dAdapt = dAdapt;
		}

		public override object InitializeLifetimeService()
		{
			// A null lease means the remoting runtime never expires this object while clients
			// still hold references to it.
			return null;
		}

		public bool RequestRooms(string[] eventIds, double[] expectedGains)
		{
			lock (_requests)
			{
				// The two arrays are paired by index; if expectedGains is shorter, the pairs
				// before the missing index have already been added when the exception is thrown.
				for (int i = 0; i < eventIds.Length; i++)
					_requests.Add(new RoomRequestImpl(eventIds[i], expectedGains[i]));
			}
			// Called after the lock is released, so the adapter can read the requests without
			// blocking.
			_dAdapt.NotifyRoomsRequested();
			return true;
		}

		public RoomRequest[] GetRoomRequests()
		{
			lock (_requests)
			{
				// ToArray returns a new array, so callers get a snapshot that later adds or clears
				// do not change.
				return (RoomRequest[])_requests.ToArray(typeof(RoomRequest));
			}
		}

		public void SubmitRoomReservation(RoomReservation reservation)
		{
			string xml = "<node id=\"" + reservation.RoomId + "\"><edge type=\"isA\" to=\"room\"/>";
			for (int i = 0; i < reservation.PropertiesCount(); i++)
				xml += "<p type=\"" + reservation.PropertyNameAt(i) + "\">" + reservation.PropertyValueAt(i).ToString(CultureInfo.InvariantCulture) + "</p>";
			// A null result from CreateNode counts as a failed reservation.
			bool added = _dAdapt.CreateNode(xml + "</node>") != null;
			lock (_requests)
			{
				_requests.Clear();
			}
			_dAdapt.NotifyRoomsRequestProcessed(added);
		}
	}

	[Serializable()]
	public class RoomRequestImpl : RoomRequest
	{
		public RoomRequestImpl(string eventId, double gain)
		{
			m__eventId = eventId;
			m__gain = gain;
		}
	}
}

namespace SpaceTime.DataModel
{
	/// <summary>
	/// A room the reservation system reserved: its time, id and properties.
	/// </summary>
	[Serializable()]
	public class RoomReservationImpl : RoomReservation
	{
		public RoomReservationImpl(double startTime, double endTime, string roomId, string[] propNames, double[] propValues)
		{
			m__startTime = startTime;
			m__endTime = endTime;
			m__roomId = roomId;
			m__propNames = propNames;
			m__propValues = propValues;
		}

		public override double StartTime
		{
			get { return m__startTime; }
		}

		public override double EndTime
		{
			get { return m__endTime; }
		}

		public override string RoomId
		{
			get { return m__roomId; }
		}

		public override int PropertiesCount()
		{
			return m__propNames.Length;
		}

		public override string PropertyNameAt(int index)
		{
			return m__propNames[index];
		}

		public override double PropertyValueAt(int index)
		{
			return m__propValues[index];
		}
	}
}
