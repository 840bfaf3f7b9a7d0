/*
 * Replaces one parameter's text inside an XML string by plain text search rather than XML parsing.
 */
using System;

namespace ElicitationEngine
{
    class XmlModifier
    {
        public static string modifyParameter(string wholeXml, string nodeName, string paramName, string newVal)
        {
            string siString = nodeName;
            int siLoc = wholeXml.IndexOf(siString);
            string qVal = paramName;
            int qValLoc = wholeXml.IndexOf(qVal, siLoc);
            string closeTag = ">";
            string endQuote = "</p>";
            int nextCloseTag = wholeXml.IndexOf(closeTag, qValLoc);
            int nextEndQuote = wholeXml.IndexOf(endQuote, qValLoc);

            
            // Keeps text through the first '>' after paramName, adds newVal, and resumes at the
            // next "</p>", so <p n="q">old</p> becomes <p n="q">new</p>.
            string ret = wholeXml.Substring(0, nextCloseTag + 1) + newVal + wholeXml.Substring(nextEndQuote);
            return ret;
        }
    }
}
