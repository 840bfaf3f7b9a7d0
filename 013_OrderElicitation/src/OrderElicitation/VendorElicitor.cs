/*
 * Builds an XML document of "q" questions asking a person to gather missing vendor cost and
 * availability data, then trims it to a requested count. getQuestions groups resource functions by
 * service, merges each group and orders services by the largest cost penalty over their score
 * range. It emits service questions first, then general questions about missing vendors and
 * per-vendor items whose cost is "indefinite" or "unknown". Every question goes through
 * addQuestion, which places it in a tier bounded by "level-marker" processing instructions tracked
 * in a shared levels list.
 */
using System;
using System.Xml;
using System.Collections;

namespace OrderElicitation
{
    /// <summary>
    /// Summary description for VendorElicitor.
    /// </summary>
    public class VendorElicitor : OrderElicitor
    {
        /// <summary>
        /// Start time for the tic/toc pair; being static, it is shared by all instances.
        /// </summary>
        private static DateTime intervalStart;

        public void interpretAnswers(XmlDocument d, VendorsInfo vi)
        {

        }

        /// <summary>
        /// Upper bound on items per batched question; getBatchSize splits longer lists into
        /// near-equal batches no longer than this.
        /// </summary>
        public static int maxItemListLength = 20;
        /// <summary>
        /// generateIndefiniteQuestion builds a question only when fewer than this many items are
        /// given, and otherwise returns null.
        /// </summary>
        int maxSentenceList = 4;


