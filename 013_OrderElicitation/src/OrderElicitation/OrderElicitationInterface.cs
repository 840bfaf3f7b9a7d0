/*
 * Elicitor contract: questions go out, answers come back, both as XmlDocument.
 */
using System.Xml;

namespace OrderElicitation
{
    public interface OrderElicitor
    {
        XmlDocument getQuestions(VendorsInfo vi, int questionCount);
        void interpretAnswers(XmlDocument d,VendorsInfo vi);
    }
}
