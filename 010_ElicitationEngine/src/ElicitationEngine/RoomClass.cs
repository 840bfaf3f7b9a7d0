using System;
using System.Xml;
using System.Collections;

namespace ElicitationEngine
{
	public class RoomObject
	{
		// This is a class for holding room data, which we'll be storing in a C# hashtable
		public String roomName;  // the name of the room for label purposes
		public Hashtable propertyData;  // a hashtable of interesting properties
		public Hashtable propertyPriority;  // shows the relative importance of each property
		public Hashtable distances; // hashtable of the distances to other rooms
		public Hashtable distancePriority;  // shows the relative importance of the distance to each room
		public XmlNode roomData;
    
		public RoomObject() {
			// constructor
			roomName = "";
			// The tables start empty rather than null, so printData can enumerate a newly
			// constructed room without null checks.
			propertyData = new Hashtable();
			propertyPriority = new Hashtable();
			distances = new Hashtable();
			distancePriority = new Hashtable();
			// printData never reads roomData, so leaving it null does not break debugging output.
			roomData = null;
		}
    
		public void printData() {
			// spit out some info about the room for debugging
			System.Console.WriteLine("\nRoom: " + roomName);
      
			System.Console.WriteLine("Properties:");
			// Only the property keys are printed, not their values. Hashtable enumeration order is
			// unspecified, so the lines may appear in any order.
			IDictionaryEnumerator de = this.propertyData.GetEnumerator();
			while (de.MoveNext()) {
				System.Console.WriteLine("\t{0}", de.Key);
			}
      
			System.Console.WriteLine("Property Priorities: ");
			de = this.propertyPriority.GetEnumerator();
			while (de.MoveNext()) {
				System.Console.WriteLine("\t{0} -> {1}", de.Key, de.Value);
			}

			System.Console.WriteLine("Distances:");
			// This lists only the names of the other rooms, not the distance values themselves.
			de = this.distances.GetEnumerator();
			while (de.MoveNext()) {
				System.Console.WriteLine("\t{0}", de.Key);
			}
			System.Console.WriteLine("Distance Priorities: ");
			de = this.distancePriority.GetEnumerator();
			while (de.MoveNext()) {
				System.Console.WriteLine("\t{0} -> {1}", de.Key, de.Value);
			}
		}
	}
}