        /// <summary>
        /// Returns a document with at most questionCount "q" elements. The same levels list is
        /// passed to every addQuestion call so all questions share one set of tier markers.
        /// </summary>
        public XmlDocument getQuestions(VendorsInfo vi, int questionCount) 
        {
            XmlDocument qd = OrderElicitationUtils.initialDocument();
              
            // keep track of the levels in the document.
            ArrayList levels = new ArrayList();

            // Service name mapped to the list of resource functions naming it; unifyServices then
            // merges each list into one function per service.
            Hashtable serviceMap = VendorsInfoUtils.getAllServices(vi);
            Hashtable resourceFns = VendorsInfoUtils.unifyServices(serviceMap);

            // Keyed by the negated maximum penalty so the ascending SortedList yields the
            // highest-penalty services first; services with equal penalty share one list in
            // insertion order.
            SortedList serviceQuestions = new SortedList();
             
            foreach ( string s in resourceFns.Keys ) {
                ResourceFunctionInfo rfn = (ResourceFunctionInfo)resourceFns[s];
                CertainPlfInfo pcost = rfn.CostPlf;
                CertainPlfInfo pscore = rfn.ScorePlf;
                    
                // A service missing either function is left out of the ranking and gets no service
                // questions.
                if ( pscore == null || pcost == null )
                    continue;

                double maxPenalty = double.MinValue;
                // Scans integer x from 0 up to, but not including, the truncated last x of the
                // score function. If that bound is 0 or less, maxPenalty stays at double.MinValue,
                // and its negation, double.MaxValue, sorts the service last.
                for (int j=0, lastX = (int)pscore.getX( pscore.Size-1); j<lastX; j++ ) {
                    double scoreAtJ = pscore.getYatX(j);
                    double costAtJ = pcost.getYatX(j);
                    double penalty = VendorsInfoUtils.getCostPenalty(vi, costAtJ);
                    if ( penalty > maxPenalty ) {
                        maxPenalty = penalty;
                    }
                }

                ArrayList list = (ArrayList)serviceQuestions[-maxPenalty];
                if ( list == null ) {
                    list = new ArrayList();
                    serviceQuestions[-maxPenalty] = list;
                }
                list.Add(s);
            }

            foreach ( double doubleKey in serviceQuestions.Keys ) {
                ArrayList list = (ArrayList)serviceQuestions[doubleKey];
                foreach ( string s in list ) {
                    // Negating the key restores the maximum penalty, which becomes the score
                    // attribute of this service's questions.
                    addServiceQuestions(s, -doubleKey, vi, qd, levels);
                }
            }

            // add general questions.
            if ( !vi.hasCompleteVendorList() ) {
                double score = 0;
                // Level -1 places the question in the highest tier existing so far, so it follows
                // all service questions already added.
                this.addQuestion(generateMissingVendorsQuestion(score, qd), -1, qd, levels);
            }

            string[] items = vi.getResourceItemIds();
            string[] vendors = vi.getVendorIds();

            // Sorting fixes the order of vendors and items, so the same input gives the same
            // question order.
            Array.Sort(items);
            Array.Sort(vendors);

            foreach ( string vendorId in vendors ) {

                ArrayList indefiniteItems = new ArrayList();
                ArrayList unknownItems = new ArrayList();

                foreach ( string itemId in items ) {

                    // Cost strings are compared case-insensitively here; "indefinite" items go
                    // into an availability question for this vendor.
                    if ( vi.getCost(vendorId, itemId).ToLower() == "indefinite" ) {
                        
                        indefiniteItems.Add(vi.getResourceItem(itemId));
                    }

                    if ( vi.getCost(vendorId, itemId).ToLower() == "unknown" ) {
                        
                        // we need this to make sure that the item will only be added,
                        // if there are services that developer is interested in.
                        ResourceItemInfo iteminfo = vi.getResourceItem(itemId);
                        // An unknown-price item is kept only when at least one of its services is
                        // a key of the unified function map.
                        int icount = iteminfo.ServicesCount;
                        bool has = false;
                        for ( int i=0; i<icount; i++ ) {
                            if ( resourceFns.ContainsKey(iteminfo.serviceAt(i)) ) {
                                has = true;
                                break;
                            }
                        }
                        
                        if ( has ) {
                            unknownItems.Add(vi.getResourceItem(itemId));
                        }
                    }
                }

                if ( indefiniteItems.Count > 0 ) {
                    double score = 0;
                    int offset = 0;
                    // Example: 45 items give a batch length of 15, so three questions cover items
                    // 0–14, 15–29 and 30–44.
                    int length = getBatchSize(indefiniteItems.Count);
                    while (offset < indefiniteItems.Count) {
                        XmlElement indefiniteQ = this.generateUnknownAvailabilityQuestion(
                            vi.getVendor(vendorId), indefiniteItems, 
                            score, qd, offset, length);
                        // Availability questions go to tier 3 and price questions to tier 4.
                        // addQuestion creates any missing markers up to that tier, so these follow
                        // all lower-tier questions.
                        this.addQuestion(indefiniteQ, 3, qd, levels);
                        offset += length;
                    }
                }

                if ( unknownItems.Count > 0 ) {
                    double score = 0;
                    int offset = 0;
                    int length = getBatchSize(unknownItems.Count);
                    while (offset < unknownItems.Count) {
                        XmlElement unknownPriceQ = this.generateUnknownPriceQuestion(
                            vi.getVendor(vendorId), unknownItems,
                            score, qd, offset, length);
                        this.addQuestion(unknownPriceQ, 4, qd, levels);
                        offset += length;
                    }
                }
            }

            // GetElementsByTagName returns all "q" descendants in document order, so the list is
            // fetched again after every removal.
            XmlNodeList nl = qd.DocumentElement.GetElementsByTagName("q");

            while (nl.Count > questionCount) {
                Console.Error.WriteLine("PRUNE: " + nl.Count);
                // pruneIndex selects the last entry, so questions nearest the end of the document,
                // in the highest tiers, are dropped first.
                qd.DocumentElement.RemoveChild(nl.Item(this.pruneIndex(nl.Count)));
                nl = qd.DocumentElement.GetElementsByTagName("q");
            }
              
            return qd;
        }

        /// <summary>
        /// Finds the fewest batches of at most maxItemListLength, then spreads items evenly. For
        /// example, 45 items give 1 + 44/20 = 3 batches of 1 + 44/3 = 15, and 41 items give 3
        /// batches of 14, with 13 in the last. Every caller passes a positive count.
        /// </summary>
        private int getBatchSize(int itemCount) {
            int numBatches = 1 + (itemCount - 1) / VendorElicitor.maxItemListLength;
            int lengthOfList = 1 + (itemCount - 1) / numBatches;
            return lengthOfList;
        }

