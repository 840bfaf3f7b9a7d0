using System;

namespace SpaceTimeMain
{
	/// <summary>
	/// Every field starts as an empty string, but the ten-argument constructor and the setters
	/// store whatever they are given, null included.
	/// </summary>
	public class OldStringGroup
	{
		public string personToContact
		{
			get { return PersonToContact; }
			set { PersonToContact = value; }
		}

		public string assignmentID
		{
			get { return AssignmentID; }
			set { AssignmentID = value; }
		}

		public string roomID
		{
			get { return RoomID; }
			set { RoomID = value; }
		}

		public string preference
		{
			get { return Preference; }
			set { Preference = value; }
		}

		public string attrib
		{
			get { return Attrib; }
			set { Attrib = value; }
		}

		public string userWeight
		{
			get { return UserWeight; }
			set { UserWeight = value; }
		}

		public string preferenceWeight
		{
			get { return PreferenceWeight; }
			set { PreferenceWeight = value; }
		}

		public string requestWeight
		{
			get { return RequestWeight; }
			set { RequestWeight = value; }
		}

		public string elicitValue
		{
			get { return ElicitValue; }
			set { ElicitValue = value; }
		}

		public string questionType
		{
			get { return QuestionType; }
			set { QuestionType = value; }
		}

		private string PersonToContact = "";
		private string AssignmentID = "";
		private string RoomID = "";
		private string Preference = "";
		private string Attrib = "";
		private string UserWeight = "";
		private string PreferenceWeight = "";
		private string RequestWeight = "";
		private string ElicitValue = "";
		private string QuestionType = "";

		public OldStringGroup()
		{
		}

		/// <summary>
		/// The arguments follow the order of the properties above, from personToContact to
		/// questionType.
		/// </summary>
		public OldStringGroup(string ptc, string aid, string rid, string pref, string att, string usw, string prefw, string reqw, string elv, string qt)
		{
			PersonToContact = ptc;
			AssignmentID = aid;
			RoomID = rid;
			Preference = pref;
			Attrib = att;
			UserWeight = usw;
			PreferenceWeight = prefw;
			RequestWeight = reqw;
			ElicitValue = elv;
			QuestionType = qt;
		}
	}

	/// <summary>
	/// This is a simple class that allows  to keep a pair of values around.
	/// </summary>
	public class Tuple
	{
		/// <summary>
		/// The first value of the pair.
		/// </summary>
		public double first = 0;
		/// <summary>
		/// The second value of the pair.
		/// </summary>
		public double second = 0;

		/// <summary>
		/// Empty constructor.
		/// </summary>
		public Tuple()
		{
		}

		/// <summary>
		/// Constructor that accepts two double values. The first one goes in as the first value in the pair and
		/// the second one goes in as the second value.
		/// </summary>
		/// <param name="a">The first value to be placed into the pair.</param>
		/// <param name="b">The second value to be placed into the pair.</param>
		public Tuple(double a, double b)
		{
			first = a;
			second = b;
		}

		/// <summary>
		/// Two Tuples are equal when both of their values are equal.
		/// </summary>
		/// <returns>True if both ends of the Tuples match.</returns>
		public override bool Equals(Object a)
		{
			// The cast throws InvalidCastException for an argument that is not a Tuple, and null
			// fails when its fields are read, so compare only Tuples.
			Tuple b = (Tuple)a;

			// This is exact double comparison: NaN never equals itself, and 0.1 + 0.2 does not
			// equal 0.3.
			if (b.first == first && b.second == second)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Builds a hash code out of both ends of the Tuple.
		/// </summary>
		/// <returns>A hashcode, built out of both ends of the Tuple.</returns>
		public override int GetHashCode()
		{
			// combine the hash codes of both ends
			return unchecked(first.GetHashCode() * 31 + second.GetHashCode());
		}
	}

	/// <summary>
	/// This is a simple class that allows  to keep a pair of values around.
	/// </summary>
	public class ObjectTuple
	{
		/// <summary>
		/// The first value of the pair.
		/// </summary>
		public Object first;
		/// <summary>
		/// The second value of the pair.
		/// </summary>
		public Object second;

		/// <summary>
		/// Empty constructor. All objects default to null.
		/// </summary>
		public ObjectTuple()
		{
			first = null;
			second = null;
		}

		/// <summary>
		/// Constructor that accepts two objects. The first one goes in as the first value in the pair and
		/// the second one goes in as the second value.
		/// </summary>
		/// <param name="a">The first value to be placed into the pair.</param>
		/// <param name="b">The second value to be placed into the pair.</param>
		public ObjectTuple(Object a, Object b)
		{
			first = a;
			second = b;
		}

