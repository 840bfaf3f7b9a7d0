/*
 * Builds a ranked list of questions about uncertain room properties from a world-state XML file
 * and appends them to ../temp/elicitationList.txt. Either constructor loads the file, keeps its
 * scenario element and fills assignmentList, one from a given assignments file and the other by
 * running the optimizer on a locked copy of the world. generateQuestions then runs the build steps
 * in a fixed order, because each step reads hashtables or lists that earlier steps fill. Rooms are
 * the leaves of the isA tree rooted at "room". Each question's score is the room's weight times
 * the attribute's weight, and the scores decide only the order in which questions are written.
 */
using System;
using System.Xml;
using System.Runtime.Remoting;
using System.Collections;
using System.IO;

using UncertainMath;
using SpaceTime.DataModel;
using SpaceTimeMain;

namespace SpaceTimeMain
{
    /// <summary>
    /// Every piece of state lives in instance fields and is filled once, during construction.
    /// </summary>
    public class HeuristicQuestionGenerator
    {
        #region Private Fields

        /// <summary>
        /// Holds the whole loaded document, while worldState below holds its scenario element,
        /// which every build method walks.
        /// </summary>
        private XmlDocument fullWorldState = new XmlDocument();
        private XmlNode worldState;
        /// <summary>
        /// Starts as the single entry "room" and gains each node that has an untyped or isA edge to
        /// an entry already in the list.
        /// </summary>
        private ArrayList roomTypes = new ArrayList();
        /// <summary>
        /// Holds the parent id of each edge accepted into roomTypes, so any entry found here has
        /// children and is a type rather than a room.
        /// </summary>
        private ArrayList roomTypeIDs = new ArrayList();
        /// <summary>
        /// Holds the entries of roomTypes that never appear in roomTypeIDs, which are the leaves of
        /// the tree.
        /// </summary>
        private ArrayList roomIDs = new ArrayList();
        /// <summary>
        /// Maps a room id to an ArrayList of the type names of its uncertain "p" properties.
        /// </summary>
        private Hashtable uncertainProps = new Hashtable();
        /// <summary>
        /// Filled by MergingUtilities.fillAssignmentList. Its keys are matched against
        /// requesterList and eventWeights, and the first quoted text in each value is read as a
        /// room id.
        /// </summary>
        private Hashtable assignmentList = new Hashtable();
        /// <summary>
        /// Maps a node id to the target of its requestOf edge. Hashtable.Add throws if one node has
        /// two such edges.
        /// </summary>
        private Hashtable requesterList = new Hashtable();
        /// <summary>
        /// Maps a node id to its personweight value, or to 1.0 when that value's text contains
        /// "absent" or "unknown".
        /// </summary>
        private Hashtable userWeights = new Hashtable();
        private Hashtable eventWeights = new Hashtable();
        /// <summary>
        /// Looked up by lowercased attribute name, and each stored value is unboxed as an int.
        /// </summary>
        private DMHashTable attributeWeights;
        /// <summary>
        /// Holds the ids of pdef elements whose properties must not produce questions.
        /// </summary>
        private ArrayList dontAskTheseProps = new ArrayList();

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Reads assignments from the given file instead of running the optimizer.
        /// </summary>
        public HeuristicQuestionGenerator(string worldStateFile, string assignmentsFile, DMHashTable attribWeights)
        {
            // Reads the file on its own before the main load, so the exclusion list is filled even
            // when the checks below return early.
            identifyNonAskables(worldStateFile);
            attributeWeights = attribWeights;
            fullWorldState.Load(worldStateFile);
            // If the text "pud" appears nowhere in the document, nothing is uncertain, so the
            // constructor returns without writing any questions.
            if (fullWorldState.OuterXml.IndexOf("pud") == -1)
                return;
            XmlNodeList exploreChildren = fullWorldState.ChildNodes;
            XmlNode exploreNode = null;
            // If the document has more than one scenario child, the last one is kept.
            foreach (XmlNode child in exploreChildren)
                if (child.Name == "scenario")
                    exploreNode = child;
            // If no Scenario node is found.  Print an error and return
            if (exploreNode == null)
            {
                Console.WriteLine("Scenario node could not be found!");
                return;
            }
            worldState = exploreNode;
            MergingUtilities.fillAssignmentList(assignmentsFile, assignmentList);
            generateQuestions();
        }