        /// <summary>
        /// Chooses which "q" to remove given the current count; i-1 selects the last one.
        /// </summary>
        private int pruneIndex(int i)
        {
            return i-1;
        }

        /// <summary>
        /// Questions are added only when the service cost at x = 1 from getServiceCost is positive,
        /// so a service that no function names (cost -1) yields nothing.
        /// </summary>
        private void addServiceQuestions(string serviceName, double serviceScore, 
            VendorsInfo vi, XmlDocument doc, ArrayList levels) {

            // if we have a cost for providing this service.

            // as long as we know we have something to ask about
            // add another level for new questions.
            double cost = VendorsInfoUtils.getServiceCost(vi, serviceName);
            // Set to 1 once any cost or availability question is added for this service; the
            // new-vendor questions then go to tier 1, after those questions, instead of tier 0.
            int needNextLevel = 0;

            if ( cost > 0 ) {

                string[] items = vi.getItemsForService(serviceName);
                string[] vendors = vi.getVendorIds();

                Array.Sort(items);
                Array.Sort(vendors);

                foreach ( string itemId in items ) {

                    ResourceItemInfo item = vi.getResourceItem(itemId);

                    foreach ( string vendorId in vendors ) {
                        VendorInfo vendor = vi.getVendor(vendorId);

                        // add only if we have no cost information now.
                        if ( vi.getCost(vendorId, itemId) == "unknown" ) {

                            // One question for each item-vendor pair whose cost is unknown, at
                            // tier 0. Unlike getQuestions, the cost string must equal "unknown"
                            // exactly.
                            XmlElement questionElem = 
                                generateUnknownQuestion(item, vendor, serviceScore, doc);
                            addQuestion(questionElem, 0, doc, levels);
                            needNextLevel = 1;
                        }
                    }
                }

                foreach ( string vendorId in vendors ) {

                    ArrayList indefiniteItems = new ArrayList();
                    VendorInfo vendor = vi.getVendor(vendorId);

                    foreach ( string itemId in items ) {
                        ResourceItemInfo item = vi.getResourceItem(itemId);

                        // Here too only the exact lowercase "indefinite" matches.
                        if ( vi.getCost(vendorId, itemId) == "indefinite" )
                            indefiniteItems.Add(item);
                    }

                    if ( indefiniteItems.Count > 0 ) {

                        XmlElement indefiniteQ = 
                            this.generateIndefiniteQuestion(indefiniteItems,
                            vendor, serviceScore, doc);

                        // Null comes back when this vendor has maxSentenceList or more indefinite
                        // items, and then no question is added for the vendor.
                        if ( indefiniteQ != null ) {
                            this.addQuestion(indefiniteQ, 0, doc, levels);
                            needNextLevel = 1;
                        }
                    }
                }

                // if we don't have a complete vendor list, make some new question sets.
                if ( !vi.hasCompleteVendorList() ) {

                    bool needNextLevel2 = false;

                    if ( items.Length > 0 ) {

                        int offset = 0;
                        int length = getBatchSize(items.Length);
                        while (offset < items.Length ) {

                            // Each batch of the service's items yields one new-vendor question,
                            // with the service cost as the price ceiling.
                            XmlElement newVendorQ = this.generateNewVendorQuestion(
                                items, cost, serviceScore, 
                                vi, doc, offset, length);
                            
                            this.addQuestion(newVendorQ, needNextLevel, doc, levels);

                            offset += length;
                        }
                    }
                }
            }
        }

        // for efficienty ...
        static void tic() {
            // tic and toc measure wall-clock intervals: toc returns the time since the last tic or
            // toc as a TimeSpan string and restarts the interval.
            intervalStart = DateTime.Now;
        }

        static string toc() {
            DateTime now = DateTime.Now;
            string result = (now - intervalStart).ToString();
            intervalStart = now;
            return result;
        }

