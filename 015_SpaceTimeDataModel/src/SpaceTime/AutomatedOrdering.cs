/*
 * Sends vendor order, confirmation and cancellation requests as HTTP GET calls to vendor web
 * forms, and uses a timer to space them out. Public entry points wrap each call in a Request and
 * pass it to ProcessIncoming. ProcessIncoming runs the request at once when nothing is waiting and
 * the last timer tick found the queue empty; otherwise it queues the request, and each later tick
 * runs at most one queued request under the same lock. Placement requests become form fields
 * through a per-vendor Fill method and the lookup tables built in the constructor, and
 * BuildURLfromNVC then turns those fields into a query string. A counter of outstanding vendor
 * actions rises on placements and cancellations and falls when a confirmation or cancellation is
 * sent; reaching zero with notification on re-enables ordering and tells the data adapter.
 * Incoming emails are parsed for quote links to make confirmations, and CancelAllOrders reads
 * accepted quotes from PostgreSQL to cancel them.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Timers;
using System.Net;
using System.IO;
using SpaceTime.DataModel;
using System.Text.RegularExpressions;
using Npgsql;

namespace SpaceTime
{
	/// <summary>
	/// One instance owns one WebClient, one queue and one timer; nothing in this class stops the
	/// timer, so ticks continue for the life of the object.
	/// </summary>
	public class AutomatedOrdering
	{		
		/// <summary>
		/// Placements and cancellations submitted whose confirmation or cancellation has not yet
		/// been sent; PlaceOrder and CancelOrder raise it and ProcessRequest lowers it.
		/// </summary>
		private int counter;
		/// <summary>
		/// Highest value counter has reached since the last DisableOrdering, which resets it to
		/// zero.
		/// </summary>
		private int maxCounter;
		/// <summary>
		/// Cleared by setVendorDBinfo when any argument is null; while it is false, ProcessIncoming
		/// discards requests and CancelAllOrders does nothing. No code here sets it back to true.
		/// </summary>
		private bool enabled;
		private bool allowOrdering;
		/// <summary>
		/// When true, DecrementCounter re-enables ordering as soon as counter falls to zero;
		/// DisableOrdering clears it.
		/// </summary>
		private bool notification;
		/// <summary>
		/// True when the last timer tick found the queue empty, which lets ProcessIncoming run a
		/// new request immediately; running a request clears it again until a later tick sees an
		/// empty queue.
		/// </summary>
		private bool safeToGo;
		/// <summary>
		/// Guards requestQueue and safeToGo between callers and the timer, whose Elapsed handler
		/// runs on a thread-pool thread.
		/// </summary>
		private readonly object syncRoot = new object();

		private System.Timers.Timer timer;

		#region Variables for DB stuff
		/// <summary>
		/// Connection settings for CancelAllOrders, filled only by setVendorDBinfo; they stay null
		/// until it is called with all five values.
		/// </summary>
		private string dbHostname, dbPort, dbUsername, dbPassword, dbDatabase;
		private SpaceTimeDataAdapterImpl dAdapt;
		#endregion

		#region Variables for HTTP/Email communications

		private WebClient webClient;
		
		/// <summary>
		/// Built once in the constructor. The NameValueCollections compare keys case-insensitively,
		/// so eventSources["av1"] finds the "AV1" entry; the Hashtables compare keys
		/// case-sensitively.
		/// </summary>
		private NameValueCollection rooms;
		private NameValueCollection events;
		private NameValueCollection months;
		private NameValueCollection eventSources;
		private Hashtable floralItems;
		private Hashtable vendorLookup;

		/// <summary>
		/// Rows of avItems and cateringMealTypes are {item ID or suffix, Yes/No form field,
		/// quantity form field}; rows of cateringItems are {item ID, form selection value}.
		/// </summary>
		private string[,] avItems;
		private string[,] cateringMealTypes;
		private string[,] cateringItems;		

		#endregion

		#region Request queue
		/// <summary>
		/// Request objects waiting for a timer tick; it is only enqueued and dequeued while
		/// syncRoot is held.
		/// </summary>
		private Queue requestQueue;
		#endregion

		#region Initialization

		/// <summary>
		/// requestFrequency is the timer interval in milliseconds, and so the spacing between
		/// queued requests. The timer starts before the lookup tables are filled; TimerElapsed
		/// touches only the queue and safeToGo, and the queue is still empty then.
		/// </summary>
		public AutomatedOrdering(SpaceTimeDataAdapterImpl adapter, int requestFrequency)
		{
			this.dAdapt = adapter;

			// initialize variables
			this.counter = 0;
			this.maxCounter = 0;
			this.enabled = true;
			this.safeToGo = true;
			this.notification = true;
			this.allowOrdering = true;

			// initialize web client
			this.webClient = new WebClient();
			
			// initialize queue
			this.requestQueue = new Queue();

			// start elapse timer
			this.timer = new System.Timers.Timer(requestFrequency);
			this.timer.Elapsed += new ElapsedEventHandler(TimerElapsed);
			this.timer.Start();			

			// initialize lookup tables
			InitializeRooms();
			InitializeEvents();
			InitializeMonths();
			InitializeAVItems();
			InitializeFloralItems();
			InitializeCateringItems();
			InitializeEventSources();
			InitializeVendorLookup();
		}
		#endregion

		/// <summary>
		/// Puts incoming requests into queue
		/// </summary>
		private void ProcessIncoming(Request r)
		{
			// Requests arriving while enabled is false are discarded. With the lock held, a
			// request runs at once only if the last tick left safeToGo set and nothing is waiting,
			// which keeps arrival order. Example with a 1000 ms interval: five calls in a row run
			// the first immediately and the other four one per tick.
			if (enabled == true)
			lock (this.syncRoot)
			{
				if (safeToGo == true && this.requestQueue.Count == 0)
				{
					ProcessRequest(r);
					// safeToGo is cleared only after ProcessRequest returns. A request submitted
					// from inside it on the same thread, such as the security confirmation in
					// PlaceOrderFromQueue, re-enters the lock, finds safeToGo still true and the
					// queue empty, and runs immediately.
					safeToGo = false;
				}
				else
				{
					this.requestQueue.Enqueue(r);
				}
			}
		}

		/// <summary>
		/// Dequeues and processes a request
		/// </summary>
		private void DequeueAndProcess()
		{
			// Called only from TimerElapsed, with the lock held and after the queue was checked to
			// be non-empty, so Dequeue always has an item. A request submitted from inside
			// ProcessRequest here finds safeToGo false and waits for a later tick.
			Request r = this.requestQueue.Dequeue() as Request;
			ProcessRequest(r);
		}

		/// <summary>
		/// Examines a request and acts appropriately
		/// </summary>
		private void ProcessRequest(Request r)
		{
			// Placements do not lower the counter here; their later confirmation does.
			// Confirmations and cancellations lower it only after the vendor call returns, so a
			// call that throws skips the decrement.
			if (r.type == Request.Type.placement)
			{
				PlaceOrderFromQueue(r.eventID, r.vendorID, r.itemID, r.roomID, r.quantity, r.start, r.duration); 
			}
			else if (r.type == Request.Type.confirmation)
			{
				ConfirmOrCancelFromQueue(r.quoteID, r.vendorID, "http://vendor.reservations.example:8080/myapp/QuoteAcceptedServlet?");
				DecrementCounter();
			}
			else if (r.type == Request.Type.cancellation)
			{
				ConfirmOrCancelFromQueue(r.quoteID, r.vendorID, "http://vendor.reservations.example:8080/myapp/QuoteCancelServlet?");
				DecrementCounter();
			}
		}

		#region Counter functions
		/// <summary>
		/// Increment the number of vendor requests waiting to be responded to
		/// </summary>
		private void IncrementCounter()
		{
			// maxCounter keeps the peak; counts of 1, 2, 3, 2 leave it at 3.
			counter++;
			maxCounter = Math.Max(maxCounter, counter);
		}

		/// <summary>
		/// Decrement the number of vendor requests awaiting a response
		/// </summary>
		private void DecrementCounter()
		{
			// A placement raises the count once and its confirmation lowers it once. Reaching zero
			// re-enables ordering only while notification is on; with it off, EnableNotification
			// repeats the check later.
			counter--;
			if (notification && counter == 0)
				EnableOrdering();
		}
		#endregion

		#region Order functionality

		/// <summary>
		/// Cancels all orders still pending or confirmed
		/// </summary>
		public void CancelAllOrders()
		{
			// Does nothing when disabled. The connection string uses the fields stored by
			// setVendorDBinfo, so that call must come first.
			if (this.enabled)
			{
				String connectionString = "Server=" + this.dbHostname + ";Port=" + this.dbPort + ";User Id=" + this.dbUsername + ";Password=" + this.dbPassword + ";Database=" + this.dbDatabase + ";";
				NpgsqlConnection myConnection = new NpgsqlConnection(connectionString);
				String toExec;
				String quoteID = "";
				String vendorID = "";
				// The five request tables are scanned in turn with one connection object, which is
				// opened and closed again for each table.
				String[] tables = new String[5];
				tables[0] = "audiovisualrequests";
				tables[1] = "cateringrequests";
				tables[2] = "floralrequests";
				tables[3] = "rentalrequests";
				tables[4] = "securityrequests";				
				foreach(String tableName in tables)
				{
					myConnection.Open();
					// The query skips rows whose quoteaccepted is null, so the string cast below
					// does not meet DBNull.
					toExec = "select quoteid, quoteaccepted from " + tableName + " where quoteaccepted is not null";
					NpgsqlCommand myCommand = new NpgsqlCommand(toExec, myConnection);
					try
					{
						NpgsqlDataReader dr = myCommand.ExecuteReader();
						while(dr.Read())
						{
							string status = (string)dr["quoteaccepted"];
							// Rows already marked CANCELLED (exact, case-sensitive match) are left
							// alone; any other status is treated as a live order.
							if (!status.Equals("CANCELLED"))
							{
								quoteID = (string)dr["quoteid"];
								// The vendor ID is the text before the first comma of the status,
								// e.g. "floral2,yes" gives "floral2"; a status with no comma is
								// used whole.
								vendorID = status.Split(',')[0];
								Console.WriteLine("cancelling order {0} from vendor {1}", quoteID, vendorID); 
								// Each cancellation goes through CancelOrder, so it raises the
								// counter and gets the same queue and timer pacing as other
								// requests.
								CancelOrder(quoteID, vendorID);
							}
						}
					}
					finally // close connection		
					{
						myConnection.Close();
					}
				}
			}
		}


		public void PlaceOrder(String eventID, String vendorID, String itemID, String roomID, int quantity, int start, int duration)
		{
			// The counter rises before the request is queued, so a placement still waiting in the
			// queue is already counted.
			IncrementCounter();
			ProcessIncoming(new Request(eventID, vendorID, itemID, roomID, quantity, start, duration, Request.Type.placement));
		}

		public void ConfirmOrder(String quoteID, String vendorID)
		{
			// Confirmations do not raise the counter; processing one lowers it, which pairs it
			// with the raise made by PlaceOrder.
			ProcessIncoming(new Request(quoteID, vendorID, Request.Type.confirmation));
		}

		public void CancelOrder(String quoteID, String vendorID)
		{
			// Raises the counter here, and processing the cancellation lowers it, so each
			// cancellation nets to zero once sent.
			IncrementCounter();
			ProcessIncoming(new Request(quoteID, vendorID, Request.Type.cancellation));
		}

		/// <summary>
		/// Runs under the lock via ProcessRequest. start is seconds since the Unix epoch and
		/// duration is a length in seconds; start 3600 with duration 5400 gives times of 01:00 and
		/// 02:30 on the epoch day.
		/// </summary>
		public void PlaceOrderFromQueue(String eventID, String vendorID, String itemID, String roomID, int quantity, int start, int duration)
		{
			NameValueCollection nvc = new NameValueCollection();
			DateTime startTime = GetDateTime(start);
			DateTime endTime = GetDateTime(start + duration);

			// Vendor IDs are compared case-sensitively, so only these lower-case IDs select a
			// form. Any other ID leaves nvc empty, and the request goes out as the base URL with
			// its trailing '?' removed.
			if (vendorID.Equals("security"))
				FillSecurityOrder(nvc, eventID, vendorID, itemID, roomID, quantity, startTime, endTime);
			else if (vendorID.Equals("av1") || vendorID.Equals("av2") || vendorID.Equals("av3"))
				FillAVOrder(nvc, eventID, vendorID, itemID, roomID, quantity, startTime, endTime);
			else if (vendorID.Equals("catering1") || vendorID.Equals("catering2") || vendorID.Equals("catering3"))
				FillCateringOrder(nvc, eventID, vendorID, itemID, roomID, quantity, startTime, endTime);
			else if (vendorID.Equals("rental1") || vendorID.Equals("rental2") || vendorID.Equals("rental3"))
				FillRentalOrder(nvc, eventID, vendorID, itemID, roomID, quantity, startTime, endTime);
			else if (vendorID.Equals("floral1") || vendorID.Equals("floral2") || vendorID.Equals("floral3"))
				FillFloralOrder(nvc, eventID, vendorID, itemID, roomID, quantity, startTime, endTime);

			String url = BuildURLfromNVC("http://vendor.reservations.example:8080/myapp/TestHarnessServlet?", nvc);
			
			// The body is read because the security vendor's reply carries the quote ID needed to
			// accept it; for other vendors it is not used further.
			StreamReader sr = new StreamReader(this.webClient.OpenRead(url));
			String results = sr.ReadToEnd();
			sr.Close();

			// accept security quote
			if (vendorID.Equals("security"))
			{
				// Takes the quote ID from text of the form formName.quoteID.value = "security"
				// followed by digits; with no match, ConfirmOrder is still called with an empty
				// quote ID.
				Match m = Regex.Match(results, "formName.quoteID.value = \"(?<quoteID>security\\d+)\"");
				string quote = "";
				if (m.Success)
					quote = m.Groups["quoteID"].Value;

				// Security quotes are accepted at once by this confirmation, which also lowers the
				// counter raised by PlaceOrder; other vendors are confirmed later through
				// EmailArrived.
				ConfirmOrder(quote, "security");
			}
		}

		/// <summary>
		/// urlBase chooses accept or cancel. The response stream is opened only so the request is
		/// sent, then closed unread.
		/// </summary>
		public void ConfirmOrCancelFromQueue(String quoteID, String vendorID, string urlBase)
		{
			NameValueCollection nvc = new NameValueCollection();
			// Case-insensitive lookup; an unknown vendor gives null, which BuildURLfromNVC writes
			// as an empty value.
			string eventSource = this.eventSources[vendorID];
			FillConfirmOrCancel(nvc, quoteID, vendorID, eventSource);

			String url = BuildURLfromNVC(urlBase, nvc);
			
			this.webClient.OpenRead(url).Close();
		}
		#endregion


		#region Form Handling
		/// <summary>
		/// The subject is not used. The body must contain a vendor form link whose path (letters,
		/// '/' and '.') is a key of vendorLookup, otherwise the lookup returns null and the
		/// cast-and-index below throws. An email with no link is ignored.
		/// </summary>
		public void EmailArrived(String subject, String body)
		{
			String regex = "http://vendor.reservations.example:8080/myapp/webForms/(?<eventSource>[a-zA-Z/.]+)\\?eventSource=[a-zA-Z/.]+\\&uniqueID=(?<uniqueID>\\d+)";
			
			Match m = Regex.Match(body, regex);

			string eventSource = "";
			string uniqueID = "";
			if (m.Success)
			{
				eventSource = m.Groups["eventSource"].Value;
				uniqueID = m.Groups["uniqueID"].Value;

				// The quote ID is the vendor family prefix plus the link's numeric ID: path
				// "Security/SecurityQuote.jsp" with uniqueID 17 gives quote "security17" for
				// vendor "security".
				string quoteID = ((string[])vendorLookup[eventSource])[0] + uniqueID;

				string vendorID = ((string[])vendorLookup[eventSource])[1];

				Console.WriteLine("confirming order {0} from vendor {1}", quoteID, vendorID); 
				ConfirmOrder(quoteID, vendorID);
			}
		}

		/// <summary>
		/// Fills a NameValueCollection with data that can be passed to confirm or cancel an existing quote request
		/// </summary>
		/// <param name="nvc">the collection</param>
		/// <param name="quoteID">the quote ID</param>
		/// <param name="vendorID">the vendor ID</param>
		/// <param name="eventSource">the event source, needed for submitting</param>
		public void FillConfirmOrCancel(NameValueCollection nvc, string quoteID, string vendorID, string eventSource)
		{
			AddCurrentTimeInfo(nvc);
			nvc["eventSource"] = eventSource;
			nvc["vendorID"] = vendorID;
			nvc["quoteID"] = quoteID;

			// uniqueID is the digits after a run of letters: "catering42" gives "42" and
			// "security17" gives "17". An ID without that shape, including an empty one, adds no
			// uniqueID key.
			Match m = Regex.Match(quoteID, "[a-zA-Z]+(?<uniqueID>\\d+)");
			if (m.Success)
				nvc["uniqueID"] = m.Groups["uniqueID"].Value;
		}



		/// <summary>
		/// Fills a NameValueCollection with data that can be passed to a single audio/visual quote request
		/// </summary>
		/// <param name="nvc">the namevalue collection</param>
		/// <param name="eventID">the event ID</param>
		/// <param name="vendorID">the vendor ID</param>
		/// <param name="itemID">the item ID</param>
		/// <param name="roomID">the room ID</param>
		/// <param name="quantity">the quantity requested</param>
		/// <param name="start">the datetime representing the start of the event</param>
		/// <param name="end">the datetime representing the end of the event</param>
		public void FillAVOrder(NameValueCollection nvc, string eventID, string vendorID, string itemID, string roomID, int quantity, DateTime start, DateTime end)
		{
			// requestType names the form being submitted; the Add helpers below expect a
			// collection that does not yet hold their keys.
			nvc["requestType"] = "audioVisual";
			AddCurrentTimeInfo(nvc);
			AddContactInfo(nvc);
			AddLocationInfo(nvc, eventID, roomID);
			AddEventDayInfo(nvc, start);
			AddEventTimeInfo(nvc, start, end);
			// The vendor checkbox key is the upper-cased ID, so "av2" becomes "AV2".
			nvc[vendorID.ToUpper()] = "Yes";

			// Every AV row is written, so the form gets an explicit answer for each item. itemID
			// "videoProjector" with quantity 3 sets videoProj=Yes and quantVideoProj=3, and every
			// other row gets No and an empty quantity. An unmatched itemID leaves all items at No.
			for (int i = 0; i <= this.avItems.GetUpperBound(0); i++)
			{
				if (itemID.Equals(this.avItems[i,0]))
				{
					nvc[this.avItems[i,1]] = "Yes";
					nvc[this.avItems[i,2]] = quantity.ToString();
				}
				else
				{
					nvc[this.avItems[i,1]] = "No";
					nvc[this.avItems[i,2]] = "";
				}
			}
		}

		public void FillCateringOrder(NameValueCollection nvc, string eventID, string vendorID, string itemID, string roomID, int quantity, DateTime start, DateTime end)
		{
			nvc["requestType"] = "catering";
			AddCurrentTimeInfo(nvc);
			AddContactInfo(nvc);
			AddLocationInfo(nvc, eventID, roomID);
			AddEventDayInfo(nvc, start);
			AddEventTimeInfo(nvc, start, end);

			// Unlike FillAVOrder, the vendor ID is used as the key unchanged.
			nvc[vendorID] = "Yes";
			// itemID is a base dish name followed by optional suffixes, stripped in this order:
			// Alcohol, Regular, then a diet type. Replace removes every occurrence of the word,
			// not only the trailing one. The Alcohol marker is dropped and no alcohol field is
			// sent.
			if (itemID.EndsWith("Alcohol"))
			{
				itemID = itemID.Replace("Alcohol", "");
			}
			// Regular puts the quantity in quantMeals; otherwise quantMeals is 0 and the quantity
			// goes to the matching diet field below.
			if (itemID.EndsWith("Regular"))
			{
				nvc["quantMeals"] = quantity.ToString();
				itemID = itemID.Replace("Regular", "");
			}
			else
			{
				nvc["quantMeals"] = "0";				
			}
			// Trace for "largeBuffetLunchVeganAlcohol" with quantity 20: Alcohol is stripped,
			// quantMeals=0, vegan=Yes and quantVegan=20, the other diets get No and 0, and
			// "largeBuffetLunch" is left for the lookup below.
			for (int i = 0; i <= this.cateringMealTypes.GetUpperBound(0); i++)
			{
				if (itemID.EndsWith(this.cateringMealTypes[i,0]))
				{
					nvc[this.cateringMealTypes[i,1]] = "Yes";
					nvc[this.cateringMealTypes[i,2]] = quantity.ToString();
					itemID = itemID.Replace(this.cateringMealTypes[i,0], "");
				}
				else
				{
					nvc[this.cateringMealTypes[i,1]] = "No";
					nvc[this.cateringMealTypes[i,2]] = "0";
				}
			}
			// The stripped base must equal an item ID exactly. A match sets both selection and the
			// field named by the selection value to that value, so "largeBuffetLunch" gives
			// selection=lunchLargeBuffet. With no match, no selection is sent.
			for (int i = 0; i <= this.cateringItems.GetUpperBound(0); i++)
			{
				if (itemID.Equals(this.cateringItems[i,0]))
				{
					nvc["selection"] = (nvc[this.cateringItems[i,1]] = this.cateringItems[i,1]);
				}
			}
		}

		/// <summary>
		/// Rental forms take the date as singleMonth, singleDay and singleYear with rentalType
		/// singleDay, instead of the fields AddEventDayInfo writes.
		/// </summary>
		public void FillRentalOrder(NameValueCollection nvc, string eventID, string vendorID, string itemID, string roomID, int quantity, DateTime start, DateTime end)
		{
			nvc["requestType"] = "rentals";
			AddCurrentTimeInfo(nvc);
			AddContactInfo(nvc);
			AddLocationInfo(nvc, eventID, roomID);
			AddEventTimeInfo(nvc, start, end);


			nvc["singleMonth"] = MonthNumToName(start.Month);
			nvc["singleDay"] = start.Day.ToString();
			nvc["singleYear"] = start.Year.ToString();
			nvc["rentalType"] = "singleDay";


			nvc[vendorID] = "Yes";
		}

		public void FillSecurityOrder(NameValueCollection nvc, string eventID, string vendorID, string itemID, string roomID, int quantity, DateTime start, DateTime end)
		{
			nvc["requestType"] = "security";
			AddCurrentTimeInfo(nvc);
			AddContactInfo(nvc);
			AddLocationInfo(nvc, eventID, roomID);
			AddEventDayInfo(nvc, start);

			// Security forms take startTime and endTime rather than the setupComplete and
			// breakdownStart fields from AddEventTimeInfo; quantity is the number of staff.
			nvc["startTime"] = FormatTime(start);
			nvc["endTime"] = FormatTime(end);
			nvc["numberSecurityStaff"] = quantity.ToString();
			// Only the exact ID "plainClothes" selects plain clothes; any other itemID gives
			// Uniformed.
			if (itemID.Equals("plainClothes"))
				nvc["securityClothing"] = "Plain Clothes";
			else
				nvc["securityClothing"] = "Uniformed";

			// Fixed answers sent with every security request.
			nvc["crowdControl"] = "Yes";
			nvc["parkingAssistance"] = "No";
			nvc["alcohol"] = "No";
			nvc["trafficControl"] = "No";
			nvc["vip"] = "No";
			nvc["funcMaintainPerimeter"] = "Yes";
			nvc["funcServeAlcohol"] = "No";
			nvc["funcOpenGarage"] = "No";
			nvc["funcGuardValuables"] = "No";
			nvc["funcMonitorTraffic"] = "No";
			nvc["funcMaintainPresence"] = "No";
		}
		public void FillFloralOrder(NameValueCollection nvc, string eventID, string vendorID, string itemID, string roomID, int quantity, DateTime start, DateTime end)
		{
			nvc["requestType"] = "floral";
			AddCurrentTimeInfo(nvc);
			AddContactInfo(nvc);
			AddLocationInfo(nvc, eventID, roomID);
			AddEventDayInfo(nvc, start);
			AddEventTimeInfo(nvc, start, end);

			// Floral forms carry the vendor as a vendorID field rather than as a checkbox named
			// after it.
			nvc["vendorID"] = vendorID;			

			// Slots 1 to 4 use entries 1 to 4 of the vendor's floralItems array; entry 0 is blank
			// so the slot number indexes it directly. Each slot is first reset to No with the
			// "Please Select One" size, and then at most one slot may be set to Yes.
			for (int i = 1; i < 5; i++)
			{
				string num = i.ToString();
				nvc["item"+num] = "No";
				nvc["quantItem" + num] = "";
				nvc["sizeItem" + num] = "Please Select One";
				nvc["flowerTypeItem" + num] = "";

				foreach (String size in (string[])this.floralItems["_sizes"])
				{
					// The item ID must be a slot's base name plus a size: "crystalVaseLarge" with
					// quantity 2 sets item2=Yes, quantItem2=2, sizeItem2=Large and
					// flowerTypeItem2=Roses. floralItems holds entries for floral1 to floral3, the
					// only IDs PlaceOrderFromQueue sends here.
					if (itemID.Equals(((string[])this.floralItems[vendorID])[i]+size))
					{
						nvc["item"+num] = "Yes";
						nvc["quantItem" + num] = quantity.ToString();
						nvc["sizeItem" + num] = size;
						nvc["flowerTypeItem" + num] = "Roses";
					}
				}
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Converts Unix seconds to a DateTime without time-zone conversion; 90061 gives one day
		/// and 01:01:01 after the epoch.
		/// </summary>
		private static DateTime GetDateTime(int timestamp)
		{
			DateTime dt = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
			dt = dt.AddSeconds((double)timestamp);
			return dt;
		}

		/// <summary>
		/// months is keyed by the month number as text, "1" to "12", so every DateTime.Month finds
		/// a name.
		/// </summary>
		private string MonthNumToName(int num)
		{
			return months[num.ToString()];
		}

		/// <summary>
		/// Returns the key itself for IDs not in the table, so an unknown room or event ID is sent
		/// as given, while "ConferenceA" becomes "Conference A".
		/// </summary>
		private string GetValueFromNVC(NameValueCollection nvc, string key)
		{
			string value = nvc[key];
			return value == null ? key : value;
		}
		#endregion

		#region Initializers

		/// <summary>
		/// Maps compact room IDs from callers to the display names sent in eventLocation, read
		/// through GetValueFromNVC.
		/// </summary>
		private void InitializeRooms()
		{
			this.rooms = new NameValueCollection();

			//convention hotel
			rooms.Add("CarnegieI", "Carnegie I");
			rooms.Add("CarnegieII", "Carnegie II");
			rooms.Add("ConferenceA", "Conference A");
			rooms.Add("ConferenceB", "Conference B");
			rooms.Add("ConferenceC", "Conference C");
			rooms.Add("ConferenceD", "Conference D");
			rooms.Add("ConferenceE", "Conference E");
			rooms.Add("ConferenceFoyer", "Conference Foyer");
			rooms.Add("FoxChapel", "Fox Chapel");
			rooms.Add("GrandBallroom", "Grand Ballroom");
			rooms.Add("GrantSuiteA", "Grant Suite A");
			rooms.Add("GrantSuiteB", "Grant Suite B");
			rooms.Add("GrantSuiteC", "Grant Suite C");
			rooms.Add("GrantSuiteBar", "Grant Suite Bar");
			rooms.Add("GrantSuiteFoyer", "Grant Suite Foyer");
			rooms.Add("MtLebanon", "Mt. Lebanon");
			rooms.Add("PaneledOval", "Paneled/Oval");
			rooms.Add("ParkviewEast", "Parkview East");
			rooms.Add("ParkviewWest", "Parkview West");
			rooms.Add("ParkviewWestFoyer", "Parkview West Foyer");
			rooms.Add("ParlorD", "Parlor D");
			rooms.Add("ParlorEF", "Parlor E/F");
			rooms.Add("ParlorG", "Parlor G");
			rooms.Add("ThreeRivers", "Three Rivers");
			rooms.Add("WilliamPennBallroom", "William Penn Ballroom");

			//Mehrabian
			rooms.Add("Mehrabian1001","Mehrabian 1001");
			rooms.Add("Mehrabian1501","Mehrabian 1501");
			rooms.Add("Mehrabian2005","Mehrabian 2005");
			rooms.Add("Mehrabian2015","Mehrabian 2015");
			rooms.Add("Mehrabian2505","Mehrabian 2505");
			rooms.Add("Mehrabian2515","Mehrabian 2515");

			//Stever
			rooms.Add("Stever1250", "Stever 1250");
			rooms.Add("Stever1260", "Stever 1260");
			rooms.Add("Stever1265", "Stever 1265");
			rooms.Add("Stever1270", "Stever 1270");
			rooms.Add("Stever1340", "Stever 1340");
			rooms.Add("Stever1345", "Stever 1345");
			rooms.Add("Stever1350", "Stever 1350");
			rooms.Add("Stever1420", "Stever 1420");
			rooms.Add("Stever1435", "Stever 1435");
			rooms.Add("Stever1440", "Stever 1440");
			rooms.Add("Stever2255", "Stever 2255");
			rooms.Add("Stever2260", "Stever 2260");
			rooms.Add("Stever2355", "Stever 2355");
			rooms.Add("Stever2420", "Stever 2420");
			rooms.Add("Stever2455", "Stever 2455");
			rooms.Add("Stever2450A", "Stever 2450 A");
			rooms.Add("Stever2450B", "Stever 2450 B");
			rooms.Add("Stever2450C", "Stever 2450 C");

			//auditoriums and reception rooms
			rooms.Add("CostaAuditorium", "Costa Auditorium");
			rooms.Add("DowdAuditorium", "Dowd Auditorium");
			rooms.Add("LandisAuditorium", "Landis Auditorium");
			rooms.Add("ReceptionFoyer", "Reception Foyer");
			rooms.Add("ReceptionI", "Reception I");
			rooms.Add("ReceptionII", "Reception II");
			rooms.Add("ReceptionIIIIV", "Reception III/IV");
			rooms.Add("UC1987", "UC 1987");

			//union
			rooms.Add("McConomyAuditorium", "McConomy Auditorium");
			rooms.Add("Rangos12", "Rangos 1/2");
			rooms.Add("Rangos3", "Rangos 3");
			rooms.Add("SchatzAtrium", "Schatz Atrium");
			rooms.Add("SchatzDiningRoom", "Schatz Dining Room");
			rooms.Add("SkiboCoffeehouse", "Skibo Coffeehouse");
		}

		/// <summary>
		/// Maps event IDs to the titles sent in eventTitle, read through GetValueFromNVC.
		/// </summary>
		private void InitializeEvents()
		{
			this.events = new NameValueCollection();

			events.Add("SessionA1","Session A1");
			events.Add("SessionC1","Session C1");
			events.Add("SessionP1","Session P1");
			events.Add("SessionP2","Session P2");
			events.Add("SessionT1","Session T1");
			events.Add("SessionT2","Session T2");
			events.Add("SessionA2","Session A2");
			events.Add("SessionA3","Session A3");
			events.Add("SessionC2","Session C2");
			events.Add("SessionM1","Session M1");
			events.Add("SessionO1","Session O1");
			events.Add("SessionT3","Session T3");
			events.Add("SessionT4","Session T4");
			events.Add("SessionA4","Session A4");
			events.Add("SessionM2","Session M2");
			events.Add("SessionC3","Session C3");
			events.Add("SessionC4","Session C4");
			events.Add("SessionO2","Session O2");
			events.Add("ExecComm","Exec Comm");
			events.Add("SpecialInterest1","Special Interest 1");
			events.Add("SpecialInterest2","Special Interest 2");
			events.Add("SpecialInterest3","Special Interest 3");
			events.Add("RegistrationandBreakfastMon","Registration and Breakfast (Mon)");
			events.Add("RegistrationandBreakfastTue","Registration and Breakfast (Tue)");
			events.Add("RegistrationandBreakfastWed","Registration and Breakfast (Wed)");
			events.Add("RegistrationandBreakfastThu","Registration and Breakfast (Thu)");
			events.Add("ConferenceCommitteeMon","Conference Committee (Mon)");
			events.Add("ConferenceCommitteeTue","Conference Committee (Tue)");
			events.Add("ConferenceCommitteeWed","Conference Committee (Wed)");
			events.Add("ConferenceCommitteeThu","Conference Committee (Thu)");
			events.Add("Workshop1a","Workshop 1a");
			events.Add("Workshop1b","Workshop 1b");
			events.Add("Workshop1c","Workshop 1c");
			events.Add("Workshop1d","Workshop 1d");
			events.Add("Workshop2a","Workshop 2a");
			events.Add("Workshop2b","Workshop 2b");
			events.Add("Workshop2c","Workshop 2c");
			events.Add("Workshop2d","Workshop 2d");
			events.Add("DemoA1","Demo A1");
			events.Add("DemoM1","Demo M1");
			events.Add("DemoT1","Demo T1");
			events.Add("DemoM2","Demo M2");
			events.Add("PanelA1","Panel A1");
			events.Add("PanelC1","Panel C1");
			events.Add("PanelT1","Panel T1");
			events.Add("PanelA2","Panel A2");
			events.Add("PanelO1","Panel O1");
			events.Add("PanelO2","Panel O2");
			events.Add("Plenary1","Plenary 1");
			events.Add("Plenary2","Plenary 2");
			events.Add("Plenary3","Plenary 3");
			events.Add("BreakMonAM","Break (Mon AM)");
			events.Add("BreakMonPM","Break (Mon PM)");
			events.Add("BreakTueAM","Break (Tue AM)");
			events.Add("BreakTuePM","Break (Tue PM)");
			events.Add("BreakWedAM","Break (Wed AM)");
			events.Add("BreakWedPM","Break (Wed PM)");
			events.Add("BreakThuAM","Break (Thu AM)");
			events.Add("BreakThuPM","Break (Thu PM)");
			events.Add("StudentSocial","Student Social");
			events.Add("ExhibitorSocial1","Exhibitor Social 1");
			events.Add("ExhibitorSocial2","Exhibitor Social 2");
			events.Add("ExhibitorSocial3","Exhibitor Social 3");
			events.Add("SponsorSocial","Sponsor Social");
			events.Add("PosterC1","Poster C1");
			events.Add("PosterM1","Poster M1");
			events.Add("PosterP1","Poster P1");
			events.Add("PosterA1","Poster A1");
			events.Add("Tutorial1a","Tutorial 1a");
			events.Add("Tutorial1b","Tutorial 1b");
			events.Add("Tutorial2a","Tutorial 2a");
			events.Add("Tutorial2b","Tutorial 2b");
			events.Add("Tutorial3a","Tutorial 3a");
			events.Add("Tutorial3b","Tutorial 3b");
			events.Add("Tutorial4a","Tutorial 4a");
			events.Add("Tutorial4b","Tutorial 4b");
			events.Add("ExhibitsSetup","Exhibits Setup");
			events.Add("ExhibitsTue","Exhibits (Tue)");
			events.Add("ExhibitsWed","Exhibits (Wed)");
			events.Add("ExhibitsThu","Exhibits (Thu)");
			events.Add("ExhibitTeardown","Exhibit Teardown");
		}

		private void InitializeMonths()
		{
			this.months = new NameValueCollection();
			months.Add("1","January");
			months.Add("2","February");
			months.Add("3","March");
			months.Add("4","April");
			months.Add("5","May");
			months.Add("6","June");
			months.Add("7","July");
			months.Add("8","August");
			months.Add("9","September");
			months.Add("10","October");
			months.Add("11","November");
			months.Add("12","December");
		}

		private void InitializeAVItems()
		{
			this.avItems = new string[,]{
											{"cdPlayer", "cdPlayer", "quantCDPlayer"},
											{"wirelessMic", "wirelessMic", "quantWirelessMic"},
											{"lavalierMic", "lavalierMic", "quantLavalierMic"},
											{"podiumMic", "podiumMic", "quantPodiumMic"},
											{"panelMic","panelMic","quantPanelMic"},
											{"podLaptopCon","podLaptopCon","quantPodLaptopCon"},
											{"externalSpeakers","externalSpeakers","quantExternalSpeakers"},
											{"videoProjector","videoProj","quantVideoProj"},
											{"computerProjector","compProj","quantCompProj"},
											{"tvVCRDVD","tvVCRDVD","quantTVVCR"},
											{"TV","TV","quantTV"},
											{"slideProjector","slideProj","quantSlideProj"},
											{"overheadProjector","overheadProj","quantOverheadProj"},
											{"easel","easel","quantEasel"},
											{"pcLaptop","pcLaptop","quantPCLaptop"},
											{"appleLaptop","appleLaptop","quantAppleLaptop"},
											{"flipCharts","flipCharts","quantFlipCharts"},
											{"screen","screen","quantScreen"},
											{"phones","phones","quantPhones"},
											{"faxMachine","faxMachine","quantFax"},
											{"computerConnection","computerCon","quantComputerCon"},
											{"podium","podium","quantPodium"},
											{"lecturn","lecturn","quantLecturn"},
											{"videotaping","videotaping","quantVideotaping"},
											{"laserPointer","laserPointer","quantLaserPointer"}
										};
		}

		/// <summary>
		/// _sizes lists the size suffixes tried for every slot; each vendor array names the slot
		/// items.
		/// </summary>
		private void InitializeFloralItems()
		{
			this.floralItems = new Hashtable();
			this.floralItems.Add("_sizes", new string[]{"Small", "Medium", "Large"});
			this.floralItems.Add("floral1", new string[]{"", "plainVase", "crystalVase", "centerpiece", "decorativePlant"});
			this.floralItems.Add("floral2", new string[]{"", "plainVase", "crystalVase", "centerpiece", "decorativePlant"});
			this.floralItems.Add("floral3", new string[]{"", "plainVase", "crystalVase", "centerpiece", "decorativePlant"});
		}

		private void InitializeCateringItems()
		{
			this.cateringMealTypes = new string[,]{{"Vegetarian", "vegetarian", "quantVegetarian"},
												   {"Vegan", "vegan", "quantVegan"},
												   {"Atkins", "atkins", "quantAtkins"},
												   {"Kosher", "kosher", "quantKosher"}};
			this.cateringItems = new string[,]{{"smallBuffetBreakfast","breakfastSmallBuffet"},
											   {"largeBuffetBreakfast","breakfastLargeBuffet"},
											   {"continental","breakfastContinental"},
											   {"smallBuffetLunch","lunchSmallBuffet"},
											   {"largeBuffetLunch","lunchLargeBuffet"},
											   {"soupSandwich","lunchSoup"},
											   {"boxLunch","lunchBox"},
											   {"lightBanquetLunch","lunchLightBanquet"},
											   {"mediumBanquetLunch","lunchMediumBanquet"},
											   {"fancyBanquetLunch","lunchFancyBanquet"},
											   {"reception","dinnerReception"},
											   {"lightBanquetDinner","dinnerLightBanquet"},
											   {"mediumBanquetDinner","dinnerMediumBanquet"},
											   {"fancyBanquetDinner","dinnerFancyBanquet"},
											   {"cheeseFruit","snackCheeseFruit"},
											   {"pizzaParty","snackPizza"},
											   {"giftBasket","giftBasket"},
											   {"drinksPastry","drinksPastry"}};
		}

		/// <summary>
		/// Maps vendor IDs to the accept page sent as eventSource in confirm and cancel requests.
		/// </summary>
		private void InitializeEventSources()
		{
			eventSources = new NameValueCollection();

			eventSources.Add("security", "SecurityAcceptQuote.jsp");
			eventSources.Add("catering1", "MaximalAcceptQuote.jsp");
			eventSources.Add("catering2", "PghAcceptQuote.jsp");
			eventSources.Add("catering3", "BBreakAcceptQuote.jsp");
			eventSources.Add("AV1", "CMUAVAcceptQuote.jsp");
			eventSources.Add("AV2", "ConferAcceptQuote.jsp");
			eventSources.Add("AV3", "FlagstaffAVAcceptQuote.jsp");
			eventSources.Add("rental1", "SpeedyAcceptQuote.jsp");
			eventSources.Add("rental2", "RentFromUsAcceptQuote.jsp");
			eventSources.Add("rental3", "ClassicAcceptQuote.jsp");
			eventSources.Add("floral1", "AdamsAcceptQuote.jsp");
			eventSources.Add("floral2", "CanalAcceptQuote.jsp");
			eventSources.Add("floral3", "LilliAcceptQuote.jsp");
		}

		/// <summary>
		/// Maps the quote page path from an email link to {quote ID prefix, vendor ID}; keys are
		/// compared case-sensitively, so the path must match exactly.
		/// </summary>
		private void InitializeVendorLookup()
		{
			vendorLookup = new Hashtable();

			vendorLookup.Add("Security/SecurityQuote.jsp", new string[]{"security", "security"});
			vendorLookup.Add("Catering/MaximalQuote.jsp", new string[]{"catering", "catering1"});
			vendorLookup.Add("Catering/PghQuote.jsp", new string[]{"catering", "catering2"});
			vendorLookup.Add("Catering/BBreakQuote.jsp", new string[]{"catering", "catering3"});
			vendorLookup.Add("AV/CMUAVQuote.jsp", new string[]{"audioVisual", "AV1"});
			vendorLookup.Add("AV/ConferQuote.jsp", new string[]{"audioVisual", "AV2"});
			vendorLookup.Add("AV/FlagstaffAVQuote.jsp", new string[]{"audioVisual", "AV3"});
			vendorLookup.Add("Rental/SpeedyQuote.jsp", new string[]{"rentals", "rental1"});
			vendorLookup.Add("Rental/RentFromUsQuote.jsp", new string[]{"rentals", "rental2"});
			vendorLookup.Add("Rental/ClassicQuote.jsp", new string[]{"rentals", "rental3"});
			vendorLookup.Add("Floral/AdamsQuote.jsp", new string[]{"floral", "floral1"});
			vendorLookup.Add("Floral/CanalQuote.jsp", new string[]{"floral", "floral2"});
			vendorLookup.Add("Floral/LilliQuote.jsp", new string[]{"floral", "floral3"});
		}
		
		#endregion

		#region Form-filling Helper Methods

		/// <summary>
		/// Pads a one-character number to two digits, so "7" becomes "07"; longer strings are
		/// returned unchanged.
		/// </summary>
		private string FixDigits(string s)
		{
			if (s.Length == 1)
				return "0" + s;

			return s;
		}

		/// <summary>
		/// Gives HH:mm, so 9:05 becomes "09:05".
		/// </summary>
		private string FormatTime(DateTime t)
		{
			return FixDigits(t.Hour.ToString()) + ":" + FixDigits(t.Minute.ToString());
		}

		/// <summary>
		/// Gives H:mm:ss with the hour unpadded, e.g. "9:05:03".
		/// </summary>
		private string FormatTimeSeconds(DateTime t)
		{
			return t.Hour.ToString() + ":" + FixDigits(t.Minute.ToString()) + ":" + FixDigits(t.Second.ToString());
		}

		/// <summary>
		/// Appends key=value&amp; for each key, then drops the final character: the last '&amp;',
		/// or the base's trailing '?' when nvc is empty. Only spaces change, to '+'; other
		/// characters go out as they are, and null values become empty. A base ending in '?' plus
		/// eventTitle "Plenary 1" gives "...?eventTitle=Plenary+1". The URL is also written to the
		/// console.
		/// </summary>
		private string BuildURLfromNVC(string urlBase, NameValueCollection nvc)
		{
			string s;			
			string url = urlBase;

			foreach(string key in nvc.Keys)
			{
				s = nvc[key];
				url = url+key+"="+s+"&";
			}
			url = url.Remove(url.Length-1, 1);
			url = url.Replace(" ", "+");
			Console.WriteLine(url);
			return url;
		}

		/// <summary>
		/// pageLoad is set one second before pageSubmit. Add gives an existing key a second value,
		/// which the indexer joins with a comma, so this must run once per fresh collection.
		/// </summary>
		private void AddCurrentTimeInfo(NameValueCollection nvc)
		{
			nvc.Add("pageLoad", FormatTimeSeconds(DateTime.Now - new TimeSpan(0, 0, 1)));
			nvc.Add("pageSubmit", FormatTimeSeconds(DateTime.Now));
		}

		private void AddContactInfo(NameValueCollection nvc)
		{
			nvc.Add("contactFirstName", "Alex");
			nvc.Add("contactLastName", "Sample");
			nvc.Add("contactEmail", "alex.sample@mail.example");
		}

		/// <summary>
		/// Event and room IDs become display names; unknown IDs pass through unchanged.
		/// </summary>
		private void AddLocationInfo(NameValueCollection nvc, string eventID, string roomID)
		{
			nvc.Add("eventTitle", GetValueFromNVC(this.events, eventID));
			nvc.Add("eventLocation", GetValueFromNVC(this.rooms, roomID));
		}

		/// <summary>
		/// Month by name, with day and year unpadded.
		/// </summary>
		private void AddEventDayInfo(NameValueCollection nvc, DateTime start)
		{
			nvc.Add("eventMonth", MonthNumToName(start.Month));
			nvc.Add("eventDayOfMonth", start.Day.ToString());
			nvc.Add("eventYear", start.Year.ToString());
		}

		/// <summary>
		/// The event start and end are sent, in HH:mm, as the setup-complete and breakdown-start
		/// times.
		/// </summary>
		private void AddEventTimeInfo(NameValueCollection nvc, DateTime start, DateTime end)
		{
			nvc.Add("setupComplete", FormatTime(start));
			nvc.Add("breakdownStart", FormatTime(end));
		}

		#endregion
		#region Public Methods
		/// <summary>
		/// If any argument is null, the object is disabled for good and earlier settings are kept;
		/// otherwise all five values are stored for CancelAllOrders.
		/// </summary>
		public void setVendorDBinfo(string hostname, string port, string username, string password, string database)
		{
			if (hostname == null || port == null || username == null|| password == null || database == null)
			{
				this.enabled = false;
			}
			else
			{
				this.dbHostname = hostname;
				this.dbPort = port;
				this.dbUsername = username;
				this.dbPassword = password; 
				this.dbDatabase = database;
			}
		}

		public void DisableNotification()
		{
			this.notification = false;
		}

		/// <summary>
		/// Checks the counter at once, because DecrementCounter acts only when a decrement reaches
		/// zero, and that may already have happened while notification was off.
		/// </summary>
		public void EnableNotification()
		{
			this.notification = true;
			if (counter == 0)
				EnableOrdering();
		}

		/// <summary>
		/// Resets the peak, stops ordering and turns notification off, so decrements that arrive
		/// while orders are still being placed cannot re-enable ordering early; then tells the
		/// adapter that orders have been placed.
		/// </summary>
		public void DisableOrdering()
		{
			this.maxCounter = 0;
			this.allowOrdering = false;
			DisableNotification();
			this.dAdapt.NotifyVendorOrdersPlaced();
		}
		/// <summary>
		/// Reached from DecrementCounter, EnableNotification or a direct call; every call informs
		/// the adapter, even if ordering was already allowed.
		/// </summary>
		public void EnableOrdering()
		{
			this.allowOrdering = true;
			this.dAdapt.NotifyVendorOrdersConfirmed();
		}

		/// <summary>
		/// Setting this changes the flag without notifying the adapter, unlike EnableOrdering and
		/// DisableOrdering.
		/// </summary>
		public bool AllowOrdering
		{
			get
			{
				return this.allowOrdering;
			}
			set
			{
				this.allowOrdering = value;
			}
		}
		#endregion

		#region Handlers for Callbacks on the timer
		/// <summary>
		/// Handles at most one queued request per tick. With an empty queue it only marks the way
		/// clear, so the next ProcessIncoming can run at once; the lock covers the whole if/else.
		/// </summary>
		private void TimerElapsed(object o, ElapsedEventArgs e)
		{
			// called when timer elapsed
			lock (this.syncRoot)
			if (this.requestQueue.Count == 0)	// System safe to adder another request
				this.safeToGo = true;
			else
			{
				DequeueAndProcess();
				this.safeToGo = false;
			}
		}
		#endregion

		/// <summary>
		/// One pending vendor action. Placement requests fill the event, item, room, quantity and
		/// time fields; confirmation and cancellation requests carry only quoteID and vendorID, and
		/// the other fields keep their defaults.
		/// </summary>
		internal class Request
		{
			public string eventID;
			public string vendorID;
			public string itemID;
			public string roomID;
			public string quoteID;
			public int quantity;
			public int start;
			public int duration;
			public Type type;

			// placement
			public Request(String _eventID, String _vendorID, String _itemID, String _roomID, int _quantity, int _start, int _duration, Type _type)
			{
				this.type = _type;
				this.eventID = _eventID;
				this.vendorID = _vendorID;
				this.itemID = _itemID;
				this.roomID = _roomID;
				this.quantity = _quantity;
				this.start = _start;
				this.duration	= _duration;
			}
			// confirmation and cancellation
			public Request(String _quoteID, String _vendorID, Type _type)
			{
				this.type = _type;
				this.quoteID = _quoteID;
				this.vendorID = _vendorID;
			}

			/// <summary>
			/// Nested in Request, so Type here means this enum rather than System.Type.
			/// </summary>
			public enum Type
			{
				placement,
				confirmation,
				cancellation
			};
		}
	}
}