        /// <summary>
        /// Computes assignments itself: it locks the existing assignments, runs the optimizer, and
        /// reads the result from files under ../temp.
        /// </summary>
        public HeuristicQuestionGenerator(string worldStateFile, DMHashTable attribWeights)
        {
            identifyNonAskables(worldStateFile);
            attributeWeights = attribWeights;
            fullWorldState.Load(worldStateFile);
            if (fullWorldState.OuterXml.IndexOf("pud") == -1)
                return;
            XmlNodeList exploreChildren = fullWorldState.ChildNodes;
            XmlNode exploreNode = null;
            foreach (XmlNode child in exploreChildren)
                if (child.Name == "scenario")
                    exploreNode = child;
            // If no Scenario node is found.  Print an error and return
            if (exploreNode == null)
            {
                Console.WriteLine("Scenario node could not be found!");
                return;
            }
            worldState = exploreNode;

            XmlModifier xm = new XmlModifier(null);
            String[] request = { "-lockAssigned" };
            // Sends the whole document through XmlModifier with the "-lockAssigned" request and
            // gets back the text that the optimizer reads.
            string input = xm.processFile(fullWorldState.OuterXml, request, fullWorldState.OuterXml);
            StreamWriter write = new StreamWriter("../temp/heuristicTempWorld.stp");
            write.WriteLine(input);
            write.Flush();
            write.Close();
            // The optimizer reads the temporary world file and writes the assignments file that
            // the next line reads, so these paths must stay the same.
            OptimizationUtilities.runOptimizer("../temp/heuristicTempWorld.stp", "../temp/heuristicTempAssignments.stp");
            MergingUtilities.fillAssignmentList("../temp/heuristicTempAssignments.stp", assignmentList);
            generateQuestions();
        }

        #endregion Public Constructors

        #region Private Methods

        // This function simply reads in the worldstate (after having been loaded from the world manager)
        // Then it determines which pdefs shouldnt be asked questions based on attributes given
        private void identifyNonAskables(string worldstateFile)
        {
            // Uses its own local document, which is separate from the fullWorldState field.
            XmlDocument worldState = new XmlDocument();
            worldState.Load(worldstateFile);
            XmlNodeList exploreChildren = worldState.ChildNodes;
            XmlNode exploreNode = null;
            foreach (XmlNode child in exploreChildren)
                if (child.Name == "scenario")
                    exploreNode = child;

            // If no Scenario node is found.  Print an error and return
            if (exploreNode == null)
            {
                Console.WriteLine("Scenario node could not be found inside heuristic optimizer!");
                return;
            }

            // Iterate through the items in the scenario and parse out any pdef information
            foreach (XmlNode item in exploreNode.ChildNodes)
            {
                // If node is a pdef node
                if (item.Name.Equals("pdef"))
                {
                    //Check if there is a value for editable found within the pdef
                    if (item.Attributes["editable"] != null && !item.Attributes["editable"].Value.ToLower().Equals("independent"))
                        //Add it to the list of non-askable items
                        dontAskTheseProps.Add(item.Attributes["id"].Value);

                    //Check if there is a value for serviceCategory found within the pdef
                    if (item.Attributes["serviceCategory"] != null && item.Attributes["serviceCategory"].Value.ToLower().Equals("service"))
                        //Add it to the list of non-askable items
                        dontAskTheseProps.Add(item.Attributes["id"].Value);
                }
            }

        }

        /// <summary>
        /// The order matters: buildRoomIDs needs roomTypes, getAllUncertainty reads only rooms in
        /// roomIDs, and the last step needs every hashtable.
        /// </summary>
        private void generateQuestions()
        {
            buildRoomTypes();
            buildRoomIDs();
            buildRequesterList();
            buildUserWeights();
            buildEventWeights();

            getAllUncertainty();
            buildQuestionsFromUnknowns();
        }

        /// <summary>
        /// Keys are event node ids, so getRoomWeight can find the person who made each assigned
        /// request.
        /// </summary>
        private void buildRequesterList()
        {
            XmlNodeList endChildren = worldState.ChildNodes;
            foreach (XmlNode child in endChildren)
                if (child.Name == "node")
                {
                    string nodeID = child.Attributes["id"].Value;
                    XmlNodeList curChildren = child.ChildNodes;
                    foreach (XmlNode child2 in curChildren)
                        if (child2.Name == "edge" && child2.Attributes["type"] != null && child2.Attributes["type"].Value.ToLower().Equals("requestof"))
                            requesterList.Add(nodeID, child2.Attributes["to"].Value);
                }
        }

