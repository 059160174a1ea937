using CydeTec.Core.Events;

namespace CydeTec.Model.Events
{
    /// <summary>
    /// Broadcasted event that indicates a license has been applied.
    /// </summary>
    public class LicenseAppliedEvent : AggregatedEvent
    {
        /// <summary>
        /// Carries nothing beyond the sender.
        /// </summary>
        public LicenseAppliedEvent(object sender) : base(sender)
        {

        }

    }
}
