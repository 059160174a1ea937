namespace CydeTec.Core.Events
{
    /// <summary>
    /// An event carried on the aggregated event bus.
    /// </summary>
    public interface IAggregatedEvent
    {
        /// <summary>
        /// The object that raised the event.
        /// </summary>
        object Sender { get; }
    }
}
