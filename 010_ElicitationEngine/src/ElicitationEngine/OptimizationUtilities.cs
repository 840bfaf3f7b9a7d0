/*
 * Runs an external optimizer program on the caller's input, waits for it to write a fixed output
 * file, then reads that file and pulls a numeric score out of its XML. The first method handles
 * the process and the file, and the second parses the text. Any failed or unusable result comes
 * back as -6.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.IO;

namespace ElicitationEngine
{
    class OptimizationUtilities
    {
        public static double runOptimizerAndGetScore(string input)
        {
            string filename = "toBeScoredAssn.stp";


            ProcessStartInfo pi = new ProcessStartInfo();
            pi.FileName = "../lib/Opt.exe";
            pi.WindowStyle = ProcessWindowStyle.Hidden;
            // The input is joined with spaces, so an input that contains spaces reaches the
            // optimizer as several arguments.
            pi.Arguments = input + " " + filename + " 0 0 0 0 1 1 1 1 2";
            Process p = new Process();
            p.StartInfo = pi;
            p.Start();
            // Waiting for exit must come before the file is read, because the child process writes
            // the file.
            p.WaitForExit();

            //Analyze the resultant assignment 
            StreamReader sr;

            try
            {
                sr = new StreamReader(filename);
            }
            catch
            {
                // The retry opens the same file once more, and a second failure is thrown to the
                // caller.
                sr = new StreamReader(filename);
            }

            string asString = sr.ReadToEnd();
            sr.Close();

            // Text without "node" (in any case) returns -6 before the delete, so the file stays on
            // disk.
            if (asString.ToLower().IndexOf("node") == -1)
                return -6;

            double asScore = getScoreFromAssignmentString(asString);
            File.Delete("toBeScoredAssn.stp");
            return asScore;
        }

        //Helper method to score an assignment from its XML text
        private static double getScoreFromAssignmentString(string assignStr)
        {
            

            XmlDocument xd = new XmlDocument();

            try
            {
                xd.LoadXml(assignStr);
            }
            catch 
            {
                return -6;
            }

            double asScore = -6.0;

            // Only scenario children of a top-level optimization element are read. When there are
            // several, the last one wins: obj="12.5" gives 12.5, while a missing, empty or
            // unparseable obj gives -6.
            foreach (XmlNode node in xd.ChildNodes)
            {
                if (node.Name == "optimization")
                {
                    foreach (XmlNode n in node.ChildNodes)
                    {
                        if (n.Name == "scenario")
                        {
                            if (n.Attributes != null && n.Attributes["obj"] != null && n.Attributes["obj"].Value != "")
                            {
                                if (!Double.TryParse(n.Attributes["obj"].Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture ,out asScore))
                                {
                                    asScore = -6.0;
                                }
                            }
                            else {
                                asScore = -6;
                            }
                        }
                    }
                }
            }
            return asScore;
        }

    }
}
