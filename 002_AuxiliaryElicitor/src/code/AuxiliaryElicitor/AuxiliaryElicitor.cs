/*
 * Keeps a table of weights, one for each pair of leaf room and askable property, and stores it in
 * a comma-delimited model file. The constructor loads the scenario data adapter. It then reads the
 * model file, or builds a blank model from the scenario XML when that file is absent.
 * learnElicitation parses bracketed elicitation lines and merges their weights into the matching
 * entries as running averages, then rewrites the model file. Blank-model building must call
 * loadSTP before identifyNonAskables and loadRooms, because both of those read worldState.
 */
using System;
using System.Collections;
using System.IO;
using System.Globalization;
using System.Xml;
using SpaceTime.DataModel;

namespace SpaceTimeMain
{
	/// <summary>
	/// Auxilliary Elicitor keeps a learning model of weights for the room properties that may be asked about.
	/// </summary>
	public partial class AuxElicitor
	{
		private static string defaultModelFile = "../db/defaultAuxElicitLearning.model";
		/// <summary>
		/// Set by loadSTP to the top-level scenario element. loadRooms and identifyNonAskables
		/// print a message and do nothing while it is null.
		/// </summary>
		private XmlNode worldState = null;
		
		string stpFile;
		SpaceTimeDataAdapter da;

		/// <summary>
		///        Flag all room properties that should not be asked.  This list comes from the XML and does not
		///        try to guess, rather, it trusts the spec and how it defines its properties for Rooms vs Buildings.
		///        </summary>
		private Hashtable dontAskTheseProps = new Hashtable();
		private ArrayList rooms = new ArrayList();
		private string modelFile = "";
		private ArrayList model = new ArrayList();
		/// <summary>
		/// Maps "roomName_propertyName" to that entry's index in model. The two are always filled
		/// together, so indexes line up, and Hashtable.Add throws on a duplicate key.
		/// </summary>
		private Hashtable modelHash = new Hashtable();

		/// <summary>
		/// The data adapter resolves paths from the parent of the current directory. A blank model
		/// exists only in memory until writeModel is called.
		/// </summary>
		public AuxElicitor(string modelFile, string stpFile){
			this.modelFile = modelFile;
			this.stpFile = stpFile;
			da = SpaceTimeDataAdapterImpl.LoadStatic(stpFile, Path.Combine(System.Environment.CurrentDirectory, ".."));
			if (!File.Exists(modelFile))
                generateBlankModel();			
            else
                readModel();           
		}

		public static string hello()
		{
			return "Hello, World!";
		}

        /// <param name="worldStateFilename">STPModel</param>
        /// <param name="param">STPParams: parameters for the synthesize function</param>
		public static string learnElicitation(string worldStateFilename, Parameters param){
			return learnElicitation(worldStateFilename, param, defaultModelFile);					
		}

        /// <summary>
        /// Always returns an empty string. It reads the fixed file ../temp/elicit.txt, relative to
        /// the working directory.
        /// </summary>
        public static string learnElicitation(string worldStateFilename, Parameters param, string learningModelFile) {
            Console.WriteLine("Start");
            AuxElicitor aux = new AuxElicitor(learningModelFile, worldStateFilename);
            aux.merge(aux.processHEOutput(@"../temp/elicit.txt"));
            aux.writeModel();
            Console.WriteLine("Complete");         
            return "";
        }

		/// <summary>
		/// Lines without '[' are skipped. For example, "[Administrator][area][R1][yes][0.5]" loses
		/// its '[' characters and splits on ']' into Administrator, area, R1, yes, 0.5. A line with
		/// fewer than five segments throws an index error.
		/// </summary>
		public ArrayList processHEOutput(string filename){
			StreamReader sr = new StreamReader(filename);
			string line;
			ArrayList modelList = new ArrayList();
			ModelEntry entry = new ModelEntry();
			while ((line = sr.ReadLine()) != null){
                if (line.IndexOf("[") == -1)
                    continue;
				line = line.Trim().Replace("[","");
				string [] split = line.Split(']');
				entry = new ModelEntry();
				entry.propertyName = split[1];
				entry.roomName = split[2];
				entry.assignment = split[3];
				entry.weight = double.Parse(split[4]);
				modelList.Add(entry);
			}
			sr.Close();
			return modelList;
		}

		/// <summary>
		/// Input entries whose room and property are not in the model are ignored. The weight
		/// becomes a running mean: a weight of 0.4 seen twice, merged with 0.7, gives (0.8+0.7)/3 =
		/// 0.5, and the count becomes 3.
		/// </summary>
		public void merge(ArrayList otherModel){
			if (model.Count == 0){
				Console.WriteLine("Merge: Model cannot be empty");	
				return;
			}
			foreach (ModelEntry otherEntry in otherModel){
				if (modelHash[otherEntry.roomName+"_"+otherEntry.propertyName] == null)
					continue;
				int modelIndex = (int)modelHash[otherEntry.roomName+"_"+otherEntry.propertyName];
				ModelEntry entry = (ModelEntry)model[modelIndex];
				// A count of zero means the blank 0 weight is replaced outright, not averaged in.
				if (entry.numberObserved == 0){
					entry.weight = otherEntry.weight;
					entry.numberObserved = 1;
				} else { 
					entry.weight = ((entry.weight * entry.numberObserved) + otherEntry.weight)/(entry.numberObserved+1);
					entry.numberObserved += 1;
				}
			}
		}		

