/*
 * Loads a saved world state from fixed relative paths and fills in multiorder fields marked
 * "unknown" (strings, compared case-insensitively) or -1 (numbers) by inferring them from events,
 * vendors and resource items. It then splits each multiorder into derived single orders and writes
 * a backup. Main runs repairMulti before convertToSimple, so the derived orders carry the values
 * the repair inferred. Both passes walk the same list of multiorder ids and change objects owned
 * by the orders manager that the adapter hands out. The three event helpers read a room, start or
 * duration from an event's "assignTo" edge, falling back to its "fixTo" edge.
 */
using System;

namespace SpaceTimeMain
{
	class MultiToSimpleOrder
	{
		/// <summary>
		/// A parameter of -1 makes both passes handle every multiorder; any other value limits them
		/// to that one multiorder id. isCurrentWorld set to true turns on every inference step that
		/// reads event data.
		/// </summary>
		static void Main(string[] args)
		{
			bool isCurrentWorld = true;
			long parameter = -1;
			SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt =
				(SpaceTime.DataModel.SpaceTimeDataAdapterImpl) 
				SpaceTime.DataModel.SpaceTimeDataAdapterImpl.Load
				("../db/worldstate.stp", 
				"../");
			SpaceTime.DataModel.DMArrayList requests;
			requests = dAdapt.GetRequests ();
			SpaceTime.DataModel.VendorOrders.OrdersManagerImpl om =
				(SpaceTime.DataModel.VendorOrders.OrdersManagerImpl) dAdapt.GetOrdersManager ();
			SpaceTime.DataModel.VendorOrders.VendorsManagerImpl vm =
				(SpaceTime.DataModel.VendorOrders.VendorsManagerImpl) dAdapt.GetVendorsManager ();
			// Repair must run before conversion, because convertToSimple copies whatever values
			// the multiorders hold at that moment into the derived orders.
			repairMulti (dAdapt, isCurrentWorld, parameter);
			convertToSimple (dAdapt, parameter);
			// Makes sure ../save exists before the backup is taken; CreateDirectory does nothing
			// if the directory is already there.
			System.IO.Directory.CreateDirectory ("../save");
			dAdapt.SaveBackup ();
			// Ends the process with exit code 0 once the backup has been written.
			Environment.Exit (0);
		}
		
