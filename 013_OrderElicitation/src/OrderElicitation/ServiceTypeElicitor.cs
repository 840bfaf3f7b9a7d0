/*
 * Builds questions asking whether an item type supports a service, each with a nonleafService
 * answer. A question's score is the largest drop in cost-function value that a cheaper item could
 * bring. For each unified service, it finds the cheapest known item cost and the best scenario
 * count on the score curve. It then takes every item whose support is Maybe and whose cost is
 * below that minimum. It climbs to the broadest ancestor type that is still Maybe and keeps one
 * question per distinct text. Questions are returned highest score first, up to questionCount.
 * Answers are only logged.
 */
using System;
using System.Collections;
using System.Xml;

namespace OrderElicitation
{
	public class ServiceTypeElicitor : OrderElicitor
	{
		public void interpretAnswers(XmlDocument d, VendorsInfo vi)
		{
			ItemTypeInfo iti = (ItemTypeInfo)vi;
			XmlNodeList questions = d.DocumentElement.GetElementsByTagName("q");
			foreach ( XmlElement q in questions )
			{
				XmlElement answer = (XmlElement)q.GetElementsByTagName("a").Item(0);
				System.Console.Error.WriteLine("ANSWER: " + answer.OuterXml);
				if ( answer.GetAttribute("answerTypeRef").Equals("nonleafService") )
				{
					
				}
			}
		}
		private ArrayList serviceTypes = new ArrayList();
		public ServiceTypeElicitor()
		{
		}
		public XmlDocument getQuestions(VendorsInfo vi, int questionCount)
		{
			XmlDocument retVal = OrderElicitationUtils.initialDocument();
				
			ItemTypeInfo iti = (ItemTypeInfo)vi;

			Hashtable services = VendorsInfoUtils.getAllServices(vi);
			
			
			Hashtable unifiedServiceTypes = VendorsInfoUtils.unifyServices(services);

			string[] itemIdArray = vi.getResourceItemIds();
			var seen = new Hashtable();
			var timesAsked = new Hashtable();

			
			ICollection serviceNames = unifiedServiceTypes.Keys;

			foreach ( string serviceName in serviceNames )
			{
				ResourceFunctionInfo rf = (ResourceFunctionInfo)unifiedServiceTypes[serviceName];

				CertainPlfInfo costPlf = rf.CostPlf;
				CertainPlfInfo scorePlf = rf.ScorePlf;

				double minCost = Double.PositiveInfinity;

				foreach ( string itemId in vi.getItemsForService(serviceName) )
				{
					double cost = vi.getLowestCost(itemId);
					minCost = Math.Min(minCost, cost);
				}

				double bestEfficiency = Double.NegativeInfinity;
                        
				int bestScenario = -1;
				// Scans integer x from 1 up to the score curve's last x, truncated, and keeps the
				// first x with the highest y. If that last x is below 1, bestScenario stays -1.
				for ( int maxS = (int)scorePlf.getX(scorePlf.Size-1), s = 1; s <= maxS; s++ )
				{
					double scorePerScenario = scorePlf.getYatX(s);
					if ( scorePerScenario > bestEfficiency ) { bestEfficiency = scorePerScenario; bestScenario = s; }
				}
				double bestScore = scorePlf.getYatX(bestScenario);

				// The gain for a candidate item is this value minus the same value at the item's
				// own cost. For example, bestScenario 3, minCost 10 and an item cost of 6 give
				// CostFunction(30) minus CostFunction(18).
				double minScoreEval = bestScenario * minCost;
				double minCostEvalCF = vi.CostFunction.getYatX(minScoreEval);
				foreach ( string itemId in itemIdArray )
				{
					YesNoMaybeSometimesUnknown thisServ = iti.supportsService(itemId, serviceName);
					if ( thisServ.Equals(YesNoMaybeSometimesUnknown.Maybe) )
					{
						double cost = vi.getLowestCost(itemId);
						if ( cost < minCost )
						{
							string itemTypeName = itemId;
							string itemTypeName1 = iti.getParentType(itemId);
							// Climbs while the parent is not the root and is still Maybe for this
							// service, so the question names the broadest uncertain type below the
							// root.
							while ( ! itemTypeName1.Equals(iti.RootItemType) &&
								iti.supportsService(itemTypeName1, serviceName) == YesNoMaybeSometimesUnknown.Maybe )
							{
								itemTypeName = itemTypeName1;
								itemTypeName1 = iti.getParentType(itemTypeName);
							}
							XmlElement q = generateServiceQuestion(serviceName, itemTypeName, retVal);
							// Questions are deduplicated by their text. A repeat reuses the first
							// element and keeps the larger gain, starting from negative infinity.
							if ( ! seen.Contains(q.InnerText) )
							{
								seen.Add(q.InnerText, q);
								timesAsked[q] = Double.NegativeInfinity;
							}
							q = (XmlElement)seen[q.InnerText];
							double oldScore = (double)timesAsked[q];
							
							// now compute minScore, minCost, VCost, VScore
							double minScoreIncBest = bestScenario * cost;
							double minCostIncBest = vi.CostFunction.getYatX(minScoreIncBest);
							double newCost = minCostEvalCF - minCostIncBest;
							timesAsked[q] = Math.Max(oldScore, newCost);
						}
					}
				}
			}
				
			var sorter = new SortedList();
			// Questions are grouped by score in a SortedList, whose ascending keys are then read
			// from the last one down.
			foreach ( XmlElement q in timesAsked.Keys ) 
			{ 
				double score = (double)timesAsked[q];
				var thisOne = (ArrayList)sorter[score];
				if ( thisOne == null ) { thisOne = new ArrayList(); sorter[score] = thisOne; }
				thisOne.Add(q);
			}
			{
				int n, i;
				for ( n=0, i = sorter.Count-1; i >= 0 && n < questionCount; i-- )
				{
					double score = (double)sorter.GetKey(i);
					var ql = (ArrayList)sorter[score];
					// When a score group would overflow questionCount, elements are dropped from
					// its end until it fits. With n=8, a limit of 10 and a group of 4, the group
					// keeps its first 2.
					while ( n + ql.Count > questionCount ) { ql.RemoveAt(pruneIndex(ql.Count)); }
					foreach ( XmlElement q in ql )
					{
						// ElicitationCollator parses this score attribute when merging.
						q.SetAttribute ("score", score.ToString ());
						retVal.DocumentElement.AppendChild (q);
						n++;
					}
				}
			}
			return retVal;
		}
		private XmlElement generateServiceQuestion(string serviceName, string itemTypeName, XmlDocument doc)
		{
			XmlElement q = OrderElicitationUtils.initialQuestionElement(doc);
			XmlElement questionText = OrderElicitationUtils.getQuestionText(q);
			questionText.AppendChild(doc.CreateTextNode("Does "));
			questionText.AppendChild(OrderElicitationUtils.createSpan(itemTypeName, "item_type", doc));
			questionText.AppendChild(doc.CreateTextNode(" support service "));
			OrderElicitationUtils.appendServiceDisplay(serviceName, questionText, doc);
			questionText.AppendChild(doc.CreateTextNode("?"));
			XmlElement answer = doc.CreateElement("a");
			answer.SetAttribute("answerTypeRef","nonleafService");
			answer.SetAttribute("label","");
			q.AppendChild(answer);
			return q;
		}
		private int pruneIndex(int i)
		{
			return i - 1;
		}
	}
}