        /// <summary>
        /// Asks for the cost of one item from one vendor, with a single cost answer. The score
        /// attribute is written in the current culture's number format.
        /// </summary>
        private XmlElement generateUnknownQuestion
        (ResourceItemInfo item, VendorInfo vendor, double score, XmlDocument doc) {

            XmlElement question = OrderElicitationUtils.initialQuestionElement(doc);

            XmlElement questionText = 
                OrderElicitationUtils.getQuestionText(question);

            questionText.AppendChild(doc.CreateTextNode(
                "Find out the cost of ordering "));
            OrderElicitationUtils.appendItemDisplay(item, questionText, doc);
            questionText.AppendChild(doc.CreateTextNode(" from "));
            OrderElicitationUtils.appendVendorDisplay(vendor, questionText, doc);
            questionText.AppendChild(doc.CreateTextNode("."));

            XmlElement newAnswer = doc.CreateElement("a");
            newAnswer.SetAttribute("answerTypeRef", "cost");

            question.AppendChild(newAnswer);
            question.SetAttribute("score", score.ToString());

            return question;
        }

        /// <summary>
        /// Lists all given items in one sentence with a single cost answer, but only when fewer
        /// than maxSentenceList items are given. It reads element 0 directly, so the caller must
        /// pass at least one item.
        /// </summary>
        private XmlElement generateIndefiniteQuestion
        (ArrayList indefiniteItems, VendorInfo vendor, double score, XmlDocument doc) {
            
            XmlElement question = OrderElicitationUtils.initialQuestionElement(doc);
            XmlElement questionText = OrderElicitationUtils.getQuestionText(question);

            if ( indefiniteItems.Count < maxSentenceList) {
                questionText.AppendChild(doc.CreateTextNode("Find out if"));
                OrderElicitationUtils.appendVendorDisplay(vendor, questionText, doc);
                questionText.AppendChild(doc.CreateTextNode("offers these item(s)."));

                OrderElicitationUtils.appendItemDisplay(
                    (ResourceItemInfo)indefiniteItems[0], questionText, doc);
                for ( int k=1; k<indefiniteItems.Count; k++ ) {
                    ResourceItemInfo anItem = (ResourceItemInfo)indefiniteItems[k];
                    OrderElicitationUtils.appendItemDisplay(anItem, questionText, doc);
                }

                questionText.AppendChild(doc.CreateTextNode("."));

                XmlElement newAnswer = doc.CreateElement("a");
                newAnswer.SetAttribute("answerTypeRef", "cost");

                question.AppendChild(newAnswer);
                question.SetAttribute("score", score.ToString());

                return question;
            }
            return null;
        }

        /// <summary>
        /// Asks for the names of vendors not yet in the system, with one free-text answer labelled
        /// Vendor Name.
        /// </summary>
        private XmlElement generateMissingVendorsQuestion(double score, XmlDocument doc) {
            XmlElement question = OrderElicitationUtils.initialQuestionElement(doc);
            XmlElement questionText = OrderElicitationUtils.getQuestionText(question);

            questionText.AppendChild(
                doc.CreateTextNode
                    ("Find out whether any available vendors are not yet in the system; " +
                     "if you find such vendors, please enter their names."));

            XmlElement newAnswerInput = doc.CreateElement("a");
            newAnswerInput.SetAttribute("answerTypeRef", "freetext");
            newAnswerInput.SetAttribute("label", "Vendor Name");


            question.AppendChild(newAnswerInput);
            question.SetAttribute("score", score.ToString());
            return question;
        }

        private XmlElement generateUnknownAvailabilityQuestion
            (VendorInfo vendor, ArrayList indefiniteItems, 
            double score, XmlDocument doc,
            int itemOffset, int itemLength) {

            XmlElement question = OrderElicitationUtils.initialQuestionElement(doc);
            XmlElement questionText = OrderElicitationUtils.getQuestionText(question);

            questionText.AppendChild
                (doc.CreateTextNode("Find out whether"));
            OrderElicitationUtils.appendVendorDisplay(vendor, questionText, doc);
            questionText.AppendChild(doc.CreateTextNode("offers at least one of the products in the following list."));
            questionText.AppendChild(doc.CreateTextNode("If found, please enter the price."));

            // Covers the batch starting at itemOffset; the loop also stops at the end of the list,
            // so the last, shorter batch needs no special case.
            for ( int k=0; k<itemLength && k+itemOffset < indefiniteItems.Count; k++ ) {
                ResourceItemInfo anItem = 
                    (ResourceItemInfo)indefiniteItems[k+itemOffset];
                OrderElicitationUtils.appendItemDisplay(anItem, questionText, doc);
            }

            XmlElement newAnswer = doc.CreateElement("a");
            newAnswer.SetAttribute("answerTypeRef", "cost");

            question.AppendChild(newAnswer);
            question.SetAttribute("score", score.ToString());

            return question;
        }