		/// <summary>
		/// Repairs each selected multiorder in place in fixed stages: match its event, copy room,
		/// duration and start from that event, infer unit services, infer unit item ids, infer the
		/// vendor, then compute the cost or solve for one missing quantity. Chained assignments
		/// such as "local = sorder.X = value" keep the local snapshots in step with the order, so
		/// later stages see what earlier stages inferred.
		/// </summary>
		public static void repairMulti(SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt,
			bool isCurrentWorld, long parameter)
		{            
			SpaceTime.DataModel.VendorOrders.OrdersManagerImpl om =
				(SpaceTime.DataModel.VendorOrders.OrdersManagerImpl) dAdapt.GetOrdersManager ();
			SpaceTime.DataModel.VendorOrders.VendorsManagerImpl vm =
				(SpaceTime.DataModel.VendorOrders.VendorsManagerImpl) dAdapt.GetVendorsManager ();
			// When debugModeOn is set, progress lines are written to the console.
			int DEBUG = 0;
			SpaceTime.DataModel.ParametersImpl parameters =
				(SpaceTime.DataModel.ParametersImpl) dAdapt.GetParameters ();				
			if (parameters.debugModeOn)
				DEBUG = 1;
			if (DEBUG == 1)
				Console.WriteLine ("Starting repair algoritm");
			SpaceTime.DataModel.DMArrayList requests = dAdapt.GetRequests ();
			int i, size;
			size = 0;
			// The positions in vendorIds are the indices later used in boolVendors during vendor
			// inference.
			string[] vendorIds = vm.GetAllVendorIds();
			string[] allItemIds = vm.GetAllResourceItemIds();
			long[] mIds = om.GetAllMultiorderIds ();
			SpaceTime.DataModel.VendorOrders.Multiorder order;
			// For a single selected id the list becomes that id alone; if no such multiorder
			// exists, the method returns without changing anything.
			if (parameter != -1) 
			{
				mIds = new long [1];
				mIds [0] = parameter;
				order = om.GetMultiorder (parameter);
				if (order == null) 
				{
					return;
				}
			}
			size = mIds.Length;
			int size_events;
			// whichEvents holds the compacted indices of candidate events, and boolWhichEvents
			// flags each request by its index. Both arrays are shared across all multiorders, and
			// the second "unknown" block reads the flags left behind by the first block.
			size_events = requests.Count();
			int[] whichEvents;
			whichEvents = new int[size_events];
			int numberWhichEvents;
			numberWhichEvents = 0;
			bool [] boolWhichEvents;
			boolWhichEvents = new bool[size_events];
			for (i = 0; i < size; i++) 
			{				
				int j;
				SpaceTime.DataModel.VendorOrders.Multiorder sorder;
				sorder = om.GetMultiorder (mIds [i]);
				SpaceTime.DataModel.DMArrayList sevents = requests;
				String seventName;
				int sordercost;
				long sorderstarttime;
				String sorderroomid;
				int sorderduration;
				String sorderservice;
				String sorderitemId;
				String sordervendorId;
				int sorderitemcount;
				// Snapshot of the order fields. Service, item and count come from unit 0, so at
				// least one unit is assumed here.
				seventName = sorder.EventId;
				sordercost = sorder.Cost;
				sorderitemcount = sorder.GetUnitAt (0).ItemCount;
				sorderduration = sorder.Duration;
				sorderitemId = sorder.GetUnitAt (0).ItemId;
				sorderroomid = sorder.RoomId;
				sorderservice = sorder.GetUnitAt(0).Service;
				sorderstarttime = sorder.StartTime;
				sordervendorId = sorder.VendorId;
				// Event matching: every request starts as a candidate. A request is dropped if its
				// room is "grass", or if it conflicts with a known room, a known duration (0 or
				// more) or a known start (above 0) on the order.
				if (seventName.ToLower () == "unknown")
				{
					if (isCurrentWorld) 
					{
						int k_i, e_i;
						for (k_i = 0; k_i < size_events; k_i++)
						{
							boolWhichEvents[k_i] = true;
						}

						for (e_i = 0; e_i < size_events; e_i++)
						{
							string sroom;
							int sdurationexpected;
							long sstartexpected;
							long sstart;
							// The request's ToString() value serves as the event node id for every
							// helper lookup.
							sroom = getEventRoom (dAdapt, sevents.GetAt (e_i).ToString ());

							if (sroom == "grass")
								boolWhichEvents [e_i] = false;
							else
							{
								String u;
								u = sorderroomid;
								// An order room of "unknown" fits any event room, so only a
								// concrete room can rule a request out.
								if (u.ToLower() != "unknown" && u != sroom)
								{
									boolWhichEvents[e_i] = false;
								}

								sdurationexpected = getEventDuration (dAdapt, sevents.GetAt (e_i).ToString ());
								j = sorderduration;
								// j holds the order duration here; -1 fails the j >= 0 test, so an
								// unknown duration never rules out an event.
								if (j >= 0 && j != sdurationexpected)
								{
									boolWhichEvents[e_i] = false;
								}
								sstartexpected = getEventStart (dAdapt, sevents.GetAt (e_i).ToString ());
								sstart = sorderstarttime;
								// Only starts above 0 are compared, so a start of -1 or 0 leaves
								// the candidate in place.
								if (sstart > 0 && sstart != sstartexpected)
								{
									boolWhichEvents[e_i] = false;
								}
							}
						}
						numberWhichEvents = 0;
						for (e_i = 0; e_i < size_events; e_i++)
						{
							if (boolWhichEvents[e_i])
							{
								whichEvents[numberWhichEvents++] = e_i;
							}
						}
						// Tie-break for several candidates: drop any event whose "<service>Weight"
						// property is 0 for the service of some unit. For example, a unit with
						// service "catering" reads "cateringWeight". The candidate list is then
						// compacted again.
						if (numberWhichEvents > 1)
						{
							int j_i, u_i;
							for (j_i = 0; j_i < numberWhichEvents; j_i++)
							{
								String sweightservice;
								int sweight;
								SpaceTime.DataModel.SpaceTimeProperty sp;
								for (u_i = 0; u_i < sorder.Size(); u_i++)
								{
									sweightservice = sorder.GetUnitAt(u_i).Service;
									sp = dAdapt.GetNodeById (sevents.GetAt (whichEvents [j_i]).ToString ()).GetProperty (sweightservice + "Weight");
									sweight = sp.IntValue;
									if (sweight == 0)
									{
										boolWhichEvents[whichEvents[j_i]] = false;
									}
								}

							}

							numberWhichEvents = 0;
							for (e_i = 0; e_i < size_events; e_i++)
							{
								if (boolWhichEvents[e_i])
								{
									whichEvents[numberWhichEvents++] = e_i;
								}
							}

						}

						// Only a single remaining candidate is assigned; zero or several
						// candidates leave EventId as "unknown" for the partial inference below.
						if (numberWhichEvents == 1)
						{
							seventName = sorder.EventId = sevents.GetAt (whichEvents [0]).ToString ();
						} 
					}
				}
				// Partial inference when the event is still ambiguous. The first remaining
				// candidate is the reference. If every candidate shares its room and duration, the
				// order gets that duration. If every candidate shares its start and duration, the
				// order gets that start.
				if (seventName.ToLower () == "unknown")
				{
					if (isCurrentWorld) 
					{
						int l;
						bool possiblyUnknownDuration;
						bool possiblyKnownStartTime;
						String lroom;
						long lstartexpected;
						int lduration;
						int m;
						numberWhichEvents = 0;
						for (l = 0; l < size_events; l++)
						{
							if (boolWhichEvents[l])
							{
								whichEvents[numberWhichEvents++] = l;
							}
						}

						possiblyUnknownDuration = true;
						possiblyKnownStartTime = true;
						// With no candidates, lroom becomes "grass" and the whole block is
						// skipped.
						lroom = numberWhichEvents > 0 ? getEventRoom (dAdapt, sevents.GetAt (whichEvents [0]).ToString ()) : "grass";
						if (lroom != "grass")
						{							
							lstartexpected = getEventStart (dAdapt, sevents.GetAt (whichEvents [0]).ToString ());
							lduration = getEventDuration (dAdapt, sevents.GetAt (whichEvents [0]).ToString ());
							// A reference room of "unknown" turns off duration inference, and a
							// reference start of -1 turns off start inference.
							if (lroom.ToLower () == "unknown")
							{
								possiblyUnknownDuration = false;
							}
							if (lstartexpected == -1)
							{
								possiblyKnownStartTime = false;
							}
							m = 1;
							while (possiblyUnknownDuration && m < numberWhichEvents)
							{
								if (lroom != getEventRoom (dAdapt, sevents.GetAt (whichEvents [m]).ToString ()))
								{
									possiblyUnknownDuration = false;
								}
								if (lduration != getEventDuration (dAdapt, sevents.GetAt (whichEvents [m]).ToString ()))
								{
									possiblyUnknownDuration = false;
								}

								m++;
							}

							// Any known duration had to match every candidate during matching, so
							// this only fills in a duration that was -1 before.
							if (possiblyUnknownDuration)
							{
								sorderduration = sorder.Duration = getEventDuration (dAdapt, sevents.GetAt (whichEvents [0]).ToString ());
							}
							m = 1;
							while (possiblyKnownStartTime && m < numberWhichEvents)
							{
								if (lstartexpected != getEventStart (dAdapt, sevents.GetAt (whichEvents [m]).ToString ()))
								{
									possiblyKnownStartTime = false;
								}

								if (lduration != getEventDuration (dAdapt, sevents.GetAt (whichEvents [m]).ToString ()))
								{
									possiblyKnownStartTime = false;
								}

								m++;
							}

							if (possiblyKnownStartTime)
							{
								sorderstarttime = sorder.StartTime = lstartexpected;
							}

						}


					}

				}
				// Once the event is known, is not empty and is not on "grass", the unknown room, a
				// duration of -1 and a start of -1 are copied from the event's edge.
				if (seventName != "" && seventName.ToLower () != "unknown" && getEventRoom (dAdapt, seventName) != "grass") 
				{
					if (isCurrentWorld)
					{
						if (sorderroomid.ToLower () == "unknown")
						{
							sorderroomid = sorder.RoomId = getEventRoom (dAdapt, seventName);
						}

						if (sorderduration == -1)
						{
							sorderduration = sorder.Duration = getEventDuration (dAdapt, seventName);
						}

						if (sorderstarttime == -1) 
						{
							sorderstarttime = sorder.StartTime = getEventStart (dAdapt, seventName);
						}

					}

				}
				// Service inference per unit. The service must be "unknown" and the item known. An
				// item that offers exactly one service gives that service directly. Otherwise the
				// vendor's priced items are examined.
				for (j = 0; j < sorder.Size(); j++) 
				{					
					int k;
					sorderservice = sorder.GetUnitAt(j).Service;
					sorderitemcount = sorder.GetUnitAt(j).ItemCount;
					sorderitemId = sorder.GetUnitAt(j).ItemId;
					if (sorderservice.ToLower () == "unknown" && sorderitemId.ToLower () != "unknown") 
					{
						if (vm.GetResourceItem (sorderitemId).ServicesCount() == 1)
						{
							sorderservice = sorder.GetUnitAt(j).Service = vm.GetResourceItem(sorderitemId).ServiceAt(0);

						}

						else if (sordervendorId.ToLower () != "unknwon" && vm.GetVendor (sordervendorId) != null)
						{
							int number_items, new_j;
							SpaceTime.DataModel.VendorOrders.Tuple[] alltopdata;
							// Only items whose cost string is none of "absent", "indefinite",
							// "keepAbsent" or "keepIndefinite" count as priced. servicesCandidates
							// holds the item ids of these items.
							alltopdata = vm.GetVendor(sordervendorId).AllItemsAndCosts();
							number_items = alltopdata.Length;
							new_j = 0;
							String [] servicesCandidates, vendorCandidates;
							servicesCandidates = new String[number_items];
							vendorCandidates = new String[number_items];
							for (k = 0; k < number_items; k++)
							{
								if (alltopdata[k].cost != "absent" && alltopdata[k].cost != "indefinite" && alltopdata[k].cost != "keepAbsent" && alltopdata[k].cost != "keepIndefinite")
								{
									servicesCandidates [new_j++] = alltopdata[k].itemId;
								}

							}

							// If the vendor has exactly one priced item and that item has a single
							// service, that service is taken.
							if (new_j == 1 && vm.GetResourceItem (servicesCandidates [0]).ServicesCount() == 1)
							{
								sorderservice = sorder.GetUnitAt(j).Service = vm.GetResourceItem(servicesCandidates[0]).ServiceAt(0);
							} 
							else
							{
								int jSE;
								// Last fallback, only for single-unit orders with a known event.
								// For each priced item, the services whose event "<service>Weight"
								// is non-zero are counted, and exactly one such service is written
								// to unit 0. If several items qualify, the later item overwrites
								// the earlier one. Example: services A (weight 0) and B (weight 3)
								// give B.
								if (sorder.Size() == 1 && seventName.ToLower () != "unknown")
								{
									int smallLmember;
									for (jSE = 0; jSE < new_j; jSE++)
									{
										int kSE, number_of_services;
										bool [] boolServices;
										number_of_services = vm.GetResourceItem(servicesCandidates[jSE]).ServicesCount();
										boolServices = new bool[number_of_services];
										for (kSE = 0; kSE < number_of_services; kSE++)
										{
											String sortedService;
											String stringId;
											SpaceTime.DataModel.SpaceTimeProperty prop1;
											sortedService = vm.GetResourceItem(servicesCandidates[jSE]).ServiceAt(kSE);
											stringId = sortedService;
											prop1 = dAdapt.GetNodeById(seventName).GetProperty(stringId + "Weight");
											smallLmember = prop1.IntValue;
											if (smallLmember == 0)
											{
												boolServices[kSE] = false;
											}
											else 
											{
												boolServices[kSE] = true;
											}

										}

										int total_ways, indexOfGoodMatch;
										total_ways = 0;
										indexOfGoodMatch = 0;
										for (kSE = 0; kSE < number_of_services; kSE++)
										{											
											if (boolServices[kSE])
											{
												total_ways = total_ways + 1;
												indexOfGoodMatch = kSE;
											}
										}
										if (total_ways == 1)
										{
											sorderservice = sorder.GetUnitAt(0).Service = vm.GetResourceItem(servicesCandidates[jSE]).ServiceAt(indexOfGoodMatch);
										}
									}
								}
							}

						}

					}

				}

				// Item inference per unit. The service must be known, and both the item and the
				// vendor must not be "unknown". If exactly one of the vendor's items offers that
				// service, the unit gets that item id. Example: items X {a, b} and Y {c} with
				// service c give Y.
				for (j = 0; j < sorder.Size(); j++) 
				{
					int kj, size_k;
					sorderservice = sorder.GetUnitAt(j).Service;
					sorderitemcount = sorder.GetUnitAt(j).ItemCount;
					sorderitemId = sorder.GetUnitAt(j).ItemId;
					if (sorderservice.ToLower () != "unknown" && sorderitemId.ToLower () == "unknown" && sordervendorId.ToLower () != "unknown") 
					{
						kj = 0;
						// A vendor id that is missing from the vendor manager leaves the item
						// unknown.
						if (vm.GetVendor (sordervendorId) == null)
						{
							// Need to do nothing!
							j = j;
						}
						else 
						{
							SpaceTime.DataModel.VendorOrders.Tuple [] alltopdata;
							bool [] boolServiceByItem;
							int ii, ij, ik;
							int howManyAvailable;
							alltopdata = vm.GetVendor(sordervendorId).AllItemsAndCosts();
							kj = alltopdata.Length;
							boolServiceByItem = new bool[kj];
							howManyAvailable = 0;
							for (ii = 0; ii < kj; ii++)
							{
								size_k = vm.GetResourceItem(alltopdata[ii].itemId).ServicesCount();
								boolServiceByItem[ii] = false;
								for (ij = 0; ij < size_k; ij++)
								{
									if (vm.GetResourceItem(alltopdata[ii].itemId).ServiceAt(ij) == sorderservice)
									{
										boolServiceByItem[ii] = true;
									}
								}

								if (boolServiceByItem[ii])
								{
									howManyAvailable++;
								}

							}

							// Because exactly one flag is set, the loop's last match is the only
							// match.
							if (howManyAvailable == 1)
							{
								int whichService;
								whichService = -1;
								for (ik = 0; ik < kj; ik++)
								{
									if (boolServiceByItem[ik])
									{
										whichService = ik;
									}
								}

								sorder.GetUnitAt(j).ItemId = alltopdata[whichService].itemId;
							}

						}

					}

				}

				// Vendor inference: every vendor starts as possible. For each unit with a known
				// item, a vendor is ruled out when its cost string for that item contains "absent"
				// or "indefinite". Vendor ids the manager returns null for stay possible. Exactly
				// one possible vendor is assigned.
				if (sordervendorId.ToLower () == "unknown")
				{
					bool [] boolVendors;
					int lb, lb_size, lastVendor;
					boolVendors = new bool[vendorIds.Length];
					for (lb = 0; lb < boolVendors.Length; lb++)
					{
						boolVendors[lb] = true;
					}

					for (lb = 0; lb < sorder.Size(); lb++)
					{
						if (sorder.GetUnitAt(lb).ItemId != "" && sorder.GetUnitAt(lb).ItemId.ToLower () != "unknown")
						{
							for (lb_size = 0; lb_size < vendorIds.Length; lb_size++)
							{
								if (vm.GetVendor (vendorIds [lb_size]) == null)
									lb_size = lb_size;
								else
								{
									String smscost;
									smscost = vm.GetVendor(vendorIds[lb_size]).GetItemCost(vm.GetResourceItem(sorder.GetUnitAt(lb).ItemId).Id);
									if (smscost.IndexOf("absent") >= 0 || smscost.IndexOf("indefinite") >= 0)
									{
										boolVendors[lb_size] = false;
									}
								}
							}
						}
					}

					lb = 0;
					lastVendor = 0;
					for (lb_size = 0; lb_size < boolVendors.Length; lb_size++)
					{
						if (boolVendors[lb_size])
						{
							lb++;
							lastVendor = lb_size;
						}
					}

					if (lb == 1)
					{
						sordervendorId = sorder.VendorId = vendorIds[lastVendor];
					}
				}

				// Multi-unit cost is summed only when the vendor is known, Cost is -1, and every
				// unit has a count and an item. Example for CostType 0: count 2, price 50,
				// duration 5400 gives 2*50*5400/3600 = 150. CostType 1 is count*price, such as
				// 3*20 = 60. Any failure leaves Cost unchanged.
				if (sorder.Size() > 1) 
				{
					bool possibleCost;
					int total_cost;
					int c_i;
					possibleCost = true;
					if (sordervendorId.ToLower () == "unknown")
					{
						possibleCost = false;

					}

					if (sordercost != -1)
					{
						possibleCost = false;
					}

					for (c_i = 0; c_i < sorder.Size(); c_i++)
					{
						if (sorder.GetUnitAt(c_i).ItemCount == -1 || sorder.GetUnitAt(c_i).ItemId.ToLower () == "unknown")
						{
							possibleCost = false;
						}

					}

					total_cost = 0;
					if (possibleCost)
					{
						for (c_i = 0; c_i < sorder.Size(); c_i++)
						{
							int vcost;
							sorderservice = sorder.GetUnitAt(c_i).Service;
							sorderitemcount = sorder.GetUnitAt(c_i).ItemCount;
							sorderitemId = sorder.GetUnitAt(c_i).ItemId;
							if (DEBUG == 1)
							{
								Console.WriteLine ("item is " + sorderitemId);
							}
							if (vm.GetResourceItem (sorderitemId) == null) 
							{
								possibleCost = false;
							}
							else if (vm.GetResourceItem (sorderitemId).CostType == 0)
							{
								if (sorderduration != -1)
								{
									if (vm.GetVendor (sordervendorId) != null)
									{
										String scost;
										scost = vm.GetVendor(sordervendorId).GetItemCost(sorderitemId);
										vcost = 0;
										try 
										{
											// A cost string that is not a valid integer, such as
											// "absent", makes Convert.ToInt32 throw; the catch
											// marks the total as impossible.
											vcost = Convert.ToInt32 (scost);
										}
										catch (Exception eye)
										{
											possibleCost = false;
											vcost = 0;
										}
										
										// The product is formed before the integer division, so
										// truncation happens only once, at the end.
										total_cost = total_cost + sorderitemcount * vcost * sorderduration / 3600;
									}
									else
										possibleCost = false;
								}
								else 
								{
									possibleCost = false;
								}

							}
							else if (vm.GetResourceItem (sorderitemId).CostType == 1)
							{
								if (vm.GetVendor (sordervendorId) != null)
								{
									String scost;
									scost = vm.GetVendor(sordervendorId).GetItemCost(sorderitemId);

									vcost = 0;
									try 
									{
										vcost = Convert.ToInt32 (scost);
									}
									catch (Exception eye)
									{
										possibleCost = false;
										vcost = 0;
									}

									total_cost = total_cost + sorderitemcount * vcost;
								}
								else
									possibleCost = false;

							}
							else 
							{
								possibleCost = false;
							}

						}

					}

					// Cost is written only if every unit was priced; a partial sum is thrown away.
					if (possibleCost)
					{
						sorder.Cost = total_cost;
					}

				} 
				else
				{
					// Refreshes the locals from unit 0, because the unit loops above left the last
					// unit's values in them.
					sordercost = sorder.Cost;
					sorderitemcount = sorder.GetUnitAt(0).ItemCount;
					sorderduration = sorder.Duration;
					sorderitemId = sorder.GetUnitAt(0).ItemId;
					sordervendorId = sorder.VendorId;
					// Single-unit orders solve cost = count*price*duration/3600 (CostType 0) or
					// cost = count*price (CostType 1) for whichever value is missing. This
					// requires a known vendor and item and a price that parses as an integer.
					if (sordervendorId.ToLower () != "unknown" && sorderitemId.ToLower () != "unknown" && vm.GetVendor (sordervendorId) != null)
					{
						String scost;
						scost = vm.GetVendor(sordervendorId).GetItemCost(sorderitemId);
						int vcost;
						bool d;
						vcost = 0;
						d = true;
						try 
						{
							vcost = Convert.ToInt32 (scost);
						}
						catch (Exception ey)
						{
							d = false;
							vcost = 0;
						}

						if (d)
						{
							if (vm.GetResourceItem (sorderitemId) != null)
							{
								if (vm.GetResourceItem (sorderitemId).CostType == 0)
								{
									if (sorderduration >= 0)
									{
										if (sordercost == -1)
										{
											if (sorderitemcount >= 0)
											{
												// Example: count 4, price 30, duration 1800 gives
												// 4*30*1800/3600 = 60.
												sordercost = sorder.Cost = sorderitemcount * vcost * sorderduration / 3600;
											}

										}

										if (sordercost >= 0)
										{
											if (sorderitemcount == -1)
											{
												if (vcost > 0 && sorderduration > 0)
												{
													// Example: cost 60, price 30, duration 1800 gives
													// 60*3600/30/1800 = 4. The checks for positive price
													// and duration keep the divisions from hitting zero.
													sorderitemcount = sorder.GetUnitAt(0).ItemCount = sordercost * 3600 / vcost / sorderduration;
												}

											}

										}

									}
									else 
									{
										// This runs when the duration is unknown (below 0).
										// Example: cost 60, count 4, price 30 gives 3600*60/4/30 =
										// 1800.
										if (sorderitemcount > 0 && sordercost >= 0 && vcost > 0)
										{
											sorderduration = sorder.Duration = 3600 * sordercost / sorderitemcount / vcost;
										}

									}

								}

								if (vm.GetResourceItem (sorderitemId).CostType == 1)
								{
									if (sordercost == -1)
									{
										if (sorderitemcount >= 0)
										{
											sordercost = sorder.Cost = sorderitemcount * vcost;
										}

									}

									if (sordercost >= 0)
									{
										if (sorderitemcount == -1 && vcost > 0)
										{
											// Example: cost 100, price 25 gives a count of 4;
											// integer division drops any remainder.
											sorderitemcount = sorder.GetUnitAt(0).ItemCount = sordercost / vcost;
										}

									}

								}

							}

						}

					}

				}

			}

		}
		