        /// <summary>
        /// A node with two personweight properties makes Hashtable.Add throw. Values come from
        /// getAverageFromPUD, so a PUD becomes its expected value.
        /// </summary>
        private void buildUserWeights()
        {
            XmlNodeList endChildren = worldState.ChildNodes;
            foreach (XmlNode child in endChildren)
                if (child.Name == "node")
                {
                    string nodeID = child.Attributes["id"].Value;
                    XmlNodeList curChildren = child.ChildNodes;
                    foreach (XmlNode child2 in curChildren)
                        if (child2.Name == "p")
                            if (child2.Attributes["type"] != null && child2.Attributes["type"].Value.ToLower().Equals("personweight"))
                                if (child2.InnerText.IndexOf("absent") == -1 && child2.InnerText.IndexOf("unknown") == -1)
                                    userWeights.Add(nodeID, getAverageFromPUD(child2.InnerText, child2.InnerXml));
                                else
                                    userWeights.Add(nodeID, 1.0);
                }
        }

        /// <summary>
        /// Works like buildUserWeights but reads requestweight properties, keyed by the event node
        /// id.
        /// </summary>
        private void buildEventWeights()
        {
            XmlNodeList endChildren = worldState.ChildNodes;
            foreach (XmlNode child in endChildren)
                if (child.Name == "node")
                {
                    string nodeID = child.Attributes["id"].Value;
                    XmlNodeList curChildren = child.ChildNodes;
                    foreach (XmlNode child2 in curChildren)
                        if (child2.Name == "p")
                            if (child2.Attributes["type"] != null && child2.Attributes["type"].Value.ToLower().Equals("requestweight"))
                                if (child2.InnerText.IndexOf("absent") == -1 && child2.InnerText.IndexOf("unknown") == -1)
                                    eventWeights.Add(nodeID, getAverageFromPUD(child2.InnerText, child2.InnerXml));
                                else
                                    eventWeights.Add(nodeID, 1.0);
                }
        }


        /// <summary>
        /// Creates one question per uncertain attribute of each room, skipping attributes whose
        /// name appears in dontAskTheseProps. For example, a room weight of 3 and an attribute
        /// weight of 2 give a score of 6.
        /// </summary>
        private void buildQuestionsFromUnknowns()
        {
            ArrayList allTheQuestions = new ArrayList();
            ArrayList keys = new ArrayList(uncertainProps.Keys);
            foreach (object objKey in keys)
            {

                string roomID = (string)objKey;
                // The room weight is the same for every attribute of the room, so it is computed
                // once per room.
                int roomWeight = getRoomWeight(roomID);
                ArrayList uncertainAttributes = (ArrayList)uncertainProps[roomID];
                foreach (object objUAttrib in uncertainAttributes)
                {
                    string uAttrib = (string)objUAttrib;
                    if (!dontAskTheseProps.Contains(uAttrib))
                    {
                        StringGroup sg = new StringGroup("Administrator", "multi", roomID, "", uAttrib, "", "", "", "property");
                        ObjectTuple ot = new ObjectTuple(sg, roomWeight * getQuestionValue(sg));

                        allTheQuestions.Add(ot);
                    }
                }
            }
            // Sorts the tuples with SecondNumberObjectTupleSort, which compares them by their
            // scores.
            allTheQuestions.Sort(new SecondNumberObjectTupleSort());
            writeQuestionsToFile(allTheQuestions);
        }
        /// <summary>
        /// Appends to the file instead of replacing it, so lines from earlier runs remain.
        /// </summary>
        private void writeQuestionsToFile(ArrayList allQuestions)
        {
            StreamWriter qw = System.IO.File.AppendText("../temp/elicitationList.txt");
            for (int i = 0; i < allQuestions.Count; i++)
            {
                ObjectTuple ot = (ObjectTuple)allQuestions[i];
                StringGroup sg = (StringGroup)ot.first;
                // The priority written out is the fixed value 1, so the computed score only sets
                // the order of the lines.
                double prio = 1;
                if (i != allQuestions.Count - 1)
                    qw.WriteLine("[" + sg.personToContact + "][" + sg.attrib + "][" + sg.roomID + "][" + sg.assignmentID + "][" + prio + "][" + sg.questionType + "]");
                else
                    qw.WriteLine("[" + sg.personToContact + "][" + sg.attrib + "][" + sg.roomID + "][" + sg.assignmentID + "][" + prio + "][" + sg.questionType + "]");
            }

            qw.Flush();
            qw.Close();
        }
        /// <summary>
        /// Starts at 1 and adds requester weight times event weight for each assignment to this
        /// room; a missing weight counts as 1. For example, requests weighted 2×1.5 and 1×1 give
        /// 1+3+1=5, and a total of 4.7 is truncated to 4.
        /// </summary>
        private int getRoomWeight(string roomID)
        {
            double roomWeight = 1;
            foreach (object objKey in assignmentList.Keys)
            {
                string assign = (string)assignmentList[objKey];
                // Each value must contain two double quotes around the room id, or Substring
                // throws.
                int inAssingQuotes = assign.IndexOf('\"');
                int nextQuote = assign.IndexOf('\"', inAssingQuotes + 1);
                string tempString = assign.Substring(inAssingQuotes + 1, nextQuote - inAssingQuotes - 1);

                if (tempString.Equals(roomID))
                {
                    // The assignment key is the event node id, which is the same key that
                    // requesterList and eventWeights use.
                    object personWhoRequested = requesterList[objKey];
                    double personWeight = 1;
                    if ((personWhoRequested != null) && (userWeights[personWhoRequested] != null))
                        personWeight = (double)userWeights[personWhoRequested];
                    roomWeight += personWeight * (eventWeights[objKey] != null ? (double)eventWeights[objKey] : 1.0);
                }
            }
            return (int)roomWeight;
        }