		private string findParent(string roomName){
			SpaceTimeNode node = da.GetNodeById(roomName);
			return node.Parent.Name;				
		}

		//Takes the current model and prints it to a file, in HE format.		
		private void writeModelToFileInHEFormat(ArrayList m, StreamWriter sw){
			m.Sort(new ModelEntryComparer());
			foreach (ModelEntry me in m){				
				sw.WriteLine(me.toHEFormatString());
			}
			sw.Flush();
		}

		/// <summary>
		/// Each line must have the five fields RoomName, RoomType, PropertyName, Weight,
		/// numberObserved, in the order ModelEntry.toString writes them. Any blank or short line
		/// throws.
		/// </summary>
		public void readModel(){
			StreamReader sr = new StreamReader(modelFile);
			ModelEntry modelEntry = new ModelEntry();
			string line = "";
			//Data is comma delimited as follows: 
			//	RoomName,RoomType,PropertyName,Weight,numberObserved
			while ((line = sr.ReadLine()) != null){
				string [] split = line.Split(new char[] {','});
				modelEntry = new ModelEntry();
				modelEntry.roomName = split[0];
				modelEntry.roomType = split[1];
				modelEntry.propertyName = split[2];
				modelEntry.weight = double.Parse(split[3], CultureInfo.InvariantCulture);
				modelEntry.numberObserved = int.Parse(split[4]);
				modelHash.Add(modelEntry.roomName+"_"+modelEntry.propertyName,model.Count);
				model.Add(modelEntry);				
			}
			sr.Close();
		}

		public void writeModel(){
			// The file is deleted first so that AppendText starts an empty file. The result is one
			// line per entry in model order, with no heading.
			File.Delete(modelFile);
			StreamWriter sw = File.AppendText(modelFile);
			foreach (ModelEntry me in model){
				sw.WriteLine(me.toString());				
			}
			sw.Flush();
			sw.Close();
		}

		/// <summary>
		/// Every entry starts with weight 0 and count 0.
		/// </summary>
		public void generateBlankModel(){
			modelHash.Clear();
			model.Clear();
			loadSTP(stpFile);
			identifyNonAskables();
			loadRooms();
			foreach (Room r in rooms){
				foreach (string propertyName in r.property){
					ModelEntry entry = new ModelEntry();
					entry.numberObserved = 0;
					entry.propertyName = propertyName;
					entry.roomName = r.id;
					entry.roomType = r.type;
					entry.weight = 0;					
					modelHash.Add(r.id+"_"+propertyName, model.Count);
					model.Add(entry);										
				}
			}
		}

		public void loadSTP(string filename){
			XmlDocument xdoc = new XmlDocument();
			// With a null resolver, external resources referenced by the XML are not fetched.
			xdoc.XmlResolver = null;
			xdoc.Load(filename);			
			// Only direct children of the document are checked; if several are named "scenario",
			// the last one wins.
			foreach (XmlNode node in xdoc.ChildNodes){
				if (node.Name == "scenario") worldState = node;				
			}					
			if (worldState == null) Console.WriteLine("Scenario node could not be found!");
		}

		/// <summary>
		/// A node becomes a space when it has an edge "to" an id already listed, with no type or
		/// type "isa". This is a single pass in document order, so a child counts only if it
		/// appears after its parent.
		/// </summary>
		private void loadRooms(){
			if (worldState == null){				
				Console.WriteLine("Must load and STP file first!");
				return;
			}

			//find spaces
			XmlNodeList nodes = worldState.ChildNodes;
			ArrayList spaces = new ArrayList();
			ArrayList types = new ArrayList();
			
			// "room" seeds the list and has no type, so types[i-1] pairs with spaces[i].
			spaces.Add("room");
			foreach (XmlNode node in nodes){
				if (node.Name == "node"){
					string id = node.Attributes["id"].Value;
					XmlNodeList childEdges = node.ChildNodes;
					foreach (XmlNode edge in childEdges){
						if (edge.Name == "edge" && edge.Attributes["to"] != null){
							string to = edge.Attributes["to"].Value;
							if (spaces.Contains(to)){
								if (edge.Attributes["type"] == null || edge.Attributes["type"].Value.ToLower() == "isa"){
									spaces.Add(id);
									types.Add(to);
								}
							}							
						}
					}
				}
			}			
	
			//filter out all node, which are not leaves
			// organize id->location in 
			Hashtable nameToLeafIndex = new Hashtable();
			// A space is a leaf unless it is some other space's type. For example, room←office←O1
			// gives spaces [room, office, O1] and types [room, office]. The loop skips office and
			// creates O1 with type office.
			for (int i=1; i< spaces.Count; i++){
				if (types.Contains(spaces[i])) continue;
				Room room = new Room();
                	room.id = (string)spaces[i];
                	nameToLeafIndex.Add(room.id, rooms.Count);
                  	room.type = (string)types[i-1];
				room.property = new ArrayList();
				rooms.Add(room);				
			}
			

			// get all possible props from dataset					
			Hashtable dataNodeToLeafIndex = new Hashtable();

			foreach (XmlNode node in nodes){
				if (node.Name == "node"){
					string id = node.Attributes["id"].Value;
					if (nameToLeafIndex.Contains(id)){
						Room r = (Room)rooms[(int)nameToLeafIndex[id]];
						XmlNodeList childNodes = node.ChildNodes;
						foreach (XmlNode pnode in childNodes){
							if (pnode.Name == "p"){
								string type = pnode.Attributes["type"].Value;
								if (dontAskTheseProps.Contains(type)) continue;
								// A property is askable when its inner XML contains "pud" or its
								// text contains "unknown", and its type is not excluded.
								if (pnode.InnerXml.IndexOf("pud") != -1 || pnode.InnerText.IndexOf("unknown")!=-1){
									r.property.Add(type);										
								}								
							}
						}						
					}
				}						
			}
		}
		
