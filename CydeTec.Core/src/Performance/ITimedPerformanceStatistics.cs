namespace CydeTec.Core.Performance
{
    /// <summary>
    /// Marks statistics that are started and ended around a timed process; each implementer
    /// declares its own Start/End and error log members.
    /// </summary>
    public interface ITimedPerformanceStatistics
    {
    }
}