        /// <summary>
        /// Defaults to 1.0 for attributes that have no weight. The unbox to int throws if the
        /// stored value is not a boxed int.
        /// </summary>
        private double getQuestionValue(StringGroup sg)
        {
            double returnValue = 1.0;
            string lowerAttrib = sg.attrib.ToLower();
            if (attributeWeights.ContainsKey(lowerAttrib))
                returnValue = (int)attributeWeights.GetObj(lowerAttrib);
            return returnValue;
        }

        /// <summary>
        /// Only nodes already listed in roomIDs are checked, so runs of this step must follow
        /// buildRoomIDs.
        /// </summary>
        private void getAllUncertainty()
        {
            XmlNodeList endChildren = worldState.ChildNodes;
            foreach (XmlNode child in endChildren)
                if (child.Name == "node")
                {
                    string nodeID = child.Attributes["id"].Value;
                    if (roomIDs.Contains(nodeID))
                    {
                        XmlNodeList curChildren = child.ChildNodes;
                        foreach (XmlNode child2 in curChildren)
                            if (child2.Name == "p")
                                if (child2.InnerXml.IndexOf("pud") != -1 || child2.InnerText.IndexOf("unknown") != -1)
                                {
                                    ArrayList uprops;
                                    if (uncertainProps.ContainsKey(nodeID))
                                    {
                                        uprops = (ArrayList)uncertainProps[nodeID];
                                        uncertainProps.Remove(nodeID);
                                    }
                                    else
                                        uprops = new ArrayList();
                                    // Reads the type attribute with no null check, so each such
                                    // "p" element must have one.
                                    uprops.Add(child2.Attributes["type"].Value);
                                    uncertainProps.Add(nodeID, uprops);
                                }
                    }
                }
        }

        /// <summary>
        /// Works in a single pass in document order, so a node is recognized only if its parent
        /// type appears before it in the document.
        /// </summary>
        private void buildRoomTypes()
        {
            roomTypes.Add("room");
            XmlNodeList endChildren = worldState.ChildNodes;
            foreach (XmlNode child in endChildren)
                if (child.Name == "node")
                {
                    string nodeID = child.Attributes["id"].Value;
                    XmlNodeList curChildren = child.ChildNodes;
                    foreach (XmlNode child2 in curChildren)
                        if (child2.Name == "edge")
                            if (child2.Attributes["to"] != null)
                            {
                                string parentID = child2.Attributes["to"].Value;
                                if (roomTypes.Contains(parentID))
                                    if (child2.Attributes["type"] == null || child2.Attributes["type"].Value.ToLower().Equals("isa"))
                                    {
                                        roomTypes.Add(nodeID);
                                        roomTypeIDs.Add(parentID);
                                    }
                            }
                }
        }

