using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Providers.Scheduling
{
    /// <summary>
    /// Interface for the status report provider
    /// </summary>
    public interface ISchedulerWorkItemStatusReportProvider
    {
        /// <summary>
        /// Gets back a string which is a status report on an ISchedulerWorkItem
        /// </summary>
        /// <param name="workItem">Work item for which to provide a status report</param>
        /// <returns>String which is an HTML document</returns>
        string GetStatusReport(ISchedulerWorkItem workItem);
    }
}
