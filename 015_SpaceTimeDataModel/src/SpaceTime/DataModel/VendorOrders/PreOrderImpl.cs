
/*
 * Fixed pre-order record of an event id, a service and a count, exposed through PreOrder property
 * overrides. The parameterless constructor assigns none of the three fields.
 */
namespace SpaceTime.DataModel.VendorOrders
{
    /// <summary>
    /// PreOrder implementation
    /// </summary>
    public class PreOrderImpl : PreOrder
    {
        public PreOrderImpl()
        {
        }

        public PreOrderImpl(string eventId, string service, int count)
        {
            m__eventId = eventId;
            m__service = service;
            m__count = count;
        }

        public override string EventId
        {
            get { return m__eventId; }
        }
        public override string Service
        {
            get { return m__service; }
        }
        public override int Count
        {
            get { return m__count; }
        }
    }
}
