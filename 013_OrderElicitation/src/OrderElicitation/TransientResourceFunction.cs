/*
 * Pairs a score function and a cost function with the event id and service they belong to, all
 * fixed at construction.
 */
namespace OrderElicitation
{
	/// <summary>
	/// Summary description for TransientResourceFunction.
	/// </summary>
	public class TransientResourceFunction : ResourceFunctionInfo
	{
		private CertainPlfInfo scorePlf, costPlf;
		private string eventId, service;

		/// <summary>
		/// No argument is checked; replaceScoreFn in VendorsInfoUtils builds these, reusing the old
		/// function's event id, service and cost function.
		/// </summary>
		public TransientResourceFunction(string eventId, string service, 
			CertainPlfInfo scorePlf, CertainPlfInfo costPlf)
		{
			this.eventId = eventId;
			this.service = service;
			this.scorePlf = scorePlf;
			this.costPlf = costPlf;
		}

		public CertainPlfInfo ScorePlf {
			get { return this.scorePlf; }
		}

		public CertainPlfInfo CostPlf {
			get { return this.costPlf; }
		}

		public string EventId {
			get { return this.eventId; }
		}

		public string Service {
			get { return this.service; }
		}
	}
}
