/*
 * Decides which candidate questions are worth asking and writes them, ranked, to an output file.
 * Main first runs Inheriter on the input world and runs ../lib/Opt.exe on the result. It then
 * merges the returned assignments back into the world through mergeAssignments, fillAssignmentList
 * and doMerge. For each question it finds the uncertain property's pud distribution in that merged
 * XML, and questionEvaluation bounds the gain by splitting the pud's range and calling
 * getHappinessIncrease, which rewrites the property, reruns Opt.exe and reads the score back.
 * Scratch .stp files in the working directory pass data between these steps and are overwritten on
 * each call.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.IO;
using System.Collections;
namespace SearchElicitor {
    /// <summary>
    /// All members are static and no static fields exist, so methods share data only through
    /// arguments, return values and the scratch files.
    /// </summary>
    class ElicitationDeterminant {
        /// <summary>
        /// Orders Interval objects by descending Diff, so after ArrayList.Sort the interval with
        /// the largest Diff sits at index 0, which is the one questionEvaluation splits next. Both
        /// arguments must be Interval or the cast throws; equal values, or NaN on either side,
        /// compare as 0.
        /// </summary>
        class DiffComparer : IComparer {
            public int Compare(object o1, object o2) {
                Interval I1 = (Interval)o1;
                Interval I2 = (Interval)o2;
                if (I2.Diff > I1.Diff)
                    return 1;
                if (I1.Diff > I2.Diff)
                    return -1;
                return 0;
            }
        }

        /// <summary>
        /// Same descending order as DiffComparer but on Prob: for 0.2 and 0.7 it returns 1, placing
        /// the 0.7 entry first.
        /// </summary>
        class PlfWithProbComparer : IComparer {
            public int Compare(object o1, object o2) {
                PlfWithProb PWP1 = (PlfWithProb)o1;
                PlfWithProb PWP2 = (PlfWithProb)o2;
                if (PWP2.Prob > PWP1.Prob)
                    return 1;
                if (PWP1.Prob > PWP2.Prob)
                    return -1;
                return 0;
            }
        }

        /// <summary>
        /// Pairs an XML string with a probability; both are set once in the constructor and only
        /// exposed read-only.
        /// </summary>
        class PlfWithProb {
            private string plfXml;
            private double prob;
            public PlfWithProb(string xml, double probability) {
                this.plfXml = xml;
                this.prob = probability;
            }

            public string PlfXml {
                get { return plfXml; }
            }

            public double Prob {
                get { return prob; }
            }
        }

        /// <summary>
        /// One piece of an uncertain value's range in questionEvaluation: XL to XR is the x range,
        /// DeltaL and DeltaR the score differences computed at its two ends, DeltaHigh and DeltaLow
        /// their max and min, Prob its share of the probability mass, Diff the key DiffComparer
        /// ranks by, and Plf the piecewise function for this piece. Only XL and XR are set by the
        /// constructor; the caller fills the rest.
        /// </summary>
        class Interval {
            private double xL;
            private double xR;
            private double deltaL;
            private double deltaR;
            private double deltaHigh;
            private double deltaLow;
            private double prob;
            private double diff;
            private PLFunction plf;
            public Interval(double left, double right) {
                this.xL = left;
                this.xR = right;
            }
            public PLFunction Plf {
                get { return plf; }
                set { plf = value; }
            }
            public double XL {
                get { return xL; }
                set { xL = value; }
            }
            public double XR {
                get { return xR; }
                set { xR = value; }
            }
            public double DeltaL {
                get { return deltaL; }
                set { deltaL = value; }
            }
            public double DeltaR {
                get { return deltaR; }
                set { deltaR = value; }
            }
            public double DeltaHigh {
                get { return deltaHigh; }
                set { deltaHigh = value; }
            }
            public double DeltaLow {
                get { return deltaLow; }
                set { deltaLow = value; }
            }
            public double Prob {
                get { return prob; }
                set { prob = value; }
            }
            public double Diff {
                get { return diff; }
                set { diff = value; }
            }
        }
        /// <summary>
        /// Entry point: args[0] is the world XML, args[1] the question file, args[2] the output
        /// file, and args[3] to args[13] optionally override the defaults below by position, so
        /// giving a later one requires all earlier ones. Fewer than three arguments prints usage
        /// and exits.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            if (args.Length < 3) {
                usage(args);
                return;
            }

            string fileIn = args[0];
            string qfile = args[1];
            string fileOut = args[2];

            // qNumber caps how many questions are evaluated and sizes inG; cNumber, dNumber,
            // iTime, oTime, gS and gD are only forwarded to Opt.exe in the parameter strings built
            // below.
            int qNumber = 100;
            int dNumber = 100;
            int cNumber = 100;

            int gS = 2;
            int gD = 2;
            // lowLimUtil and hiLimUtil are thresholds on questionEvaluation's two results; uRatio
            // and qTime bound its refinement loop.
            double lowLimUtil = 0;
            double hiLimUtil = 0.01;
            double uRatio = 1.5;
            double qTime = 10;
            double iTime = 1;
            double oTime = 600;
            int argsLength = args.Length;

            if (argsLength > 3)qNumber = Convert.ToInt32(args[3]);
            if (argsLength > 4)qTime = Convert.ToDouble(args[4]);
            if (argsLength > 5)lowLimUtil = Convert.ToDouble(args[5]);
            if (argsLength > 6)hiLimUtil = Convert.ToDouble(args[6]);
            if (argsLength > 7)uRatio = Convert.ToDouble(args[7]);
            if (argsLength > 8)iTime = Convert.ToDouble(args[8]);
            if (argsLength > 9)oTime = Convert.ToDouble(args[9]);
            if (argsLength > 10)cNumber = Convert.ToInt32(args[10]);
            if (argsLength > 11)dNumber = Convert.ToInt32(args[11]);
            if (argsLength > 12)gS = Convert.ToInt32(args[12]);
            if (argsLength > 13)gD = Convert.ToInt32(args[13]);

            // getQuestions may return more groups than qNumber, but the loop below stops at
            // qNumber and raises g at most once per question, so inG never overflows.
            StringGroup[] qStrings = getQuestions(qfile, qNumber);
            // cStrings and inG grow in step: each kept question is appended to cStrings in the
            // same branch that fills inG[g] and increments g, so cStrings.Count equals g after the
            // loop.
            ArrayList cStrings = new ArrayList();
            infoGroup[] inG = new infoGroup[qNumber];
            int g = 0;

            // improverParams drives the Opt.exe run below; optimizerParams goes to
            // questionEvaluation, where it is the first of the two parameter strings whose scores
            // are subtracted.
            string improverParams = " 0 1 " + dNumber + " " + oTime + " " + gS + " " + gD;
            string optimizerParams = " 0 1 " + cNumber + " " + iTime + " " + gS + " " + gD;

            // merge input and output file
            string tmpOut = getOutfile(fileIn);
            // Every later step reads tmpOut, e.g. world.xml becomes world_out.xml, rather than
            // fileIn.
            Inheriter.doInheritance(fileIn, false, tmpOut);
            string optStpFile = "worldstateOptimized.stp";
            string outStpFile = "newWorldState.stp";
            Console.WriteLine("Finished inheritance; wrote to file " + tmpOut);
            // optimize
            Process p = new Process();
            // The relative path means the program must run from a directory whose sibling lib
            // folder holds Opt.exe; WaitForExit ensures optStpFile is complete before the merge
            // reads it.
            p.StartInfo.FileName = "../lib/Opt.exe";
            p.StartInfo.Arguments = tmpOut + " " + optStpFile + improverParams;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.Start();
            p.WaitForExit();

            // merge optimized stp file
            string[] stpArgs = new string[3];
            stpArgs[0] = optStpFile;
            stpArgs[1] = tmpOut;
            stpArgs[2] = outStpFile;

            if (stpArgs.Length != 3) {
                Console.WriteLine("Parameters: <assignmentFile> <worldFile> <outFile>");
            } else if (File.Exists(stpArgs[0]) && File.Exists(stpArgs[1])) {
                // Copies each assignment edge from the optimized file into the matching node of
                // tmpOut and writes the result to outStpFile.
                mergeAssignments(stpArgs[0], stpArgs[1], stpArgs[2]);
            } else {
                Console.WriteLine("One or more of the input files not found!");
            }

            // su keeps the merged world as raw text: it is parsed into xdoc for lookups and is
            // also the text getHappinessIncrease edits by string replacement.
            string su = "";
            StreamReader sw = new StreamReader(outStpFile);
            su = sw.ReadToEnd();
            sw.Close();

            // open xml file
            XmlDocument xdoc = new XmlDocument();
            // Preserving whitespace keeps the OuterXml of nodes taken from xdoc closer to the text
            // of su; getHappinessIncrease's replacement only takes effect where that text occurs
            // verbatim.
            xdoc.XmlResolver = null;
            xdoc.PreserveWhitespace = true;
            xdoc.LoadXml(su);
            double val1 = 0;
            double val2 = 0;
            for (int m = 0; m < qStrings.Length && m < qNumber; m++) {
                // pudArray stores the pud as flat triples low, high, prob, so triple k sits at 3k,
                // 3k+1 and 3k+2; 300 slots hold 100 triples before resizeArray doubles it.
                double[] pudArray = new double[300];
                int beInd = 0;
                string property = "";
                string nodeName = "";
                // Questions whose assignment field is "multi" skip every lookup and are kept with
                // importance 1 and both values 0 (else branch below).
                if (!qStrings[m].assignmentID.Equals("multi")) {
                    // Each type chooses the property name to look for and the id of the node that
                    // owns it; an unrecognised type leaves both empty and is reported below.
                    switch (qStrings[m].questionType) {
                        case "weight":
                            property = qStrings[m].preference + "Weight";
                            // A preference of "person" gives "personWeight", and then the node is
                            // found by personToContact instead of assignmentID.
                            if (property.Equals("personWeight")) {
                                nodeName = qStrings[m].personToContact;
                            } else {
                                nodeName = qStrings[m].assignmentID;
                            }
                            break;
                        case "property":
                            property = qStrings[m].attrib;
                            nodeName = qStrings[m].roomID;
                            break;
                        case "distance":
                            // The property is the last space-separated word: "a b c" gives "c";
                            // with no space LastIndexOf returns -1, so the whole string is used.
                            string input = qStrings[m].preference;
                            property = input.Substring(input.LastIndexOf(" ") + 1);
                            nodeName = qStrings[m].roomID;
                            break;
                        case "preference":
                            property = qStrings[m].preference + "Pref";
                            // "edge" gives property "edgePref" and looks up the room node; any
                            // other preference looks up the assignment node.
                            if (!qStrings[m].preference.Equals("edge"))
                                nodeName = qStrings[m].assignmentID;
                            else
                                nodeName = qStrings[m].roomID;
                            break;
                        default:
                            break;
                    }
                    if (property.Equals("") || nodeName.Equals("")) {
                        Console.WriteLine("Question type '" + qStrings[m].questionType + "' invalid!");
                    } else {
                        System.Console.WriteLine("Uncertain property:" + property);
                        System.Console.WriteLine("Property node name:" + nodeName);
                        System.Console.WriteLine("*********************************");
                        // Lookup chain: the root child whose id equals nodeName, then its property
                        // child, then that child's pud; a null at any step leaves pudNode null.
                        XmlNode uncNode = getUncertaintyNode(nodeName, xdoc);
                        XmlNode proNode = uncNode == null ? null : getPropertyNode(uncNode, property);
                        XmlNode pudNode = getPudNode(proNode);
                        if (pudNode != null) {
                            // Only non-preference questions are evaluated; pud-backed preference
                            // questions print a message and are neither ranked nor written.
                            if (!qStrings[m].questionType.Equals("preference")) {
                                // prevHighVal keeps ranges ordered and disjoint: each low must be
                                // strictly above the previous high, and each high at least its own
                                // low. (0,10) then (10,20) fails because 10 is not above 10;
                                // (0,10) then (11,20) passes. A first low of -1000 or less is
                                // rejected.
                                double prevHighVal = -1000;
                                bool errorFound = false;
                                // Only element children are read, so text nodes in between are
                                // skipped. Attributes are matched by substring of their whole
                                // text, name or value, and any that is missing stays 0.
                                foreach (XmlNode n in pudNode.ChildNodes) {
                                    if (n.Attributes != null) {
                                        double prob = 0;
                                        double low = 0;
                                        double high = 0;
                                        foreach (XmlAttribute subAttr in n.Attributes) {
                                            if (subAttr.OuterXml.IndexOf("prob") > -1) {
                                                prob = Double.Parse(subAttr.Value);
                                            }
                                            if (subAttr.OuterXml.IndexOf("low") > -1) {
                                                low = Double.Parse(subAttr.Value);
                                            }
                                            if (subAttr.OuterXml.IndexOf("high") > -1) {
                                                high = Double.Parse(subAttr.Value);
                                            }
                                        }

                                        // Growing before writing guarantees room for all three
                                        // values of this triple.
                                        if (beInd + 3 > pudArray.Length) {
                                            pudArray = resizeArray(pudArray);
                                        }
                                        if (prevHighVal < low) {
                                            prevHighVal = low;
                                            pudArray[beInd++] = low;
                                        } else {
                                            Console.WriteLine("error in pud");
                                            errorFound = true;
                                            // break leaves the whole pud loop, so one bad triple
                                            // drops the question; errorFound keeps it from being
                                            // evaluated.
                                            break;
                                        }
                                        if (prevHighVal <= high) {
                                            prevHighVal = high;
                                            pudArray[beInd++] = high;
                                        } else {
                                            Console.WriteLine("error in pud");
                                            errorFound = true;
                                            break;
                                        }

                                        pudArray[beInd++] = prob;
                                    }
                                }
                                if (!errorFound) {
                                    // Trimming to beInd makes pudArray.Length exactly three times
                                    // the number of triples, which getNext and getPrev rely on.
                                    double[] newArray = new double[beInd];
                                    for (int i = 0; i < newArray.Length; i++) {
                                        newArray[i] = pudArray[i];
                                    }
                                    pudArray = newArray;
                                    double probSum = 0;
                                    // Sums every third entry, the probabilities, which must total
                                    // 1 within 1e-9: 0.3 + 0.7 passes, while 0.3 + 0.6 prints an
                                    // error and the question is dropped.
                                    for (int i = 0; i < pudArray.Length; i++) {
                                        if (i % 3 == 2) {
                                            probSum += pudArray[i];
                                        }
                                    }
                                    if (Math.Abs(probSum - 1) > 1e-9) {
                                        Console.WriteLine("error in pud");
                                    } else {
                                        // ret[0] is questionEvaluation's upper estimate vH and
                                        // ret[1] its lower estimate vL.
                                        double[] ret = questionEvaluation(uncNode, su, property, pudArray, hiLimUtil, lowLimUtil, uRatio, qTime, optimizerParams, gS, gD);
                                        val1 = ret[0];
                                        val2 = ret[1];
                                        bool ask = false;
                                        // A question is kept when the upper estimate reaches
                                        // lowLimUtil, with importance 2 if the lower estimate also
                                        // reaches hiLimUtil, else 1. With the defaults 0 and 0.01,
                                        // upper 0.05 and lower 0.02 gives 2, lower 0.005 gives 1,
                                        // and a negative upper drops it.
                                        if (val1 >= lowLimUtil) {
                                            if (val2 >= hiLimUtil) {
                                                inG[g] = new infoGroup(val2, val1, 2, g);
                                                g++;
                                                ask = true;
                                            }
                                            else {
                                                inG[g] = new infoGroup(val2, val1, 1, g);
                                                g++;
                                                ask = true;
                                            }
                                        }

                                        if (ask) {
                                            Console.WriteLine("Will ask question about " + property);
                                            cStrings.Add(qStrings[m]);
                                        } else {
                                            Console.WriteLine("Will NOT ask question about " + property);
                                        }
                                    }
                                }
                            } else {
                                Console.WriteLine("Code does not support prefernce functions");
                            }
                        } else {
                            //if the property doesn't exist in the file, it is unknown therefore it is beneficial to be asked
                            if (proNode == null || proNode.InnerText.Trim().Equals("unknown")) {
                                cStrings.Add(qStrings[m]);
                                inG[g] = new infoGroup(0, 0, 3, g);
                                g++;
                            } else
                                Console.WriteLine("ERROR: PUD not found!");
                        }
                    }
                } else {
                    cStrings.Add(qStrings[m]);
                    inG[g] = new infoGroup(0, 0, 1, g);
                    g++;
                }
            }
            // Moves every importance-3 entry to the front, with bestIndex marking the end of that
            // block. Importances [1,3,2,3] become [3,1,2,3] and then [3,3,2,1], leaving bestIndex
            // 2.
            int bestIndex = 0;
            for (int m = 0; m < g; m++) {
                if (inG[m].importance == 3) {
                    if (bestIndex != m) {
                        infoGroup temp = new infoGroup();
                        temp = inG[m];
                        inG[m] = inG[bestIndex];
                        inG[bestIndex++] = temp;
                    } else {
                        bestIndex++;
                    }
                }
            }
            // Same partition for importance 2 from bestIndex on; in the example index 2 already
            // holds a 2, so secondBestIndex becomes 3. Entries inside the 3 and 2 blocks are not
            // reordered further.
            int secondBestIndex = bestIndex;
            for (int m = bestIndex; m < g; m++) {
                if (inG[m].importance == 2) {
                    if (secondBestIndex != m) {
                        infoGroup temp = new infoGroup();
                        temp = inG[m];
                        inG[m] = inG[secondBestIndex];
                        inG[secondBestIndex++] = temp;
                    } else {
                        secondBestIndex++;
                    }
                }
            }
            // Exchange sort of the remaining entries: descending by low, then descending by high,
            // then ascending by qOrder, so ties keep the order in which the questions were read.
            for (int i = secondBestIndex; i < g - 1; i++) {
                for (int j = i + 1; j < g; j++) {
                    if (inG[i].low < inG[j].low) {
                        infoGroup temp = new infoGroup();
                        temp = inG[i];
                        inG[i] = inG[j];
                        inG[j] = temp;
                    } else if (inG[i].low == inG[j].low && inG[i].high < inG[j].high) {
                        infoGroup temp = new infoGroup();
                        temp = inG[i];
                        inG[i] = inG[j];
                        inG[j] = temp;
                    } else if (inG[i].low == inG[j].low && inG[i].high == inG[j].high && inG[i].qOrder > inG[j].qOrder) {
                        infoGroup temp = new infoGroup();
                        temp = inG[i];
                        inG[i] = inG[j];
                        inG[j] = temp;
                    }
                }
            }

            // Writes one line per kept question in ranked order; inG[i].qOrder indexes cStrings,
            // so it must be below cStrings.Count. Each line holds six bracketed fields, the same
            // count getQuestions reads per question.
            string contQ = "";
            StreamWriter wContQ = new StreamWriter(fileOut, false);
            for (int i = 0; i < cStrings.Count; i++) {
                StringGroup sg = (StringGroup)cStrings[inG[i].qOrder];
                contQ = "[" + sg.personToContact + "]";
                wContQ.Write(contQ);
                contQ = "[" + sg.attrib + "]";
                wContQ.Write(contQ);
                contQ = "[" + sg.roomID + "]";
                wContQ.Write(contQ);
                contQ = "[" + sg.assignmentID + "]";
                wContQ.Write(contQ);
                contQ = "[" + sg.requestWeight + "]";
                wContQ.Write(contQ);
                contQ = "[" + sg.questionType + "]";
                wContQ.WriteLine(contQ);
            }
            wContQ.Close();
        }

        private static void usage(string[] args) {
            // The executable name shown comes from the running process's main module path.
            string baseName = Process.GetCurrentProcess().MainModule.FileName;
            string appName = Path.GetFileName(baseName);
            Console.WriteLine("Usage: " + appName + " <fileIn> <fileOut> [Number of questions] [Time limit for single question(seconds)]"
                    + " [Low Limit utility] [High limit utility] [Utility ratio] [Improver time] [Optimizer time] "
                    + "[Imrpover steps] [Optimizer steps]");
        }

        /// <summary>
        /// Reads the whole question file and takes the text between each '[' and the first
        /// following ']'; every six pieces make one StringGroup, and a trailing group of fewer than
        /// six is dropped. The array starts at qNumber, doubles through resizeString when full, and
        /// is trimmed to the count read. Text outside brackets is ignored.
        /// </summary>
        private static StringGroup[] getQuestions(string qFile, int qNumber) {
            StringGroup[] qStrings = new StringGroup[qNumber];
            int pos = 0;
            string strFile = qFile;
            StreamReader sr = new StreamReader(strFile);
            string str = sr.ReadToEnd();
            sr.Close();
            int start, end;
            // control counts pieces in the current group; tempQuestion is reused and overwritten
            // for each group.
            int control = 0;
            start = str.IndexOf("[");
            end = str.IndexOf("]");
            string[] tempQuestion = new string[6];
            while (start >= 0 && end >= 0) {

                string s = str.Substring(start + 1, end - start - 1);
                // Cutting str just past the closing bracket makes the next IndexOf calls find the
                // following pair.
                str = str.Substring(end + 1);
                start = str.IndexOf("[");
                end = str.IndexOf("]");
                tempQuestion[control++] = s;
                if (control == 6) {
                    control = 0;
                    if (qStrings.Length <= pos) {
                        qStrings = resizeString(qStrings);
                    }
                    // Pieces are passed out of order: piece 1 fills two constructor slots, pieces
                    // 2 and 3 change places, and two slots get the constant "1".
                    qStrings[pos++] = new StringGroup(tempQuestion[0], tempQuestion[3], tempQuestion[2], tempQuestion[1], tempQuestion[1], "1", "1", tempQuestion[4], tempQuestion[5]);
                }
            }

            StringGroup[] retStrings = new StringGroup[pos];
            for (int i = 0; i < pos; i++) {
                retStrings[i] = qStrings[i];
            }
            return retStrings;
        }

        /// <summary>
        /// Returns a copy twice as long with the old entries at the front; a zero-length input
        /// stays zero-length.
        /// </summary>
        private static StringGroup[] resizeString(StringGroup[] temp) {
            StringGroup[] newString = new StringGroup[temp.Length * 2];
            for (int i = 0; i < temp.Length; i++) {
                newString[i] = temp[i];
            }
            return newString;
        }

        /// <summary>
        /// Scans only the root's direct children and returns the first with an attribute whose text
        /// contains "id" and whose value equals nodeName exactly; the OuterXml test is a quick
        /// filter before that scan. Returns null when none matches.
        /// </summary>
        private static XmlNode getUncertaintyNode(string nodeName, XmlDocument doc) {
            IEnumerator ienum = doc.DocumentElement.GetEnumerator();
            while (ienum.MoveNext()) {
                XmlNode current = (XmlNode)ienum.Current;
                if (current.OuterXml.IndexOf(nodeName) >= 0) {
                    if (current.Attributes != null)
                        foreach (XmlAttribute atr in current.Attributes) {
                            if (atr.OuterXml.IndexOf("id") >= 0 && atr.Value.Equals(nodeName)) {
                                return current;
                            }
                        }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first child of parentNode with a "type" attribute equal to property. Failing
        /// that, a child with a "to" attribute equal to property and a "type" of "distance" is
        /// searched, and its first grandchild typed "distance" is returned. Attribute names are
        /// matched by substring of the attribute's text, so a value containing "to" or "type"
        /// counts too. Returns null if nothing matches.
        /// </summary>
        private static XmlNode getPropertyNode(XmlNode parentNode, string property) {
            foreach (XmlNode e in parentNode.ChildNodes) {
                bool isElicit = false;
                bool isNodeLen = false;
                if (e.Attributes != null) {
                    foreach (XmlAttribute atr in e.Attributes) {
                        if (atr.OuterXml.IndexOf("type") >= 0 && atr.Value.Equals(property)) {
                            return e;
                        } else if (atr.OuterXml.IndexOf("to") >= 0 && atr.Value.Equals(property)) {
                            isElicit = true;
                        } else if (atr.OuterXml.IndexOf("type") >= 0 && atr.Value.Equals("distance")) {
                            isNodeLen = true;
                        }
                        // Both flags persist across this child's attributes, so the two attributes
                        // may come in either order; the grandchild search runs as soon as both are
                        // seen.
                        if (isElicit == true && isNodeLen == true) {
                            foreach (XmlNode atrChild in e.ChildNodes) {
                                if (atrChild.Attributes != null) {
                                    foreach (XmlAttribute atrAsChild in atrChild.Attributes) {
                                        if (atrAsChild.OuterXml.IndexOf("type") >= 0 && atrAsChild.Value.Equals("distance")) {
                                            return atrChild;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first child whose serialized text contains "pud" anywhere, or null for a
        /// null node or no match.
        /// </summary>
        private static XmlNode getPudNode(XmlNode propertyNode) {
            if (propertyNode == null) {
                return null;
            }
            foreach (XmlNode n in propertyNode.ChildNodes) {
                if (n.OuterXml.IndexOf("pud") >= 0) {
                    return n;
                }
            }
            return null;
        }

        /// <summary>
        /// Replace acts on every ".xml" in the path, so "a.xml.xml" becomes "a_out.xml_out.xml"; a
        /// path without it gets "_out" appended.
        /// </summary>
        public static string getOutfile(string infile) {
            if (infile.IndexOf(".xml") >= 0) {
                return infile.Replace(".xml", "_out.xml");
            }
            return infile + "_out";
        }

        /// <summary>
        /// Bounds the probability-weighted difference between two Opt.exe scores, one with
        /// improverParam and one with the local optimizerParam, across the property's range. It
        /// starts with one interval covering the pud and repeatedly splits the interval with the
        /// largest Diff at its probability midpoint, scoring both new edge points, until time runs
        /// out or the bounds settle Main's thresholds. Returns [vH, vL].
        /// </summary>
        private static double[] questionEvaluation(XmlNode request, string xmlDoc, string property, double[] pudArray, double hiU, double loU, double uRa, double quTime, string improverParam, int granS, int granD) {
            System.Console.WriteLine("IN INITAL QUESTION EVALUATION");
            PLFunction PLF = new PLFunction();
            PLF.fromPUD(pudArray);

            // Differs from improverParam only in its third and fourth values, which are 0 here.
            string optimizerParam = "0 1 0 0 " + granS + " " + granD;
            // Each delta takes two full Opt.exe runs with the property fixed at that end of the
            // range.
            double deltaL = getHappinessIncrease("" + PLF.getExtremes().first, property, request, xmlDoc, improverParam) - getHappinessIncrease("" + PLF.getExtremes().first, property, request, xmlDoc, optimizerParam);
            double deltaR = getHappinessIncrease("" + PLF.getExtremes().second, property, request, xmlDoc, improverParam) - getHappinessIncrease("" + PLF.getExtremes().second, property, request, xmlDoc, optimizerParam);
            Interval intv = new Interval(PLF.getExtremes().first, PLF.getExtremes().second);
            intv.DeltaL = deltaL;
            intv.DeltaR = deltaR;
            intv.DeltaHigh = Math.Max(deltaL, deltaR);
            intv.DeltaLow = Math.Min(deltaL, deltaR);
            // The first interval holds all the mass, so its Diff needs no Prob factor; the halves'
            // Diff below is scaled by Prob.
            intv.Prob = 1;
            intv.Diff = intv.DeltaHigh - intv.DeltaLow;
            intv.Plf = PLF;

            double vH = intv.DeltaHigh;
            double vL = intv.DeltaLow;
            double[] toReturn = new double[2];
            toReturn[0] = vH;
            toReturn[1] = vL;

            // Invariant: vH is the sum of DeltaHigh times Prob over all intervals in pList, and vL
            // the same sum for DeltaLow.
            ArrayList pList = new ArrayList();
            DateTime timeStart = DateTime.Now;
            pList.Add(intv);
            while (true) {
                // Refreshing toReturn before the checks makes every exit return the current
                // bounds.
                toReturn[0] = vH;
                toReturn[1] = vL;
                DateTime timeEnd = DateTime.Now;
                TimeSpan spentTime = timeEnd - timeStart;
                if (spentTime.TotalSeconds > quTime) {
                    return toReturn;
                }

                // Stops once the outcome is settled: vH below loU means Main drops the question,
                // vL at or above hiU means importance 2, and vH/vL below uRa means the bounds are
                // close. E.g. vH 0.03 and vL 0.025 give 1.2, under the default 1.5, so refinement
                // stops.
                if (vH < loU) {
                    return toReturn;
                }
                if (vL >= hiU) {
                    return toReturn;
                }
                if (vL != 0 && vH / vL < uRa) {
                    return toReturn;
                }

                intv = (Interval)pList[0];
                PLF = intv.Plf;
                // Split intervals have Diff of at least 0, so a head Diff of -0.1 or less means
                // every interval left is a penalised single point, and the loop ends.
                if (intv.Diff <= -0.1) {
                    return toReturn;
                } else if (intv.XL == intv.XR) {
                    intv.Diff -= 0.1;
                    pList.Sort(new DiffComparer());
                    continue;
                } else {
                    // The parent's weighted share is removed before the halves' shares are added,
                    // keeping the pList invariant.
                    vH -= intv.DeltaHigh * intv.Prob;
                    vL -= intv.DeltaLow * intv.Prob;
                    // splitAt is the x that the parent's PLF maps to half its probability; getNext
                    // steps it to splitNext, the left end of the right half, and getPrev derives
                    // splitPrev, the right end of the left half, from splitNext.
                    double splitAt = intv.Plf.getXatY(intv.Prob / 2);
                    double splitNext = getNext(pudArray, splitAt, intv.XR);
                    double splitPrev = getPrev(pudArray, splitNext, intv.XL);
                    // Only the two new inner endpoints need Opt.exe runs; the outer ends reuse the
                    // parent's DeltaL and DeltaR.
                    double deltaLChangeL = getHappinessIncrease("" + splitPrev, property, request, xmlDoc, improverParam) - getHappinessIncrease("" + splitPrev, property, request, xmlDoc, optimizerParam);
                    double deltaRChangeR = getHappinessIncrease("" + splitNext, property, request, xmlDoc, improverParam) - getHappinessIncrease("" + splitNext, property, request, xmlDoc, optimizerParam);
                    ArrayList newPlf = PLFunction.splitInTwo(pudArray, splitAt, intv.XL, intv.XR, splitNext);
                    if (newPlf == null || newPlf.Count != 2) {
                        System.Console.WriteLine("Error splitting PLF!");
                    }
                    Interval intv1 = new Interval(intv.XL, splitPrev);
                    Interval intv2 = new Interval(splitNext, intv.XR);
                    intv1.DeltaL = intv.DeltaL;
                    intv1.DeltaR = deltaLChangeL;
                    intv1.DeltaHigh = Math.Max(intv1.DeltaL, intv1.DeltaR);
                    intv1.DeltaLow = Math.Min(intv1.DeltaL, intv1.DeltaR);
                    // Each half gets exactly half the parent's mass whatever the cut point, and
                    // Diff is weighted by it, so wide but unlikely intervals rank lower.
                    intv1.Prob = 0.5 * intv.Prob;
                    intv1.Diff = (intv1.DeltaHigh - intv1.DeltaLow) * intv1.Prob;
                    intv1.Plf = (PLFunction)newPlf[0];

                    intv2.DeltaL = deltaRChangeR;
                    intv2.DeltaR = intv.DeltaR;
                    intv2.DeltaHigh = Math.Max(intv2.DeltaL, intv2.DeltaR);
                    intv2.DeltaLow = Math.Min(intv2.DeltaL, intv2.DeltaR);
                    intv2.Prob = 0.5 * intv.Prob;
                    intv2.Diff = (intv2.DeltaHigh - intv2.DeltaLow) * intv2.Prob;
                    intv2.Plf = (PLFunction)newPlf[1];
                    // Worked case: a parent with Prob 1, DeltaHigh 0.4 and DeltaLow 0.1 gives vH
                    // 0.4 and vL 0.1, both 0 after subtracting; halves (0.1, 0.2) and (0.3, 0.4)
                    // at Prob 0.5 add back vH = 0.1 + 0.2 = 0.3 and vL = 0.05 + 0.15 = 0.2.
                    vH += intv1.DeltaHigh * intv1.Prob + intv2.DeltaHigh * intv2.Prob;
                    vL += intv1.DeltaLow * intv1.Prob + intv2.DeltaLow * intv2.Prob;
                    // Interval does not override Equals, so Remove drops this exact object before
                    // the halves are added and the list is re-sorted.
                    pList.Remove(intv);
                    pList.Add(intv1);
                    pList.Add(intv2);
                    pList.Sort(new DiffComparer());
                }
            }
        }

        /// <summary>
        /// Finds the left half's right end: in the first triple whose range holds splitNext it
        /// steps one unit down, or jumps to the previous triple's high when splitNext is that
        /// triple's low. With triples (0,10) and (20,30), 20 gives 10 and 6 gives 5; if no triple
        /// holds it, LowVal is returned.
        /// </summary>
        private static double getPrev(double[] pudArray, double splitNext, double LowVal) {
            double ret = splitNext;
            for (int i = 0; i + 2 < pudArray.Length; i += 3) {
                if (ret >= pudArray[i] && ret <= pudArray[i + 1]) {
                    if (ret != pudArray[i]) {
                        ret = ret - 1;
                    } else {
                        ret = pudArray[i - 2];
                    }
                    break;
                }
            }
            if (ret == splitNext) {
                ret = LowVal;
            }
            return ret;
        }

        /// <summary>
        /// Finds the right half's left end: in the first triple whose range, widened by one below
        /// its low, holds splitVal, it steps one unit up, or jumps to the next triple's low at that
        /// triple's high. The loop stops before the last triple because it may read pudArray[i +
        /// 3]. With (0,10) and (20,30), 10 gives 20, 5 gives 6, and 25 matches nothing, returning
        /// HighVal.
        /// </summary>
        private static double getNext(double[] pudArray, double splitVal, double HighVal) {
            double ret = splitVal;
            for (int i = 0; i + 3 < pudArray.Length; i += 3) {
                if (ret >= pudArray[i] - 1 && ret <= pudArray[i + 1]) {
                    if (ret != pudArray[i + 1]) {
                        ret = ret + 1;
                    } else {
                        ret = pudArray[i + 3];
                    }
                    break;
                }
            }
            if (splitVal == ret) {
                ret = HighVal;
            }
            return ret;
        }

        /// <summary>
        /// Builds an id-to-assignment table from assnFile, writes each entry into the matching node
        /// of worldFile's scenario, and saves the whole world document to outFile, replacing any
        /// file there.
        /// </summary>
        private static void mergeAssignments(string assnFile, string worldFile, string outFile) {
            XmlDocument assnXML = new XmlDocument();
            assnXML.XmlResolver = null;
            assnXML.Load(assnFile);
            XmlDocument worldXML = new XmlDocument();
            worldXML.XmlResolver = null;
            worldXML.Load(worldFile);

            Hashtable assignmentList = new Hashtable();
            fillAssignmentList(assnFile, assignmentList);
            doMerge(worldXML, assignmentList);

            StreamWriter sw = new StreamWriter(outFile);
            sw.Write(worldXML.OuterXml);
            sw.Flush();
            sw.Close();
        }

        /// <summary>
        /// Fills assignmentList, keyed by node id, with each scenario child's serialized assignTo
        /// or fixTo edge minus its fixedValue or assignedValue child. A missing file or scenario
        /// only prints a message and leaves the table as it was.
        /// </summary>
        public static void fillAssignmentList(string assignXML, Hashtable assignmentList) {
            if (!File.Exists(assignXML)) {
                Console.WriteLine("Assignment file \"" + assignXML + "\" not found!");
                return;
            }
            XmlTextReader reader = new XmlTextReader(assignXML);
            reader.XmlResolver = null;
            // Dropping whitespace nodes leaves only non-whitespace nodes in the child lists
            // searched below.
            reader.WhitespaceHandling = WhitespaceHandling.None;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(reader);
            reader.Close();

            // With more than one top-level node, such as an XML declaration before the root, the
            // scenario is sought among the second node's children; otherwise, or if not found
            // there, among the top-level nodes. If several match, the last wins.
            XmlNodeList dataList = doc.ChildNodes.Count > 1 ? doc.ChildNodes[1].ChildNodes : doc.ChildNodes;
            XmlNode solutionNode = null;
            foreach (XmlNode node in dataList) {
                if (node.Name == "scenario") {
                    solutionNode = node;
                }
            }
            if (solutionNode == null) {
                dataList = doc.ChildNodes;
                foreach (XmlNode node in dataList) {
                    if (node.Name == "scenario") {
                        solutionNode = node;
                    }
                }
            }
            if (solutionNode == null) {
                Console.WriteLine("Solution node could not be found!");
                return;
            }

            foreach (XmlNode node in solutionNode.ChildNodes) {
                // assignedPPD starts as the id; a "node" child's text replaces it only if that
                // child precedes the assignment edge, because the entry is stored as soon as both
                // values are set.
                if(node.Attributes["id"]!=null){
                    string assignedPPD = node.Attributes["id"].Value;
                    string assignedContex = "";
                    foreach (XmlNode subNode in node.ChildNodes) {
                        if (subNode != null && subNode.Name == "node") {
                            assignedPPD = subNode.InnerText;
                        } else if (subNode != null && subNode.Name == "edge" && subNode.Attributes["type"] != null) {
                            // Types are compared in lower case, so assignTo, ASSIGNTO and fixTo
                            // all match.
                            if (subNode.Attributes["type"].Value.ToLower() == "assignto" || subNode.Attributes["type"].Value.ToLower()=="fixto") {
                                assignedContex = subNode.InnerText;
                            }
                        }
                        if (assignedPPD != "" && assignedContex != "") {
                            string attrToDelete = "";
                            // If several children carry those types, the last one found is
                            // removed; the removal is a string replace, so every identical copy of
                            // that text in the edge goes.
                            foreach (XmlNode subNode2 in subNode.ChildNodes) {
                                if (subNode2.Attributes != null && subNode2.Attributes["type"] != null) {
                                    if (subNode2.Attributes["type"].Value == "fixedValue" || subNode2.Attributes["type"].Value == "assignedValue") {
                                        attrToDelete = subNode2.OuterXml;
                                    }
                                }
                            }
                            string outXML = "";
                            if (attrToDelete != "") {
                                outXML = subNode.OuterXml.Replace(attrToDelete, "");
                            } else {
                                outXML = subNode.OuterXml;
                            }
                            // Hashtable.Add throws on a key already present, so each id may carry
                            // only one assignment; break stops after the first edge stored for
                            // this child.
                            assignmentList.Add(assignedPPD, outXML);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each scenario child named "node" whose id is in the table, swaps its assignTo or
        /// fixTo edges for the stored XML, or appends the stored XML when it has none. Only the
        /// document's top-level nodes are searched for the scenario, and type names must match case
        /// exactly.
        /// </summary>
        private static void doMerge(XmlDocument worldXml, Hashtable assignmentList) {
            //The solution node
            XmlNodeList dataList = worldXml.ChildNodes;
            XmlNode solutionNode = null;
            foreach (XmlNode node in dataList) {
                if (node.Name == "scenario") {
                    solutionNode = node;
                }
            }
            if (solutionNode == null) {
                Console.WriteLine("Solution node could not be found!");
                return;
            }

            foreach (XmlNode node in solutionNode.ChildNodes) {
                if (node.Name == "node" && node.Attributes["id"] != null) {
                    string ppdID = node.Attributes["id"].Value;//The value of the id attribute
                    string newAssignment = (string)assignmentList[ppdID];
                    if (newAssignment == null) {
                        continue;
                    }

                    bool replaced = false;
                    foreach (XmlNode subNode in node.ChildNodes) {
                        if (subNode.Name == "edge" && subNode.Attributes["type"] != null) {
                            if (subNode.Attributes["type"].Value == "assignTo" || subNode.Attributes["type"].Value == "fixTo") {
                                // Setting InnerXml reparses the node's children from the edited
                                // text; every occurrence of the edge's exact text is replaced.
                                node.InnerXml = node.InnerXml.Replace(subNode.OuterXml, newAssignment);
                                replaced = true;
                            }
                        }
                    }
                    if (!replaced) {
                        node.InnerXml += newAssignment;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the obj score Opt.exe reports with the property under node fixed to changeXml.
        /// The property node's content is replaced by changeXml, spliced into node's XML and then
        /// into fileContents, each by plain string replacement; the result goes to getHappiness.stp
        /// and Opt.exe's output file is read back. fileContents is a local string, so the caller's
        /// text is unchanged; -999 is returned when no score is found.
        /// </summary>
        private static double getHappinessIncrease(string changeXml, string property, XmlNode node, string fileContents, string parameters) {
            string reqOuter = node.OuterXml;
            string newReqOuter = reqOuter;//An outerXml string copy of a node
            XmlNode propertyNode = getPropertyNode(node, property);
            string propertyOuter = propertyNode.OuterXml;
            string newProOuter = propertyOuter;//An outerXml string copy of a property 
            XmlNode pudNode = getPudNode(propertyNode);
            newProOuter = newProOuter.Replace(pudNode.ParentNode.InnerXml, changeXml);
            newReqOuter = newReqOuter.Replace(propertyOuter, newProOuter);
            // If node's text does not occur verbatim in fileContents, nothing changes and Opt.exe
            // scores the unaltered world.
            fileContents = fileContents.Replace(reqOuter, newReqOuter);
            StreamWriter sw = new StreamWriter("getHappiness.stp");
            sw.Write(fileContents);
            sw.Flush();
            sw.Close();
            Process p = new Process();
            p.StartInfo.FileName = "../lib/Opt.exe";
            p.StartInfo.Arguments = "getHappiness.stp temp01.stp " + parameters;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.Start();
            // Reading the redirected output to the end before WaitForExit keeps the child from
            // blocking on a full output pipe; the text itself is discarded.
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            File.Copy("temp01.stp", "temp02.stp", true);
            StreamReader sre = new StreamReader("temp02.stp");
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.PreserveWhitespace = true;
            xdoc.Load(sre);
            // The score is the first attribute with "obj" in its text on the first root child
            // whose XML contains "scenario", parsed with the current culture.
            foreach (XmlNode n in xdoc.DocumentElement.ChildNodes) {
                if (n.OuterXml.IndexOf("scenario") >= 0) {
                    if (n.Attributes != null)
                        foreach (XmlAttribute atr in n.Attributes) {
                            if (atr.OuterXml.IndexOf("obj") >= 0) {
                                double ret = Double.Parse(atr.Value);
                                sre.Close();
                                Console.Write("Score : ");
                                Console.WriteLine(ret);
                                return ret;
                            }
                        }
                }
            }
            sre.Close();
            return -999;
        }

        /// <summary>
        /// Doubles the array, copying the old values to the front and leaving the new tail at zero;
        /// a zero-length array would stay empty, which the 300-slot start in Main avoids.
        /// </summary>
        private static double[] resizeArray(double[] original) {
            double[] ret = new double[original.Length * 2];
            for (int i = 0; i < original.Length; i++) {
                ret[i] = original[i];
            }
            return ret;
        }
    }
}
