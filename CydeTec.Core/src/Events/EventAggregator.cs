namespace CydeTec.Core.Events
{
    /// <summary>
    /// The application's event bus; one instance per application domain.
    /// </summary>
    public class EventAggregator
    {
        private static readonly EventAggregator _instance = new EventAggregator();

        private EventAggregator()
        {
        }

        public static EventAggregator Instance
        {
            get { return _instance; }
        }
    }
}