		/// <summary>
		/// Adds derived OrderImpl records for each selected multiorder through AddDerivedOrder,
		/// keyed by the multiorder's Id. The constructor takes event, service, count, vendor, item,
		/// cost, room, start, duration, external id and URL, in that order. The cost rule depends
		/// on the unit count, whether the vendor is known, and whether the total cost is known.
		/// </summary>
		public static void convertToSimple(SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt, long parameter)
		{
			SpaceTime.DataModel.VendorOrders.OrdersManagerImpl om =
				(SpaceTime.DataModel.VendorOrders.OrdersManagerImpl) dAdapt.GetOrdersManager ();
			SpaceTime.DataModel.VendorOrders.VendorsManagerImpl vm =
				(SpaceTime.DataModel.VendorOrders.VendorsManagerImpl) dAdapt.GetVendorsManager ();
			int DEBUG = 0;
			SpaceTime.DataModel.ParametersImpl parameters =
				(SpaceTime.DataModel.ParametersImpl) dAdapt.GetParameters ();				
			if (parameters.debugModeOn)
				DEBUG = 1;
			if (DEBUG == 1)
			{
				Console.WriteLine ("Starting convert algoritm");
			}

			long[] mIds = om.GetAllMultiorderIds ();
			// As in repairMulti, a single id that is not found makes the method return before
			// adding anything.
			if (parameter != -1) 
			{
				mIds = new long [1];
				mIds [0] = parameter;
				SpaceTime.DataModel.VendorOrders.Multiorder order_par;
				order_par = om.GetMultiorder (parameter);
				if (order_par == null) 
				{
					return;
				}
			}
			int i, size;
			size = mIds.Length;
			for (i = 0; i < size; i++) 
			{
				int numOrds;
				numOrds = om.GetMultiorder (mIds [i]).Size ();
				// A single-unit multiorder becomes one derived order that copies every field,
				// including the whole cost.
				if (numOrds == 1) 
				{
					SpaceTime.DataModel.VendorOrders.OrderImpl order;
					String s1, s2, s3, s4, s5, s8, s9;
					long s6;
					int s7, s10, s11;
					s1 = om.GetMultiorder (mIds [i]).URL;
					s2 = om.GetMultiorder (mIds [i]).ExternalId;
					s3 = om.GetMultiorder (mIds [i]).EventId;
					s4 = om.GetMultiorder (mIds [i]).RoomId;
					s5 = om.GetMultiorder (mIds [i]).VendorId;
					s6 = om.GetMultiorder (mIds [i]).StartTime;
					s7 = om.GetMultiorder (mIds [i]).Duration;
					s10 = om.GetMultiorder (mIds [i]).Cost;
					s8 = om.GetMultiorder (mIds [i]).GetUnitAt(0).Service;
					s9 = om.GetMultiorder (mIds [i]).GetUnitAt(0).ItemId;
					s11 = om.GetMultiorder (mIds [i]).GetUnitAt(0).ItemCount;
					order = new SpaceTime.DataModel.VendorOrders.OrderImpl (s3,
						s8,
						s11,
						s5,
						s9,
						s10,
						s4,
						s6,
						s7,
						s2,
						s1);
					if (DEBUG == 1)
					{
						Console.Write ("adding order (1 in m-order)" + s3 + " " + s8);
					}

					om.AddDerivedOrder(order, om.GetMultiorder (mIds [i]).Id);
					if (DEBUG == 1)
					{
						Console.WriteLine ("added");
					}

				} 
				else 
				{
					int totalCost;
					totalCost = 0;
					// With an unknown vendor no prices can be looked up, so each unit becomes an
					// order with cost -1.
					if (om.GetMultiorder (mIds [i]).VendorId.ToLower () == "unknown") 
					{
						int k;
						for (k = 0; k < numOrds; k++) 
						{
							String sroom; String sexternal; String svendor; String sroom4;
							String sroom5; long sroom6; int sroom7; int vcost; String sroom8;
							String sroom9; int sroom12;
							sroom = om.GetMultiorder (mIds [i]).URL;
							sexternal = om.GetMultiorder (mIds [i]).ExternalId;
							sroom4 = om.GetMultiorder (mIds [i]).EventId;
							sroom5 = om.GetMultiorder (mIds [i]).RoomId;
							svendor = om.GetMultiorder (mIds [i]).VendorId;
							sroom6 = om.GetMultiorder (mIds [i]).StartTime;
							sroom7 = om.GetMultiorder (mIds [i]).Duration;
							vcost = -1;
							sroom8 = om.GetMultiorder (mIds [i]).GetUnitAt(k).Service;
							sroom9 = om.GetMultiorder (mIds [i]).GetUnitAt(k).ItemId;
							sroom12 = om.GetMultiorder (mIds [i]).GetUnitAt(k).ItemCount;
							SpaceTime.DataModel.VendorOrders.OrderImpl sorder4;
							sorder4 = new SpaceTime.DataModel.VendorOrders.OrderImpl (sroom4,
								sroom8,
								sroom12,
								svendor,
								sroom9,
								vcost,
								sroom5,
								sroom6,
								sroom7,
								sexternal,
								sroom);
							if (DEBUG == 1)
							{
								Console.Write ("adding order (unknown vendor id)" + sroom4 + " " + sroom8);
							}

							om.AddDerivedOrder(sorder4, om.GetMultiorder (mIds [i]).Id);
							if (DEBUG == 1)
							{
								Console.WriteLine ("added");
							}

						}

					}
					else if (om.GetMultiorder (mIds [i]).Cost == -1)
					{
						String sroom2;
						String sexternal2;
						String svendor2;
						String sroom43;
						String sroom52;
						long sroom62;
						int sroom72;
						int size2k;
						size2k = numOrds;
						int k_el;
						int vcost2;
						String sroom82;
						String sroom92;
						int sroom121;
						sroom2 = om.GetMultiorder (mIds [i]).URL;
						sexternal2 = om.GetMultiorder (mIds [i]).ExternalId;
						sroom43 = om.GetMultiorder (mIds [i]).EventId;
						sroom52 = om.GetMultiorder (mIds [i]).RoomId;
						svendor2 = om.GetMultiorder (mIds [i]).VendorId;
						sroom62 = om.GetMultiorder (mIds [i]).StartTime;
						sroom72 = om.GetMultiorder (mIds [i]).Duration;
						for (k_el = 0; k_el < size2k; k_el++)
						{
							vcost2 = -1;
							sroom82 = om.GetMultiorder (mIds [i]).GetUnitAt(k_el).Service;
							sroom92 = om.GetMultiorder (mIds [i]).GetUnitAt(k_el).ItemId;
							sroom121 = om.GetMultiorder (mIds [i]).GetUnitAt(k_el).ItemCount;
							int cost7;
							String cost7string;
							cost7 = 0;
							cost7string = "";
							// A vendor missing from the manager, or a cost string containing
							// "absent", "unknown" or "indefinite", leaves cost7 at its initial 0.
							// A string that fails to parse sets cost7 to -1, which sends the unit
							// to the "other" branch.
							if (vm.GetVendor (svendor2) != null)
							{
								cost7string = vm.GetVendor(svendor2).GetItemCost(sroom92);
								if (cost7string.IndexOf ("absent") < 0 && cost7string.IndexOf ("unknown") < 0 && cost7string.IndexOf ("indefinite") < 0)
								{
									try 
									{
										cost7 = Convert.ToInt32 (cost7string);
									}

									catch (Exception ex)
									{
										cost7 = -1;
									}
								}

							}
							if (sroom121 >= 0 && sroom92.ToLower () != "unknown" && cost7 >= 0)
							{								
								// CostType 0 with a duration of -1 cannot be priced and gets cost
								// -1. Otherwise CostType 0 uses count*price*duration/3600, and
								// every other type uses count*price.
								if (vm.GetResourceItem (sroom92).CostType == 0)
								{
									if (sroom72 == -1)
									{
										SpaceTime.DataModel.VendorOrders.OrderImpl sorder2;
										sorder2 = new SpaceTime.DataModel.VendorOrders.OrderImpl (sroom43,
											sroom82,
											sroom121,
											svendor2,
											sroom92,
											vcost2,
											sroom52,
											sroom62,
											sroom72,
											sexternal2,
											sroom2);
										if (DEBUG == 1)
										{
											Console.Write ("adding order (unknown cost)" + sroom43 + " " + sroom82);
										}

										om.AddDerivedOrder(sorder2, om.GetMultiorder (mIds [i]).Id);
										if (DEBUG == 1)
										{
											Console.WriteLine ("added");
										}

									}
									else 
									{
										// Example: count 2, price 40, duration 2700 gives
										// 2*40*2700/3600 = 60.
										vcost2 = sroom121 * cost7 * sroom72 / 3600;
										SpaceTime.DataModel.VendorOrders.OrderImpl sorder3;
										sorder3 = new SpaceTime.DataModel.VendorOrders.OrderImpl (sroom43,
											sroom82,
											sroom121,
											svendor2,
											sroom92,
											vcost2,
											sroom52,
											sroom62,
											sroom72,
											sexternal2,
											sroom2);
										if (DEBUG == 1)
										{
											Console.Write ("adding order (known cost piece)" + sroom43 + " " + sroom82);
										}

										om.AddDerivedOrder(sorder3, om.GetMultiorder (mIds [i]).Id);
										if (DEBUG == 1)
										{
											Console.WriteLine ("added");
										}

									}

								}
								else 
								{
									vcost2 = sroom121 * cost7;

									SpaceTime.DataModel.VendorOrders.OrderImpl sorder2;
									sorder2 = new SpaceTime.DataModel.VendorOrders.OrderImpl (sroom43,
										sroom82,
										sroom121,
										svendor2,
										sroom92,
										vcost2,
										sroom52,
										sroom62,
										sroom72,
										sexternal2,
										sroom2);
									if (DEBUG == 1)
									{
										Console.Write ("adding order (known cost hour)" + sroom43 + " " + sroom82);
									}

									om.AddDerivedOrder(sorder2, om.GetMultiorder (mIds [i]).Id);
									if (DEBUG == 1)
									{
										Console.WriteLine ("added");
									}

								}

							}
							else 
							{
								// vcost2 is still -1 here, because it is reset at the start of
								// every unit.
								SpaceTime.DataModel.VendorOrders.OrderImpl sorder2;
								sorder2 = new SpaceTime.DataModel.VendorOrders.OrderImpl (sroom43,
									sroom82,
									sroom121,
									svendor2,
									sroom92,
									vcost2,
									sroom52,
									sroom62,
									sroom72,
									sexternal2,
									sroom2);
								if (DEBUG == 1)
								{
									Console.Write ("adding order (other)" + sroom43 + " " + sroom82);
								}

								om.AddDerivedOrder(sorder2, om.GetMultiorder (mIds [i]).Id);

								if (DEBUG == 1)
								{
									Console.WriteLine ("added");
								}

							}


						}



					}
					else  // case when cost is known, try to figure out the costs of each item! 
					{
						int size_a;
						SpaceTime.DataModel.VendorOrders.OrderImpl[] pendingOrders;
						int numPending;
						int lastPendingUnit;
						String sroom2;
						String sexternal2;
						String svendor2;
						String sroom43;
						String sroom52;
						long good_cost;
						int good_duration;
						int size2k;
						int k_el;
						int vcost;
						String sroom82;
						String sroom92;
						int sroom122;
						size_a = numOrds;
						// Each unit adds at most one pending entry, so the unit count is always
						// enough room.
						pendingOrders = new SpaceTime.DataModel.VendorOrders.OrderImpl [size_a];
						numPending = 0;
						lastPendingUnit = 0;
						sroom2 = om.GetMultiorder (mIds [i]).URL;
						sexternal2 = om.GetMultiorder (mIds [i]).ExternalId;
						sroom43 = om.GetMultiorder (mIds [i]).EventId;
						sroom52 = om.GetMultiorder (mIds [i]).RoomId;
						svendor2 = om.GetMultiorder (mIds [i]).VendorId;
						// good_cost holds the multiorder's StartTime and fills the start argument
						// of every order built below.
						good_cost = om.GetMultiorder (mIds [i]).StartTime;
						good_duration = om.GetMultiorder (mIds [i]).Duration;
						size2k = numOrds;
						totalCost = om.GetMultiorder (mIds [i]).Cost;
						for (k_el = 0; k_el < size2k; k_el++)
						{
							vcost = -1;
							sroom82 = om.GetMultiorder (mIds [i]).GetUnitAt(k_el).Service;
							sroom92 = om.GetMultiorder (mIds [i]).GetUnitAt(k_el).ItemId;
							sroom122 = om.GetMultiorder (mIds [i]).GetUnitAt(k_el).ItemCount;
							int cost7;
							String cost7string;
							cost7 = 0;
							if (vm.GetVendor (svendor2) == null) 
							{
								cost7 = 0;
							}
							else 
							{
								cost7string = vm.GetVendor(svendor2).GetItemCost(sroom92);
								if (cost7string.IndexOf ("absent") < 0 && cost7string.IndexOf ("unknown") < 0 && cost7string.IndexOf ("indefinite") < 0)
								{
									try 
									{
										cost7 = Convert.ToInt32 (cost7string);
									}
									catch (Exception ex)
									{
										cost7 = -1;
									}

								}

							}

							if (sroom122 >= 0 && sroom92.ToLower () != "unknown" && cost7 >= 0)
							{
								if (vm.GetResourceItem (sroom92).CostType == 0)
								{
									if (good_duration == -1)
									{
										vcost = -1;
										lastPendingUnit = k_el;
										pendingOrders [numPending++] = new SpaceTime.DataModel.VendorOrders.OrderImpl (sroom43,
											sroom82,
											sroom122,
											svendor2,
											sroom92,
											vcost,
											sroom52,
											good_cost,
											good_duration,
											sexternal2,
											sroom2);
									}
									else 
									{
										vcost = sroom122 * cost7 * good_duration / 3600;
										// A unit whose computed cost exceeds what remains is
										// deferred instead of being emitted, so the emitted costs
										// never add up to more than the total.
										if (totalCost >= vcost)
										{
											totalCost = totalCost - vcost;
											SpaceTime.DataModel.VendorOrders.OrderImpl sorder2;
											sorder2 = new SpaceTime.DataModel.VendorOrders.OrderImpl (sroom43,
												sroom82,
												sroom122,
												svendor2,
												sroom92,
												vcost,
												sroom52,
												good_cost,
												good_duration,
												sexternal2,
												sroom2);
											if (DEBUG == 1)
											{
												Console.Write ("adding order (known exact cost)" + sroom43 + " " + sroom82);
											}

											om.AddDerivedOrder(sorder2, om.GetMultiorder (mIds [i]).Id);
											if (DEBUG == 1)
											{
												Console.WriteLine ("added");
											}

										}
										else 
										{
											vcost = -1;
											lastPendingUnit = k_el;
											pendingOrders [numPending++] = new SpaceTime.DataModel.VendorOrders.OrderImpl (sroom43,
												sroom82,
												sroom122,
												svendor2,
												sroom92,
												vcost,
												sroom52,
												good_cost,
												good_duration,
												sexternal2,
												sroom2);
										}

									}

								}
								else
								{
									vcost = sroom122 * cost7;
									if (totalCost >= vcost)
									{
										totalCost = totalCost - vcost;
										SpaceTime.DataModel.VendorOrders.OrderImpl sorder2;
										sorder2 = new SpaceTime.DataModel.VendorOrders.OrderImpl (sroom43,
											sroom82,
											sroom122,
											svendor2,
											sroom92,
											vcost,
											sroom52,
											good_cost,
											good_duration,
											sexternal2,
											sroom2);
										if (DEBUG == 1)
										{
											Console.Write ("adding order (reduce cost)" + sroom43 + " " + sroom82);
										}

										om.AddDerivedOrder(sorder2, om.GetMultiorder (mIds [i]).Id);
										if (DEBUG == 1)
										{
											Console.WriteLine ("added");
										}
									}
									else
									{
										vcost = -1;
										lastPendingUnit = k_el;
										pendingOrders [numPending++] = new SpaceTime.DataModel.VendorOrders.OrderImpl (sroom43,
											sroom82,
											sroom122,
											svendor2,
											sroom92,
											vcost,
											sroom52,
											good_cost,
											good_duration,
											sexternal2,
											sroom2);
									}

								}

							}
							else 
							{
								// vcost is still -1 here, because it is reset at the start of each
								// unit.
								lastPendingUnit = k_el;
								pendingOrders [numPending++] = new SpaceTime.DataModel.VendorOrders.OrderImpl (sroom43,
									sroom82,
									sroom122,
									svendor2,
									sroom92,
									vcost,
									sroom52,
									good_cost,
									good_duration,
									sexternal2,
									sroom2);
							}

						}																		

						// A single pending unit takes whatever total remains. It is rebuilt from
						// lastPendingUnit, and the pending object built in the loop is not used.
						if (numPending == 1)
						{
							sroom2 = om.GetMultiorder (mIds [i]).URL;
							sexternal2 = om.GetMultiorder (mIds [i]).ExternalId;
							sroom43 = om.GetMultiorder (mIds [i]).EventId;
							sroom52 = om.GetMultiorder (mIds [i]).RoomId;
							svendor2 = om.GetMultiorder (mIds [i]).VendorId;
							good_cost = om.GetMultiorder (mIds [i]).StartTime;
							good_duration = om.GetMultiorder (mIds [i]).Duration;
							vcost = totalCost;
							sroom82 = om.GetMultiorder (mIds [i]).GetUnitAt(lastPendingUnit).Service;
							sroom92 = om.GetMultiorder (mIds [i]).GetUnitAt(lastPendingUnit).ItemId;
							sroom122 = om.GetMultiorder (mIds [i]).GetUnitAt(lastPendingUnit).ItemCount;
							SpaceTime.DataModel.VendorOrders.OrderImpl sorder2;
							sorder2 = new SpaceTime.DataModel.VendorOrders.OrderImpl (sroom43,
								sroom82,
								sroom122,
								svendor2,
								sroom92,
								vcost,
								sroom52,
								good_cost,
								good_duration,
								sexternal2,
								sroom2);
							if (DEBUG == 1)
							{
								Console.Write ("adding order (last cost)" + sroom43 + " " + sroom82);
							}

							om.AddDerivedOrder(sorder2, om.GetMultiorder (mIds [i]).Id);
							if (DEBUG == 1)
							{
								Console.WriteLine ("added");
							}
						}
						// With several pending units the remainder cannot be split, so each one is
						// added with cost -1.
						if (numPending > 1)
						{
							int i_new;
							for (i_new = 0; i_new < numPending; i_new++)
							{
								if (DEBUG == 1)
								{
									Console.Write ("adding order (remaining)" + sroom43 + " " + pendingOrders [i_new].Service);
								}

								om.AddDerivedOrder(pendingOrders [i_new], om.GetMultiorder (mIds [i]).Id);
								if (DEBUG == 1)
								{
									Console.WriteLine ("added");
								}
							}

						}
					}
				}
			}
		}
		/// <summary>
		/// Removes one multiorder by id; an id that is not found leaves the orders manager
		/// unchanged.
		/// </summary>
		private static void deleteSingle(SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt,
			SpaceTime.DataModel.VendorOrders.OrdersManagerImpl om,
			long parameter)
		{
			SpaceTime.DataModel.VendorOrders.Multiorder order;
			order = om.GetMultiorder (parameter);
			if (order == null) 
			{
				return;
			}

			order = null;
			om.RemoveMultiorder (parameter);			
		}

