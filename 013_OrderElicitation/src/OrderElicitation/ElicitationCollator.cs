/*
 * Combines several OrderElicitors into one. Answers are passed to each elicitor in array order.
 * Questions are collected from every elicitor with the same limit. They are then merged into one
 * document by repeatedly taking whichever elicitor's next unused question has the highest score,
 * so each elicitor's own order is kept.
 */
using System;
using System.Xml;
using System.Collections;

namespace OrderElicitation
{
	public class ElicitationCollator : OrderElicitor
	{

		private OrderElicitor[] elicitors;

		public void interpretAnswers(XmlDocument d, VendorsInfo vi)
		{
			foreach ( OrderElicitor elicitor in elicitors )
			{
				elicitor.interpretAnswers(d,vi);
			}
		}
		public ElicitationCollator(OrderElicitor[] elicitors)
		{
			this.elicitors = elicitors;
		}

		public XmlDocument getQuestions(VendorsInfo vi, int questionCount)
		{
            Hashtable hash = new Hashtable();
            foreach ( OrderElicitor elicitor in elicitors )
            {
                XmlDocument questions = elicitor.getQuestions(vi, questionCount);
                hash[elicitor] = questions;
            }

            XmlDocument resultDoc = OrderElicitationUtils.initialDocument();

			/* now interleave the questions */
			ArrayList elicitorQueue = new ArrayList();
            // all of these hashtables are indexed by OrderElicitors
            Hashtable questionLists = new Hashtable();
			Hashtable questionIndex = new Hashtable();
			int totalQuestions = 0;

            // The following loop puts all non-empty XmlDocuments from the hash
            // into the other hashes, and puts the OrderElicitor into the ArrayList

            foreach ( OrderElicitor elicitor in elicitors )
            {
                XmlDocument questions = (XmlDocument)hash[elicitor];
                // Elicitors that return no q elements never enter the queue, so the merge loop
                // only reads non-empty lists.
                if ( (questions.DocumentElement.GetElementsByTagName("q").Count > 0) )
                {
                    elicitorQueue.Add(elicitor);
                    questionLists[elicitor] = questions.DocumentElement.GetElementsByTagName("q");
                    int childCount = ((XmlNodeList)questionLists[elicitor]).Count;
                    // questionIndex counts each elicitor's remaining questions, and the next one
                    // sits at Count minus that count. With 3 questions and 3 remaining, item 0
                    // comes next.
                    questionIndex[elicitor] = childCount;
                    totalQuestions += childCount;
                }
            }

			// Stops once every collected question is placed or questionCount is reached. For
			// example, 5 and 7 questions collected with a limit of 6 yield 6 questions.
			for ( ; totalQuestions > 0 && questionCount > 0; totalQuestions--, questionCount-- )
			{
                double bestScore = Double.NegativeInfinity;
                OrderElicitor bestElicitor = null;
                foreach ( OrderElicitor nextOne in elicitorQueue )
                {
                    XmlNodeList theseQuestions = (XmlNodeList)questionLists[nextOne];
                    XmlElement q = (XmlElement)theseQuestions.Item(theseQuestions.Count - (int)questionIndex[nextOne]);
                    double score = Double.Parse(q.GetAttribute("score"));
                    // The strict comparison lets the earliest queued elicitor win ties. Every q
                    // needs a score attribute that Double.Parse accepts.
                    if ( score > bestScore ) { bestScore = score; bestElicitor = nextOne; }
                }
                OrderElicitor which = bestElicitor;
                XmlNodeList thoseQuestions = (XmlNodeList)questionLists[which];
                XmlElement nextQuestion = (XmlElement)thoseQuestions.Item(thoseQuestions.Count - (int)questionIndex[which]);
                // ImportNode copies the question because it belongs to another elicitor's
                // document.
                resultDoc.DocumentElement.AppendChild(
                    resultDoc.ImportNode(nextQuestion, true));
                questionIndex[bestElicitor] = (int)questionIndex[bestElicitor] - 1;
                if ( (int)questionIndex[bestElicitor] == 0 )
                {
                    questionLists.Remove(bestElicitor);
                    elicitorQueue.Remove(bestElicitor);
                }
			}
			return resultDoc;
		}
	}
}