        /// <summary>
        /// For example, with room ← office ← office101, roomTypes is [room, office, office101] and
        /// roomTypeIDs is [room, office], so only office101 becomes a room.
        /// </summary>
        private void buildRoomIDs()
        {
            foreach (object objT in roomTypes)
                if (!roomTypeIDs.Contains(objT))
                    roomIDs.Add(objT);
        }

        // Calculate the value of a PUD when there maybe dependencies
        private double getAverageFromPUD(string XmlDocString, string XmlDocString2)
        {
            // Returns the expected value of a PUD, which is the sum of prob × (low+high)/2 over
            // its ranges. For example, ranges (0.5, 2–4) and (0.5, 6–8) give 1.5 + 3.5 = 5.
            double returnDouble = 0;
            // SOMETIMES THE DATA IS IN THE INNER XML OBJECT, SOMETIMES IN THE INNER TEXT
            // THINK THIS HAS TO DO WITH DEFAULT PUD VALUES - UNDOUBLE (SHOULD BE SUPPRESSED)
            string contentString = "";
            // An element whose data is held only in attributes has empty inner text, so the inner
            // XML is used instead.
            if (XmlDocString.Equals(""))
                contentString = XmlDocString2;
            else
                contentString = XmlDocString;

            // A plain number is returned as it is, without any XML parsing.
            if (double.TryParse(contentString, System.Globalization.NumberStyles.Any, null, out returnDouble))
                return returnDouble;


            try
            {
                XmlDocument xdPUD = new XmlDocument();
                xdPUD.LoadXml(contentString);
                double prob, low, high;

                XmlNodeList firstChilds = xdPUD.FirstChild.ChildNodes;

                // When the root has no child elements, the values are taken from the raw text by
                // offset. The +7, +6 and +7 skips place each substring just after prob=", low="
                // and high=", so there must be no spaces around the equals sign.
                if (firstChilds.Count == 0)
                {

                    int beginStringProb = contentString.IndexOf("prob");
                    while (beginStringProb != -1)
                    {
                        int beginValue = beginStringProb + 7;
                        int endValue = contentString.IndexOf("\"", beginValue);
                        string probValue = contentString.Substring(beginValue - 1, endValue - beginValue + 1);
                        prob = double.Parse(probValue);

                        int beginLow = contentString.IndexOf("low", beginValue) + 6;
                        int endLow = contentString.IndexOf("\"", beginLow);
                        low = double.Parse(contentString.Substring(beginLow - 1, endLow - beginLow + 1));

                        int beginHigh = contentString.IndexOf("high", beginValue) + 7;
                        int endHigh = contentString.IndexOf("\"", beginHigh);
                        high = double.Parse(contentString.Substring(beginHigh - 1, endHigh - beginHigh + 1));

                        returnDouble += ((low + high) * prob / 2);

                        // The search for the next "prob" starts after the current value, so the
                        // loop ends once no more ranges are found.
                        beginStringProb = contentString.IndexOf("prob", endValue);
                    }
                    return returnDouble;

                }


                // Each child element must carry prob, low and high attributes, or the Parse calls
                // throw and the catch below runs.
                foreach (XmlNode child2 in firstChilds)
                {
                    prob = double.Parse(child2.Attributes["prob"].Value);
                    low = double.Parse(child2.Attributes["low"].Value);
                    high = double.Parse(child2.Attributes["high"].Value);

                    returnDouble += prob * (high + low) / 2;
                }
                return returnDouble;
            }
            catch (Exception e)
            {
                // Any parse or XML failure is logged to error.txt in the working directory, and
                // the PUD is scored as 0.
                StreamWriter xmlError = new StreamWriter("error.txt", true);
                xmlError.WriteLine("***********");
                xmlError.WriteLine(XmlDocString + " : " + XmlDocString2);
                xmlError.WriteLine(e.InnerException);
                xmlError.WriteLine("***********");
                xmlError.Flush();
                xmlError.Close();
                return 0;
            }
        }
        #endregion Private Methods
    }
}