		/// <summary>
		/// Removes every multiorder listed by GetAllMultiorderIds at the time of the call.
		/// </summary>
		private static void deleteAll(SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt,
			SpaceTime.DataModel.VendorOrders.OrdersManagerImpl om)
		{
			long [] mIds;
			mIds = om.GetAllMultiorderIds ();		
			int i, size;
			size = mIds.Length;
			for (i = 0; i < size; i++) 
			{
				om.RemoveMultiorder (mIds [i]);
			}
		}
		/// <summary>
		/// Returns the target of the event's "assignTo" edge, or of its "fixTo" edge when there is
		/// none. Callers treat the target "grass" as an event to exclude.
		/// </summary>
		internal static String getEventRoom (SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt,
			String eventName)
		{
			SpaceTime.DataModel.SpaceTimeEdge e;
			e = dAdapt.GetNodeById (eventName).GetEdge ("assignTo");
			if (e == null)
			{
				e = dAdapt.GetNodeById (eventName).GetEdge ("fixTo");
			}

			String target;
			target = e.Target;
			return target;
		}
		/// <summary>
		/// Reads "assignedStart" from the chosen edge, falling back to "fixedStart" on the same
		/// edge. Callers treat -1 as an unknown start.
		/// </summary>
		internal static long getEventStart (SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt,
			String eventName)
		{
			SpaceTime.DataModel.SpaceTimeEdge e;
			e = dAdapt.GetNodeById (eventName).GetEdge ("assignTo");
			if (e == null)
			{
				e = dAdapt.GetNodeById (eventName).GetEdge ("fixTo");
			}
			SpaceTime.DataModel.SpaceTimeProperty l;
			l = e.GetProperty ("assignedStart");
			if (l == null)
			{
				l = e.GetProperty ("fixedStart");
			}

			long time;
			time = l.IntValue;
			return time;
		}
		/// <summary>
		/// Reads "assignedDuration" from the chosen edge, falling back to "fixedDuration"; the
		/// result is compared against order durations, where -1 marks an unknown duration.
		/// </summary>
		internal static int getEventDuration (SpaceTime.DataModel.SpaceTimeDataAdapterImpl dAdapt,
			String eventName)
		{
			SpaceTime.DataModel.SpaceTimeEdge e;
			e = dAdapt.GetNodeById (eventName).GetEdge ("assignTo");
			if (e == null)
			{
				e = dAdapt.GetNodeById (eventName).GetEdge ("fixTo");
			}
			SpaceTime.DataModel.SpaceTimeProperty p;
			p = e.GetProperty ("assignedDuration");
			if (p == null)
			{
				p = e.GetProperty ("fixedDuration");
			}

			int duration;
			duration = p.IntValue;
			return duration;
		}
	}
}
