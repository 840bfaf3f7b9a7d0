using System;

namespace SpaceTimeMain
{
	/// <summary>
	/// Orders changes by Score from highest to lowest, the reverse of VendorChange.CompareTo, so a
	/// sort using this puts the best-scored change first.
	/// </summary>
	public class VendorChangeSort : System.Collections.IComparer
	{
		public int Compare(Object x, Object y)
		{
			// Both arguments must be VendorChange. Any other type throws InvalidCastException
			// here, and a null throws when its Score is read.
			VendorChange v1 = (VendorChange)x;
			VendorChange v2 = (VendorChange)y;

			// have to sort in descending order, which would be reverse of SortedList.
			return v2.Score.CompareTo(v1.Score);
		}
	}

	/// <summary>
	/// This class provides the framework for looking at what a particular change is, and stors the information surrounding that change, with a
	/// few convenience methods for accessing that information.
	/// </summary>
	public class VendorChange : IComparable
	{
		/// <summary>
		/// Every field is set only by the constructor and exposed read-only, so a change never
		/// alters after it is built.
		/// </summary>
		private ChangeType type;
		private string vendor;
		private string room;
		private string item;
		private int change;
		private int cost;
		private double score;
		private string startDate;
		private string startTime;
		private int duration;
		private string eventId;
		private string url;

		/// <summary>
		/// Returns the type of change that this is.
		/// </summary>
		public ChangeType Type
		{
			get
			{
				return type;
			}
		}

		/// <summary>
		/// Returns the vendor that this vendor is referring to.
		/// </summary>
		public string Vendor
		{
			get
			{
				return vendor;
			}
		}

		/// <summary>
		/// Returns the room that this change is referring to.
		/// </summary>
		public string Room
		{
			get
			{
				return room;
			}
		}

		/// <summary>
		/// Returns the item that this change is referring to.
		/// </summary>
		public string Item
		{
			get
			{
				return item;
			}
		}

		/// <summary>
		/// Returns the amount of change that the change should have.
		/// </summary>
		public int Change
		{
			get
			{
				return change;
			}
		}

		/// <summary>
		/// Returns the value that the previous item was purchased for.
		/// </summary>
		public int Cost
		{
			get
			{
				return cost;
			}
		}

		/// <summary>
		/// Returns the score between the change and the vendor.
		/// </summary>
		public double Score
		{
			get
			{
				return score;
			}
		}

		/// <summary>
		/// Returns the start time of the change that should happen
		/// </summary>
		public string StartTime
		{
			get
			{
				return startTime;
			}
		}

		/// <summary>
		/// Returns the start date of the change that should happen
		/// </summary>
		public string StartDate
		{
			get
			{
				return startDate;
			}
		}

		/// <summary>
		/// Returns the duration of the change that should happen
		/// </summary>
		public int Duration
		{
			get
			{
				return duration;
			}
		}

		/// <summary>
		/// Returns the Id of the event that this change is meant for
		/// </summary>
		public string EventID
		{
			get
			{
				return eventId;
			}
		}

		/// <summary>
		/// Returns the URL of the best vendor to send to.
		/// </summary>
		public string URL
		{
			get
			{
				return url;
			}
		}

		/// <summary>
		/// This is a member function from the IComparable interface, where it allows you to order your objects sequentially and tell their
		/// natural ordering.
		/// </summary>
		/// <param name="o">A VendorChange object (no shit?)</param>
		/// <returns>An integer representing whether this vendor is less than (-1), the same (0), or greater than (1) the object we compare it to.</returns>
		public int CompareTo(object o)
		{
			// Anything that is not a VendorChange, including null, compares as equal (0) rather
			// than throwing.
			if (o is VendorChange)
			{
				VendorChange objectInLocalMenoryPerish = (VendorChange)o;
				// Ascending by score, so a change scoring 2.5 compared with one scoring 4.0 gives
				// a negative result.
				return Score.CompareTo(objectInLocalMenoryPerish.score);
			}
			return 0;
		}

		/// <summary>
		/// This is a convenience constructor for building a change for storage and comparison.
		/// </summary>
		/// <param name="ct">The type of change</param>
		/// <param name="v">The vendor that this change is about</param>
		/// <param name="r">The room that this change is about (if any)</param>
		/// <param name="i">The item that this change is about</param>
		/// <param name="c">The amount of change that the change should have - the amount of the item that should be bought or sold</param>
		/// <param name="co">The amount that the current vendor has the item for</param>
		/// <param name="sc">The score that this item should have compared to the vendor.</param>
		public VendorChange(ChangeType ct, string v, string r, string i, int c, int co, double sc, string sd, string st, int d, string ei, string u)
		{
			// Arguments are positional. sd, st, d, ei and u land in StartDate, StartTime,
			// Duration, EventID and URL in that order.
			type = ct;
			vendor = v;
			room = r;
			item = i;
			change = c;
			cost = co;
			score = sc;
			startDate = sd;
			startTime = st;
			duration = d;
			eventId = ei;
			url = u;
		}
	}
}
