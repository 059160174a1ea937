/*
 * Event reporting that some connector locations could not be read; it bundles the error and the
 * list of locations into one message.
 */
using System.Collections.Generic;
using CydeTec.Core;
using CydeTec.Core.Events;

namespace CydeTec.ConnectorsFramework
{
    public class UnreadableLocationEvent : IAggregatedEvent
    {
        public UnreadableLocationEvent(object sender, string error, ICollection<string> locations)
        {
            Guard.NotNull(() => sender, sender);
            // Error and locations must both be present; an empty location list is rejected along
            // with null.
            Guard.ArgumentNullOrEmpty(error, "error");
            Guard.ArgumentNullOrEmpty(locations, "locations");

            Sender = sender;
            // E.g. error "denied" and locations a, b give "Connector location warning: denied. The
            // following location(s) cannot be read: a, b".
            Message = string.Format("Connector location warning: {0}. The following location(s) cannot be read: {1}", error, string.Join(", ", locations));
        }

        public object Sender { get; private set; }
        public string Message { get; set; }
    }
}
