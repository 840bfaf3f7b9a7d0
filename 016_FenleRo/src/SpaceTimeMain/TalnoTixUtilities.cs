/*
 * Runs the Requester into a temporary .stp file and reads back the event IDs and gains it lists.
 * These come back as an ObjectTuple of two parallel arrays, a string[] in first and a double[] in
 * second. passToAPI hands such a tuple to a RoomRequestor taken from the data adapter.
 */
using System.IO;
using System.Collections;
using System.Xml;
using SpaceTime.DataModel;

namespace SpaceTimeMain
{
	public class TalnoTixUtilities
	{
		public static ObjectTuple generateDataForTalnoTix (string inputWorld, string inputAssn, double minExpectedGain, double numRoomRequests, double acceptableEventScore)
		{
			ObjectTuple retObj = new ObjectTuple();

			// The old output is deleted first, so the existence check below reflects only this
			// run's result.
			File.Delete("../temp/talnoTixRequesterOut.stp");		//	Remove old file.

			Requester.run( inputWorld, inputAssn, "../temp/talnoTixRequesterOut.stp", minExpectedGain, numRoomRequests, acceptableEventScore );
			if( !File.Exists("../temp/talnoTixRequesterOut.stp") )
				return retObj;	//	No output from Requester.  Return empty retObj.

			StreamReader reader = new StreamReader("../temp/talnoTixRequesterOut.stp");
			string contents = reader.ReadToEnd();
			reader.Close();

			ObjectTuple result = parseToTupleArray( contents );

			retObj = result;

			return retObj;
		}

		private static ObjectTuple parseToTupleArray( string contents )
		{
			ObjectTuple retObj = new ObjectTuple();
			ArrayList roomRequests = new ArrayList();
			ArrayList gains = new ArrayList();

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(contents);

			// The root is taken as the document's first node, and its direct children are scanned
			// for records.
			XmlNodeList nodes = doc.FirstChild.ChildNodes;
			foreach(XmlNode node in nodes)
			{
				double gain=double.MinValue; string eventID="";

				if(node.Attributes["gain"] != null)
					gain = double.Parse(node.Attributes["gain"].Value);
				if(node.Attributes["eventID"] != null)
					eventID = node.Attributes["eventID"].Value;

				// double.MinValue and "" mark missing attributes, so only children that carry both
				// gain and eventID are kept, in document order.
				if(gain!=double.MinValue && eventID!="")
				{
					roomRequests.Add(eventID);
					gains.Add(gain);
				}
			}

			int count = roomRequests.Count;
			// With no records kept, first and second are left as the constructor set them.
			if(count>0)
			{
				string[] rrs = new string[count];
				double[] gi = new double[count];
				for(int i=0;i<count;i++)
				{
					rrs[i] = (string)roomRequests[i];
					gi[i] = (double)gains[i];
				}
				retObj.first = rrs;
				retObj.second = gi;
			}
			return retObj;
		}
		
		/// <summary>
		/// cmData must hold a string[] in first and a double[] in second, as parseToTupleArray
		/// produces, or the casts throw.
		/// </summary>
		public static bool passToAPI(ObjectTuple cmData, SpaceTimeDataAdapterImpl dAdapt)
		{
			RoomRequestor roomRequestor = dAdapt.GetRoomRequestor();
			string[] rrs = (string[])cmData.first;
			double[] gi = (double[])cmData.second;
			return roomRequestor.RequestRooms(rrs, gi);
		}
	}
}
