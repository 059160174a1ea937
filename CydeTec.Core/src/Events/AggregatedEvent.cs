namespace CydeTec.Core.Events
{
    /// <summary>
    /// Base of the events carried on the aggregated event bus.
    /// </summary>
    public abstract class AggregatedEvent : IAggregatedEvent
    {
        protected AggregatedEvent(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }
}