		/// <summary>
		/// A pdef id is excluded if editable is present and not "independent", or if
		/// serviceCategory is "service". The indexer in the second test avoids a duplicate-key
		/// throw when the first test already added the id.
		/// </summary>
		private void identifyNonAskables(){
			if (worldState == null){				
				Console.WriteLine("Must load and STP file first!");
				return;
			}
			XmlNodeList scenarioNodes= worldState.ChildNodes;
			foreach (XmlNode node in scenarioNodes){
				if (node.Name == "pdef"){
					if (node.Attributes["editable"] != null && 
						node.Attributes["editable"].Value.ToLower() != "independent")
						dontAskTheseProps.Add(node.Attributes["id"].Value,1);
					if (node.Attributes["serviceCategory"] != null && 
						node.Attributes["serviceCategory"].Value.ToLower() == "service")
						dontAskTheseProps[node.Attributes["id"].Value] = 1;
				}
			}			
		}

        /// <summary>
        /// The same file is both parsed as bracketed lines and passed on to appendQuestions.
        /// </summary>
        public static void generateQuestions(string worldStateFilename, Parameters param, 
            string questionListFilename, string learningModelFile) {
            AuxElicitor aux = new AuxElicitor(learningModelFile, worldStateFilename);
            ArrayList am = aux.processHEOutput(questionListFilename);
            aux.appendQuestions(questionListFilename, am);
        }

        /// <summary>
        /// The returned entries carry only roomName. Rooms match by parent node name, and a type
        /// starting with "Cluster" never matches. room1 itself is included whenever it is among
        /// rooms.
        /// </summary>
        public ArrayList getSimilarRooms(string room1) {
            ArrayList similarRooms = new ArrayList();
            // Identify the room type
            SpaceTimeNode room1Node = da.GetNodeById(room1);
            SpaceTimeNode room1Parent = room1Node.Parent;
            string room1Type = room1Parent.Name;

            // Collect the room1 of that room type
            ModelEntry me;
            foreach (Room room2 in rooms) {
                me = new ModelEntry();
                me.roomName = room2.id;
                // Compare with room2
                SpaceTimeNode room2Node = da.GetNodeById(me.roomName);
                SpaceTimeNode room2Parent = room2Node.Parent;
                string room2Type = room2Parent.Name;

                if (room1Type == room2Type && room1Type.IndexOf("Cluster") != 0) {
                    similarRooms.Add(me);
                }
            }
            return similarRooms;
        }
    }

    /// <summary>
    /// One leaf space, with the property types that may be asked about it.
    /// </summary>
    class Room
    {
        public string id;
        public string type;
        public ArrayList property;
    }

	class ModelEntry
	{
		public string roomName;
		public string roomType;
		public string propertyName;
		public string assignment;
		public double weight;
		public int numberObserved;

		public string getHeading(){
			return "RoomNames,RoomType,PropertyName,Weight,numberObserved";
		}		

		/// <summary>
		/// The weight uses the invariant culture, as readModel expects when parsing.
		/// </summary>
		public string toString(){
			return roomName+","+roomType+","+propertyName+"," +weight.ToString(CultureInfo.InvariantCulture)+","+numberObserved;
		}

		/// <summary>
		/// The weight sits in the fifth bracket, where processHEOutput reads it. It is formatted
		/// with the current culture.
		/// </summary>
		public string toHEFormatString(){
			return "[Administrator]["+propertyName+"]["+roomName+"]["+assignment+"]["+weight+"][property]";
		}
	}

	public class ModelEntryComparer : IComparer{
		
		#region IComparer Members

		int IComparer.Compare(object x, object y)
		{
			// Heavier entries sort first. The result is never 0, so equal weights give 1.
			return (((ModelEntry)x).weight > ((ModelEntry)y).weight ? -1 : 1);
		}

		#endregion
	}
}
