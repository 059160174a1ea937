namespace CydeTec.Model.Scheduling
{
    /// <summary>
    /// Marks the detailed status report of a scheduler work item (for example the analysis status
    /// report with its retrieval and analysis statistics).
    /// </summary>
    public interface ISchedulerWorkItemDetailsReport
    {
    }
}