        /// <summary>
        /// Lists a batch of items as bullets, each followed by a fixed answer holding the item name
        /// and a cost answer. Answers therefore come in name/cost pairs in item order.
        /// </summary>
        private XmlElement generateUnknownPriceQuestion
            (VendorInfo vendor, ArrayList items, 
            double score, XmlDocument doc,
            int itemOffset, int itemLength) {

            XmlElement question = OrderElicitationUtils.initialQuestionElement(doc);
            XmlElement questionText = OrderElicitationUtils.getQuestionText(question);

            XmlElement item1 = doc.CreateElement("a");
            item1.SetAttribute("label","Item Name");

            XmlElement newType = doc.CreateElement("answerType");
            newType.SetAttribute("base","string");

            questionText.AppendChild(doc.CreateTextNode("Find out the price of "));
            questionText.AppendChild(doc.CreateTextNode("at least one of the items below from "));
            OrderElicitationUtils.appendVendorDisplay(vendor, questionText, doc);
            questionText.AppendChild(doc.CreateTextNode(". "));
            questionText.AppendChild(doc.CreateTextNode("If found, please enter the price."));

            OrderElicitationUtils.appendNewLine(questionText);

            for ( int j=0; j<itemLength && j+itemOffset < items.Count; j++ ) {

                ResourceItemInfo item = (ResourceItemInfo)items[j+itemOffset];

                OrderElicitationUtils.appendNewLine(questionText);
                OrderElicitationUtils.appendBullet(questionText);

                OrderElicitationUtils.appendItemDisplay(item, questionText, doc);

                XmlElement r1 = doc.CreateElement("a");
                r1.SetAttribute("answerTypeRef","fixedItem");
                r1.SetAttribute("label","Item Name");
                r1.AppendChild(doc.CreateTextNode(item.Name));

                question.AppendChild(r1);

                XmlElement r2 = doc.CreateElement("a");
                r2.SetAttribute("answerTypeRef","cost");

                question.AppendChild(r2);
            }


            question.SetAttribute("score", score.ToString());
            return question;
        }

