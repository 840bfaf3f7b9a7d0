/*
 * Rebuilds the vendors manager's resource functions: for each requested event and each
 * service-type property, it builds a cost curve and a score curve over the number of extra items
 * that could be ordered. Service-category property definitions are collected first. The old
 * functions are then cleared, and each event/service pair is processed only when the event weights
 * the service, has a preference for it, and is assigned to a room other than the grass. The room's
 * current items and the top of the preference curve bound how many items may be added. calcCost
 * prices those items at the cheapest vendor rate. calcScore or calcPUD_Score turns the preference
 * curve into gained score, scaled by the event's normalized weight. calcPUD_Score is used when the
 * room's item count is a distribution. Each pair's result is stored in the vendors manager.
 */
using System;
using System.Collections;
using SpaceTime.DataModel;
using SpaceTime.DataModel.VendorOrders;



namespace SpaceTimeMain
{
    public class ResourceCalculator
    {
        public static void startResourceCalc(SpaceTimeDataAdapterImpl dAdapt,int parameter)
        {
            VendorsManagerImpl venM = (VendorsManagerImpl) dAdapt.GetVendorsManager();
            dAdapt.GetRooms();
            DMArrayList allRequests = dAdapt.GetRequests();
            // Both arrays are sized for every property definition, but only the first serviceIndex
            // slots are filled. Later loops stop at serviceIndex.
            int count = dAdapt.PdefCount();
            String[] SpaceTimeServiceCategory = new String[count];  // contains the services categories for int the stm-file
            String[] SpaceTimeService = new String[count];  // contains the service names of the stm-file
            int serviceIndex = 0;
            for(int i=0;i<count; i++)
            {
                SpaceTimeNodePropertyDefImpl pDefImpl = (SpaceTimeNodePropertyDefImpl) dAdapt.PdefAt(i);
                String serCat = pDefImpl.ServiceCategory;
                // Both categories are recorded alike. The category is kept so that "combined"
                // services can later count the items the room already has.
                if (serCat == "service")
                {
                    SpaceTimeService[serviceIndex] = pDefImpl.Id; // serices are added
                    SpaceTimeServiceCategory[serviceIndex++] = serCat;
                }
                if (serCat == "combined")
                {
                    SpaceTimeService[serviceIndex] = pDefImpl.Id;  // combined ser. are added
                    SpaceTimeServiceCategory[serviceIndex++] = serCat;
                }
            }

            // Clearing must come first, because the loop below only appends.
            venM.ClearResourceFunctions(); // delete all old f_r()
            //*** calculate one f_r() for every event in every room
            for(int allReqc=0; allReqc<allRequests.Count();allReqc++)
            {
                String eventId = allRequests.GetAt(allReqc).ToString();

                for (int SpaceTimeServiceCount = 0; SpaceTimeServiceCount < serviceIndex; SpaceTimeServiceCount++)
                {
                    SpaceTimeNodeImpl r = (SpaceTimeNodeImpl) dAdapt.GetNodeById(eventId);
                    if (r != null)
                    {
                        // For service S the event is read for SWeight and SPref, and the room for
                        // S itself.
                        SpaceTimePropertyImpl wn = (SpaceTimePropertyImpl) dAdapt.GetNodeById(eventId).GetProperty(SpaceTimeService[SpaceTimeServiceCount] + "Weight");
                        double weight = 0;
                        if (wn != null)
                        {
                            weight = wn.IntValue;
                        }
                        if (weight !=0) // no need to calculate for weight 0
                        {
                            SpaceTimePropertyImpl pn = (SpaceTimePropertyImpl) dAdapt.GetNodeById(eventId).GetProperty(SpaceTimeService[SpaceTimeServiceCount]+"Pref");
                            if(pn!=null) // if the room doesn't provide a service, it should not be considered
                            {
                                // Only one preference form is expected. If several are non-null,
                                // the later one wins both for the cap and for resourcePrefs:
                                // uncertain over Y-uncertain over certain.
                                CertainPlfImpl cpref = (CertainPlfImpl) dAdapt.GetNodeById(eventId).GetProperty(SpaceTimeService[SpaceTimeServiceCount]+"Pref").GetCertainPlf();
                                YUncertainPlfImpl ypref = (YUncertainPlfImpl) dAdapt.GetNodeById(eventId).GetProperty(SpaceTimeService[SpaceTimeServiceCount]+"Pref").GetYUncertainPlf();
                                UncertainPlfImpl upref = (UncertainPlfImpl) dAdapt.GetNodeById(eventId).GetProperty(SpaceTimeService[SpaceTimeServiceCount]+"Pref").GetUncertainPlf();

                                UncertaintyDistributionDataImpl assignedCapPud = new UncertaintyDistributionDataImpl(); // if the room is a resource, we need this one
                                assignedCapPud = null;

                                // ------------- Get all additional info:
                                // current event
                                SpaceTimeNode node = dAdapt.GetNodeById(eventId);
                                // room for the current event
                                SpaceTimeEdge edge = node.GetEdge("assignTo");
                                // Plain services start from zero existing items. Only "combined"
                                // services count what the room already has.
                                int currentItems=0;
                                if(edge==null) // if the assign edge was not found, it is a hard assigned event
                                    edge = node.GetEdge("fixTo");
                                if(edge!=null)
                                {
                                    String roomId = edge.Target;
                                    if (roomId != "grass")  // otherwise grass was selected
                                    {
                                        SpaceTimePropertyImpl room_property = (SpaceTimePropertyImpl) dAdapt.GetNodeById(roomId).GetProperty(SpaceTimeService[SpaceTimeServiceCount]);
                                        if (room_property != null)
                                        {
                                            assignedCapPud = (UncertaintyDistributionDataImpl) room_property.GetUncertaintyData();

                                            // For a combined service, a room with a distribution
                                            // contributes its minimum. Otherwise its integer value
                                            // is used. Example: 3 items present and a preference
                                            // curve ending at 10 leave maximumItems = 7.
                                            if(SpaceTimeServiceCategory[SpaceTimeServiceCount] == "combined")
                                            {
                                                if (assignedCapPud == null)
                                                    currentItems = dAdapt.GetNodeById(roomId).GetProperty(SpaceTimeService[SpaceTimeServiceCount]).IntValue; // room_property.IntValue;
                                                else
                                                    currentItems = (int) assignedCapPud.GetMin();
                                            }
                                        }


                                        int maximumCap = 0;
                                        int maximumItems=0;
                                        if (cpref != null)
                                        {
                                            maximumCap = (int)((CertainPlf)cpref).GetMax().xVal;
                                            // continue moves on to the next service. A room that
                                            // already meets the top of the preference curve gets
                                            // no function.
                                            if (currentItems >= maximumCap)
                                                continue;
                                            maximumItems = maximumCap - currentItems;
                                        }
                                        if (ypref != null)
                                        {
                                            // Each preference form reads the cap from the final
                                            // point of its curve. The cap minus the current items
                                            // is how many items may still be ordered.
                                            maximumCap = (int)((YUncertainPlf)ypref).GetY(((YUncertainPlf)ypref).Size()-1).GetMax();
                                            if (currentItems >= maximumCap)
                                                continue;
                                            maximumItems = maximumCap - currentItems;
                                        }
                                        if (upref != null)
                                        {
                                            maximumCap = (int)((UncertainPlf)upref).GetItem(((UncertainPlf)upref).Size()-1).GetY(((UncertainPlf)upref).GetItem(((UncertainPlf)upref).Size()-1).Size()-1).GetMax();
                                            if (currentItems >=  maximumCap)continue;
                                            maximumItems = maximumCap - currentItems;
                                        }

                                        // The first present edge property wins, in the order
                                        // duration, fixedDuration, assignedDuration. With none,
                                        // duration stays 0, and time-based item costs then come
                                        // out as 0.
                                        int duration = 0;
                                        SpaceTimeProperty durationNode = edge.GetProperty("duration");
                                        if (durationNode == null) durationNode = edge.GetProperty("fixedDuration");
                                        if (durationNode == null) durationNode = edge.GetProperty("assignedDuration");

                                        if (durationNode != null) duration = durationNode.IntValue;

                                        // calcCost returns null when no vendor gives a numeric
                                        // cost for this service. The function is still stored,
                                        // with that null cost.
                                        CertainPlfImpl cost = calcCost(venM, SpaceTimeService[SpaceTimeServiceCount], maximumItems, duration);
                                                // the main-function with maximum Items, returns a d_r()
                                        CertainPlfImpl score = new CertainPlfImpl();

                                        double wSum = 0; // for calc the relative weight of the event
                                        double wRoleSum = 0; // the relative weight of the role
                                        // wSum is the sum of requestWeight over all requests. It
                                        // is recomputed for each event/service pair.
                                        for(int i=0; i< allRequests.Count(); i++)
                                        {
                                            if(dAdapt.GetNodeById(allRequests.GetAt(i).ToString()).GetProperty("requestWeight")!= null)
                                                wSum += dAdapt.GetNodeById(allRequests.GetAt(i).ToString()).GetProperty("requestWeight").IntValue;
                                                // add all event weights
                                        }
                                        // Only roles the room offers count: for each room property
                                        // name N, the event's NWeight is added when the event also
                                        // has NPref. Example: room properties A and B, and an
                                        // event with APref, AWeight=2 and only BWeight, give
                                        // wRoleSum = 2.
                                        DMArrayListImpl propertyNames = (DMArrayListImpl)dAdapt.GetNodeById(roomId).GetPropertyNames();
                                        for(int i=0; i< propertyNames.Count();i++)
                                        {
                                            if(dAdapt.GetNodeById(allRequests.GetAt(allReqc).ToString()).GetProperty(propertyNames.GetAt(i).ToString()+"Pref")!= null
                                                && dAdapt.GetNodeById(allRequests.GetAt(allReqc).ToString()).GetProperty(propertyNames.GetAt(i).ToString()+"Weight") != null)
                                            {
                                                wRoleSum += dAdapt.GetNodeById(allRequests.GetAt(allReqc).ToString()).GetProperty(propertyNames.GetAt(i).ToString()+"Weight").IntValue;  
                                                // all roles of this event are added
                                            }
                                        }
                                        double sumWeight = 0;
                                        if (dAdapt.GetNodeById(allRequests.GetAt(allReqc).ToString()).GetProperty("requestWeight") != null)
                                            sumWeight = dAdapt.GetNodeById(allRequests.GetAt(allReqc).ToString()).GetProperty("requestWeight").IntValue;
                                        // Example: requestWeight 2, service weight 3, wSum 10 and
                                        // wRoleSum 6 give 2*3/(10*6) = 0.1.
                                        sumWeight*= dAdapt.GetNodeById(allRequests.GetAt(allReqc).ToString()).GetProperty(SpaceTimeService[SpaceTimeServiceCount]+"Weight").IntValue;

                                        // When the product is zero the pair is skipped and no
                                        // function is stored.
                                        if((wSum*wRoleSum) > 0)
                                        {
                                            sumWeight /= (wSum*wRoleSum);
                                            CertainPlfImpl resourcePrefs = cpref;
                                            if (ypref != null)
                                                resourcePrefs = (CertainPlfImpl) ypref.ConvertToCertainPlf();
                                            if (upref != null)
                                            {
                                                PLFunctionW.UncertainPLFunctionW preferences = MathObjectConverter.Convert((UncertainPlf)upref);
                                                // An uncertain preference is reduced to its mean
                                                // curve, so both score builders always receive a
                                                // certain curve.
                                                PLFunctionW.CertainPLFunctionW prefWsk = preferences.MeanPLF();
                                                resourcePrefs = (CertainPlfImpl) MathObjectConverter.Convert(prefWsk);
                                            }

                                            // parameter only matters on the distribution path,
                                            // where it caps the number of buckets the room's count
                                            // is split into.
                                            if(assignedCapPud == null)
                                                score = calcScore(resourcePrefs,sumWeight, currentItems, maximumItems);
                                                // the main-function, returns a f_r() (score-function)
                                            else
                                                score = calcPUD_Score(resourcePrefs, sumWeight, currentItems, maximumItems,assignedCapPud, parameter);

                                            // with the maximum-y-property we are now able to calculate the cost-function
                                            ResourceFunctionImpl newF = new ResourceFunctionImpl(allRequests.GetAt(allReqc).ToString(),SpaceTimeService[SpaceTimeServiceCount],score,cost);
                                            venM.AddResourceFunction(newF);   // store the f_r()
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // for debugging, two important variables:
            String[] resFuncsService = new String[venM.ResourceFunctionCount()];
            String[] resfuncEventId = new String[venM.ResourceFunctionCount()];
            for(int i = 0; i<venM.ResourceFunctionCount(); i++)
            {
                resFuncsService[i] = venM.ResourceFunctionAt(i).Service;
                resfuncEventId[i] = venM.ResourceFunctionAt(i).EventId;
            }
            System.Console.Write("end of Res_Calc");
        }

        /// <summary>
        /// Finds the lowest cost of the service across every resource item that lists it and every
        /// vendor. Any cost string that is not one of the five keywords must parse as an integer,
        /// or Convert.ToInt32 throws. With CostType 0 the cost is per hour: 20 over a duration of
        /// 5400 gives 20*5400/3600 = 30, in integer arithmetic. Of equal minimums, the first one
        /// found is kept.
        /// </summary>
        private static CertainPlfImpl calcCost(VendorsManagerImpl venM, String prop, int maxItems, int duration)
        {
            int minCost = System.Int32.MaxValue;
            bool noService = true; // if no fitting vendor is found, don't return a r_r()
            string[] allVenIds = venM.GetAllVendorIds();
            string[] allItems = venM.GetAllResourceItemIds();
            for(int i = 0; i<allItems.Length;i++)
            {
                int itemAvailableOnVendors = venM.GetResourceItem(allItems[i]).ServicesCount();
                for(int o=0;o<itemAvailableOnVendors;o++)
                {
                    if(venM.GetResourceItem(allItems[i]).ServiceAt(o)==prop)
                    {
                        for(int v=0; v< allVenIds.Length; v++)
                        {
                            String itemCost = venM.GetVendor(allVenIds[v]).GetItemCost(allItems[i]);

                            bool hasCost=false;
                            int computedCost=0;
                            if(itemCost!="unknown"&&itemCost!="absent"&&itemCost!="Indefinite"&&itemCost!="keepIndefinite"&&itemCost!="keepAbsent")
                            {
                                computedCost = System.Convert.ToInt32(itemCost);
                                if(venM.GetResourceItem(allItems[i]).CostType==0)
                                    computedCost = (computedCost*duration)/3600;
                                hasCost = true;
                            }

                            if(hasCost && minCost>computedCost)
                            {
                                noService=false;
                                minCost = computedCost;
                            }
                        }
                    }
                }
            }

            if(noService) return null;

            // The list holds x, y, x, y. For minCost 30 and maxItems 4 the points are (1,30) and
            // (4,120), a linear cost per item. With one item, only (1, minCost) is given.
            ArrayList cost = new ArrayList(); // only 4 parameter needed to make plf
            double myDouble = 1;
            cost.Add(myDouble);
            myDouble = minCost;
            cost.Add(myDouble);
            if(maxItems > 1)
            {
                myDouble = maxItems;
                cost.Add(myDouble);
                myDouble = (double) maxItems*(double) minCost;
                cost.Add(myDouble);
            }
            CertainPlfImpl plfCost = new CertainPlfImpl(cost);
            return plfCost;
        }

        /// <summary>
        /// Builds the gained score as a function of the number of added items. Each y is weight
        /// times (preference at currentItem+x minus preference at currentItem). The points are x=1,
        /// then the interior breakpoints of plf strictly between currentItem+1 and
        /// currentItem+maxItem (shifted by currentItem), then x=maxItem. Example: plf breakpoints
        /// 0,2,5,10 with currentItem 0 and maxItem 10 give x = 1, 2, 5, 10. A maxItem of 1 or less
        /// yields only the x=1 point.
        /// </summary>
        private static CertainPlfImpl calcScore(CertainPlfImpl plf, double weight, int currentItem, int maxItem)
        {
            ArrayList score = new ArrayList();
            double preValue = plf.GetYatX((double)currentItem);
            double val = weight*(plf.GetYatX((double)currentItem+1)-preValue);
            double helpVar = 1;
            score.Add(helpVar);
            score.Add(val);
            if(maxItem > 1)        // there only "high points" in the function needed
            {
                for(int i=1; i<plf.Size()-1;i++)
                {
                    helpVar = plf.GetX(i);
                    if (helpVar <= currentItem + 1 || helpVar >= currentItem + maxItem)
                        continue;
                    val = weight*(plf.GetYatX(helpVar) - preValue);
                    score.Add(helpVar-currentItem);
                    score.Add(val);
                }
                helpVar = currentItem + maxItem;
                val = weight*(plf.GetYatX(helpVar)-preValue);
                score.Add((double)maxItem);
                score.Add(val);
            }
            CertainPlfImpl plfScore = new CertainPlfImpl(score);
            return plfScore;
        }


        // itemCount: number of items already assigned
        private static CertainPlfImpl calcPUD_Score(CertainPlfImpl plf, double weight, int currentItem,int maxItem,
                                                    UncertaintyDistributionDataImpl itemsPUD, int par)
        {
            // maxElem is the total item count aimed for. Each scenario below fills up to it from
            // its own starting count.
            int maxElem = maxItem + currentItem;

            int count = itemsPUD.Size();

            ArrayList newArray = new ArrayList();
            Numeric_PUDW.RealPUDW realPUDWTarget = MathObjectConverter.Convert(itemsPUD);  // convert the PUD into a real PUD
            // The room's distribution is split into at most par buckets. Buckets are then merged
            // when neighbours share a lower bound.
            int discretTo = Math.Min(par, count);
            realPUDWTarget = realPUDWTarget.Discretize(discretTo);  // discretizes the pud into a certain grade

            // converts the realPUDW back to a SpaceTimePUD
            bool first = true;
            float myProbL = 0;
            float maxProb = 1;
            for(int i=0; i< discretTo;i++)
            {
                float myProb = (float) realPUDWTarget.GetProb(i);
                float LowB = (float) realPUDWTarget.GetLowerBound(i);
                float UppB = (float) realPUDWTarget.GetUpperBound(i);

                // Buckets that share a lower bound add up in myProbL. When the bound changes, the
                // finished group is emitted with the bounds of its last bucket, and its
                // probability is taken from maxProb. Example: probabilities 0.2, 0.3, 0.5 with
                // lower bounds 2, 2, 4 emit 0.5 at index 2.
                if(i > 0)
                {
                    if(LowB != realPUDWTarget.GetLowerBound(i-1))
                    {
                        first = true;
                        if(maxProb >= myProbL && maxProb > 0)
                        {
                            maxProb -= myProbL;
                            ItemImpl newItem2 = new ItemImpl(myProbL, 
                                System.Convert.ToString(realPUDWTarget.GetLowerBound(i-1)),
                                System.Convert.ToString(realPUDWTarget.GetUpperBound(i-1)), null);
                            newArray.Add(newItem2);

                        }
                    }
                    else
                    {
                        first = false;
                    }
                }

                if(first == true)
                {
                    myProbL = myProb;
                }
                else
                {
                    myProbL += myProb;
                }

            }
            // The last group is never emitted inside the loop. It gets whatever probability is
            // left, here 1 - 0.5 = 0.5, with the final bucket's bounds.
            if(maxProb >0)
            {
                ItemImpl newItem = new ItemImpl(maxProb, 
                    System.Convert.ToString(realPUDWTarget.GetLowerBound(discretTo-1)),
                    System.Convert.ToString(realPUDWTarget.GetUpperBound(discretTo-1)), null);
                newArray.Add(newItem);
            }

            UncertaintyDistributionDataImpl discritPUD = new UncertaintyDistributionDataImpl(newArray);

            YUncertainPlfImpl[] y_scaler = new YUncertainPlfImpl[discritPUD.Size()];
            ArrayList pudPLFs = new ArrayList();
            ArrayList pudProbPerPLF = new ArrayList();
            for(int i = 0; i< discritPUD.Size(); i++)
            {
                // Each bucket's lower bound is used as the number of items already present.
                // Example: maxElem 10 and a lower bound of 4 let up to 6 items be added, with Max
                // keeping this from going below 0.
                int value = System.Convert.ToInt32(discritPUD.GetItem(i).Low);
                int items = System.Math.Max(0,maxElem-value);
                CertainPlfImpl score  = calcScore(plf, weight, value, items);
                ArrayList x = new ArrayList();
                ArrayList yVal = new ArrayList();

                for(int o=0; o<score.Size(); o++)
                {
                    yVal.Add(score.GetX(o));
                    ArrayList distr = new ArrayList();
                    // Each y of the certain score curve is wrapped as a one-point distribution
                    // with probability 1, so the curve fits the Y-uncertain form.
                    ItemImpl point = new ItemImpl(1, System.Convert.ToString(score.GetY(o)), System.Convert.ToString(score.GetY(o)), null);
                    distr.Add(point);
                    UncertaintyDistributionDataImpl lastY = new UncertaintyDistributionDataImpl(distr);
                    x.Add(lastY);                    
                }
                y_scaler[i] = new YUncertainPlfImpl(yVal, x);
                pudPLFs.Add(y_scaler[i]);
                // The bucket's Uncertainty value becomes the probability weight of that scenario's
                // curve.
                pudProbPerPLF.Add(discritPUD.GetItem(i).Uncertainty);
            }

            // final result has discreet distribution
            UncertainPlfImpl discreteRes = new UncertainPlfImpl(pudProbPerPLF, pudPLFs);
            // convert to a real distribution
            PLFunctionW.UncertainPLFunctionW realRes = MathObjectConverter.Convert((UncertainPlf)discreteRes);
            // The returned curve is the probability-weighted mean of the per-scenario score
            // curves.
            PLFunctionW.CertainPLFunctionW realRes2 = realRes.MeanPLF();
            CertainPlfImpl realResPLF = (CertainPlfImpl) MathObjectConverter.Convert(realRes2);



            return realResPLF;
        }
    }
}
