/*
 * Wraps vendor, item and resource-function XML elements in read-only objects that implement the
 * OrderElicitation info interfaces. Each constructor reads the child elements it needs once into
 * fields, so later edits to the element are not seen. CertainPlf turns a plf element of paired v1
 * and v2 values into a TransientCertainPlf, which ResourceFunction uses for its cost and score
 * functions.
 */
using System;
using System.Xml;

namespace OrderElicitation.XmlAdapter
{
    public class Vendor : VendorInfo
    {
        private XmlElement vendorEl;
        private string id;
        private string name;

        /// <summary>
        /// Expects id and label child elements; the label text is exposed as Label.
        /// </summary>
        public Vendor(XmlElement vendorEl)
        {
            this.vendorEl = vendorEl;
            string expr = (string) "id";
            id = vendorEl.SelectSingleNode(expr).InnerText;
            expr = (string) "label";
            name = vendorEl.SelectSingleNode(expr).InnerText;
        }

        public string Id 
        {
            get { return id; }
        }

        public string Label 
        {
            get { return name; }
        }
    }

    public class ResourceItem : ResourceItemInfo
	{
		private XmlElement itemEl;
		private string id;
		private string name;
		private int costType = 0;
		private string[] services;
		private int serviceCount = 0;

		public ResourceItem(XmlElement itemEl)
		{
			this.itemEl = itemEl;
			string expr = (string) "id";
			id = itemEl.SelectSingleNode(expr).InnerText;
			expr = (string) "label";
			name = itemEl.SelectSingleNode(expr).InnerText;
			// Counts costType children whose text is exactly 'item', so the value is 0 when none
			// match and can exceed 1 if several do.
			expr = (string) "costType[.='item']";
			costType = itemEl.SelectNodes(expr).Count;
			expr = (string) "services/service";
			XmlNodeList servicesList = itemEl.SelectNodes(expr);
			services = new string[servicesList.Count];
			// Fills services in document order; when the loop ends, serviceCount equals the array
			// length, which ServicesCount reports.
			while(serviceCount < servicesList.Count) {
				services[serviceCount] = 
					((XmlElement) servicesList.Item(serviceCount)).InnerText;
				serviceCount++;
			}
		}

		public string Id
		{
			get { return id; }
		}

		public string Name
		{
			get { return name; }
		}

		public int CostType
		{
			get { return costType; }
		}

		/// <summary>
		/// Index must be below ServicesCount; the array bounds check rejects anything else.
		/// </summary>
		public string serviceAt(int i)
		{
			return services[i];
		}

		public int ServicesCount
		{
			get { return serviceCount; }
		}
	}

	public class ResourceFunction : ResourceFunctionInfo
	{
		private XmlElement fnEl;
		private string eventId;
		private string service;
		private CertainPlfInfo costPlf;
		private CertainPlfInfo scorePlf;

		/// <summary>
		/// Reads the eventID and service text and parses the plf inside costPlf and scorePlf into
		/// point functions.
		/// </summary>
		public ResourceFunction(XmlElement fnEl)
		{
			this.fnEl = fnEl;
			string expr = (string) "eventID";
			eventId = fnEl.SelectSingleNode(expr).InnerText;
			expr = (string) "service";
			service = fnEl.SelectSingleNode(expr).InnerText;
			expr = "costPlf/plf";
			costPlf = CertainPlf.parseXML((XmlElement) 
				fnEl.SelectSingleNode(expr));
			expr = "scorePlf/plf";
			scorePlf = CertainPlf.parseXML((XmlElement)
				fnEl.SelectSingleNode(expr));
		}

		public string EventId
		{
			get { return eventId; }
		}

		public string Service
		{
			get { return service; }
		}

		public CertainPlfInfo CostPlf
		{
			get { return costPlf; }
		}

		public CertainPlfInfo ScorePlf
		{
			get { return scorePlf; }
		}			
	}

	public class CertainPlf
	{
		/// <summary>
		/// Pairs the i-th v1 with the i-th v2 as an (x, y) point in document order. The count comes
		/// from v1, so there must be at least as many v2 elements. Double.Parse uses the current
		/// culture. E.g. v1 values 0 and 10 with v2 values 0 and 0.5 add the points (0,0) and
		/// (10,0.5).
		/// </summary>
		public static CertainPlfInfo parseXML(XmlElement plf)
		{
			TransientCertainPlf ret = new TransientCertainPlf();
			string expr = (string) "v1";
			XmlNodeList v1 = plf.SelectNodes(expr);
			expr = (string) "v2";
			XmlNodeList v2 = plf.SelectNodes(expr);
			for(int i=0; i<v1.Count; i++) {
				double d1 = Double.Parse(v1.Item(i).InnerText);
				double d2 = Double.Parse(v2.Item(i).InnerText);
				ret.addPoint(d1, d2);
			}
			return ret;
		}
	}
}