        /// <summary>
        /// Invites vendors not yet known to offer the batch's items below the service cost, shown
        /// in dollars. Each item gets item-name, vendor-name and cost answers.
        /// </summary>
        private XmlElement generateNewVendorQuestion
                (string[] items, double cost, double score, VendorsInfo vi,
                XmlDocument doc, int itemOffset, int itemLength) {

            XmlElement question = OrderElicitationUtils.initialQuestionElement(doc);
            XmlElement questionText = OrderElicitationUtils.getQuestionText(question);

            questionText.AppendChild(doc.CreateTextNode("Find out whether any vendor, "));
            questionText.AppendChild(doc.CreateTextNode("who is not already in the vendor optimizer's database, "));
            questionText.AppendChild(doc.CreateTextNode("offers the following items "));

            questionText.AppendChild(doc.CreateTextNode("at a price below "));
            // Defaults to "hour". Any item in the whole array, not just the batch, whose lowest
            // cost differs from the service cost can override it by CostType (0 or 1); the last
            // such item decides.
            string unit = "hour";
            for ( int i=0; i<items.Length; i++ ) {
                ResourceItemInfo rii = vi.getResourceItem(items[i]);
                double lcost = vi.getLowestCost(items[i]);
                if ( lcost != cost ) {
                    if ( rii.CostType == 0 ) {
                        unit = "unit per hour";
                    } 
                    else if ( rii.CostType == 1 ) {
                        unit = "unit";
                    }
                }
            }

            // Cost is treated as cents: 1250 becomes 12.5, which the next check pads to "12.50",
            // while 1200 becomes "12" and stays without decimals.
            double d = cost/100.0;
            string ds = d.ToString();
            
            // Padding applies only when the text holds a '.' with exactly one digit after it,
            // which depends on the current culture using '.' as its decimal separator.
            if ( (ds.IndexOf(".") != -1) && (ds[ds.Length-2] == '.') )
                ds += "0";

            questionText.AppendChild(OrderElicitationUtils.createSpan("$",
                "dollarsign", doc));
            questionText.AppendChild(OrderElicitationUtils.createSpan(ds, 
                "cost_dollars", doc));

            questionText.AppendChild(doc.CreateTextNode(" per "));
            questionText.AppendChild(
                OrderElicitationUtils.createSpan(unit, "per", doc));
            questionText.AppendChild(doc.CreateTextNode(". "));

            questionText.AppendChild(doc.CreateTextNode("If such a vendor is found, "));
            
            questionText.AppendChild(doc.CreateTextNode("please enter the vendor's name "));

            questionText.AppendChild(doc.CreateTextNode("and their prices for the item(s)."));

            OrderElicitationUtils.appendNewLine(questionText);

            for ( int i=0; i+itemOffset < items.Length && i<itemLength; i++ ) {
                ResourceItemInfo item = vi.getResourceItem(items[i+itemOffset]);

                OrderElicitationUtils.appendNewLine(questionText);
                OrderElicitationUtils.appendBullet(questionText);

                OrderElicitationUtils.appendItemDisplay(item, questionText, doc);

                // These instructions record the item's index within the batch ("i") and within the
                // full item array ("io") next to its display.
                XmlNode pi = doc.CreateProcessingInstruction("i", i.ToString());
                questionText.AppendChild(pi);

                XmlNode pio = doc.CreateProcessingInstruction("io", (i+itemOffset).ToString());
                questionText.AppendChild(pio);

                XmlElement r1 = doc.CreateElement("a");
                r1.SetAttribute("answerTypeRef","fixedItem");
                r1.SetAttribute("label","Item Name");
                r1.AppendChild(doc.CreateTextNode(item.Name));

                question.AppendChild(r1);

                XmlElement r2 = doc.CreateElement("a");
                r2.SetAttribute("answerTypeRef","freetext");
                r2.SetAttribute("label","Vendor Name");
                
                question.AppendChild(r2);

                XmlElement r3 = doc.CreateElement("a");
                r3.SetAttribute("answerTypeRef","cost");

                question.AppendChild(r3);
            }

            question.SetAttribute("score", score.ToString());

            return question;
        }

        /// <summary>
        /// Tiers in the root are separated by "level-marker" processing instructions, and levels
        /// holds them with the list index equal to the tier number. A tier-L question is inserted
        /// just before marker L, so it lands after earlier questions of the same tier and after
        /// every lower tier.
        /// </summary>
        private void addQuestion(XmlElement q, int level, XmlDocument doc, ArrayList levels)
        {
            // The first call appends marker 0 to the root. Later calls reuse the same list, so it
            // must start empty for each new document.
            if ( levels.Count == 0 ) {
                XmlNode lm = doc.CreateProcessingInstruction("level-marker", "0");
                doc.DocumentElement.AppendChild(lm);
                levels.Add(lm);
            }

            // -1 means the highest tier that exists at this point.
            if ( level == -1 )
                level = (-1 + levels.Count);

            XmlNode prevNode = (XmlNode)levels[levels.Count-1];
            // Missing markers are chained after the current last marker. For example, with markers
            // 0 and 1 present and level 4 requested, markers 2, 3 and 4 are added in that order.
            while ( levels.Count <= level ) {
                int count = levels.Count;
                XmlNode newLm = doc.CreateProcessingInstruction("level-marker", count.ToString());
                doc.DocumentElement.InsertAfter(newLm, prevNode);
                levels.Add(newLm);
                prevNode = newLm;
            }

            XmlNode levelMarker = (XmlNode)levels[level];
            doc.DocumentElement.InsertBefore(q, levelMarker);

            // Tags the question with an "N" instruction holding the root's child count after
            // insertion, markers included.
            q.AppendChild(doc.CreateProcessingInstruction("N", doc.DocumentElement.ChildNodes.Count.ToString()));
        }

        public static void Main(string[] args)
        {
        }
    }
}
