/*
 * Lets a component register its handlers on a shared EventAggregator.
 */
using CydeTec.Core.Events;

namespace CydeTec.Model.Events
{
    public interface IModelEventSubscriber
    {
        void Subscribe(EventAggregator aggregator);
    }
}