		/// <summary>
		/// Two ObjectTuples are equal when both ends refer to the same objects.
		/// </summary>
		/// <returns>True if both ends of the ObjectTuples are the same objects.</returns>
		public override bool Equals(Object a)
		{
			// As in Tuple.Equals, an argument that is not an ObjectTuple throws here.
			ObjectTuple b = (ObjectTuple)a;

			// On Object, == compares references, so two separately boxed values of 1.0 are not
			// equal. The hash codes can still match, which is allowed.
			if (b.first == first && b.second == second)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Builds a hash code out of both ends of the ObjectTuple.
		/// </summary>
		/// <returns>A hashcode, built out of both ends of the ObjectTuple.</returns>
		public override int GetHashCode()
		{
			// combine the hash codes of both ends
			return unchecked((first == null ? 0 : first.GetHashCode()) * 31 + (second == null ? 0 : second.GetHashCode()));
		}
	}

	/// <summary>
	/// This class does the sorting of the Tuple class when you want to use an array list to keep Tuples and need sort of them to work.
	/// </summary>
	class TupleSort : System.Collections.IComparer
	{
		/// <summary>
		/// This method is the standard compare method that is used by the array list's sort method.
		/// </summary>
		/// <param name="x">One side of the pair.</param>
		/// <param name="y">The other side of the pair.</param>
		/// <returns>0 if the two compared objects are the same, 1 or -1 if they are different.</returns>
		public int Compare(Object x, Object y)
		{
			Tuple t1 = (Tuple)x;
			Tuple t2 = (Tuple)y;

			// Only first is compared, so Tuples with equal first values give 0. ArrayList.Sort
			// does not keep their earlier order.
			return t1.first.CompareTo(t2.first);
		}
	}

	/// <summary>
	/// This class sorts ObjectTuples by their second value, which holds a number, in descending order.
	/// </summary>
	class SecondNumberObjectTupleSort : System.Collections.IComparer
	{
		/// <summary>
		/// This method is the standard compare method that is used by the array list's sort method.
		/// </summary>
		/// <param name="x">One side of the pair.</param>
		/// <param name="y">The other side of the pair.</param>
		/// <returns>0 if the two compared objects are the same, 1 or -1 if they are different.</returns>
		public int Compare(Object x, Object y)
		{
			ObjectTuple t1 = (ObjectTuple)x;
			ObjectTuple t2 = (ObjectTuple)y;

			// second must hold a boxed double; a boxed int or null throws here.
			double dt1 = (double)(t1.second);
			double dt2 = (double)(t2.second);

			// The comparison runs from y to x to give descending order; for example, seconds of
			// 2.0 and 5.0 sort with 5.0 first.
			return dt2.CompareTo(dt1);
		}
	}

	/// <summary>
	/// This class is the same as the TupleSort class except that it operates on the Tuples that are stored inside of ObjectTuples as their first value.
	/// </summary>
	class TupleInObjectTupleSort : System.Collections.IComparer
	{
		/// <summary>
		/// This method is the standard compare method that is used by the array list's sort method.
		/// </summary>
		/// <param name="x">One side of the pair.</param>
		/// <param name="y">The other side of the pair.</param>
		/// <returns>0 if the two compared objects are the same, 1 or -1 if they are different.</returns>
		public int Compare(Object x, Object y)
		{
			ObjectTuple t1 = (ObjectTuple)x;
			ObjectTuple t2 = (ObjectTuple)y;

			// first must hold a Tuple. The order is ascending by that Tuple's first value, and
			// second is ignored.
			Tuple tup1 = (Tuple)t1.first;
			Tuple tup2 = (Tuple)t2.first;

			return tup1.first.CompareTo(tup2.first);
		}
	}

	/// <summary>
	/// This class sorts Tuples by their first value.
	/// </summary>
	class TupleInTupleSort : System.Collections.IComparer
	{
		/// <summary>
		/// This method is the standard compare method that is used by the array list's sort method.
		/// </summary>
		/// <param name="x">One side of the pair.</param>
		/// <param name="y">The other side of the pair.</param>
		/// <returns>0 if the two compared objects are the same, 1 or -1 if they are different.</returns>
		public int Compare(Object x, Object y)
		{
			Tuple t1 = (Tuple)x;
			Tuple t2 = (Tuple)y;

			double dt1 = t1.first;
			double dt2 = t2.first;

			// This gives the same ascending order by first as TupleSort.
			return dt1.CompareTo(dt2);
		}
	}
}
