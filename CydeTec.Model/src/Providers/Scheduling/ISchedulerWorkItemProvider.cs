using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Providers.Scheduling
{
    /// <summary>
    /// Gives the work item and details report for a scheduled task.
    /// </summary>
    public interface ISchedulerWorkItemProvider
    {
        /// <summary>
        /// Gets the work item for a task
        /// </summary>
        /// <param name="task">Task instance</param>
        /// <param name="reload">Indicates whether the work items should be loaded from the database or retrieved from the cache</param>
        /// <returns></returns>
        ISchedulerWorkItem GetWorkItem(TaskData task, bool reload = false);

        /// <summary>
        /// Gets the report for the specified task.
        /// </summary>
        /// <param name="task">Instance of task data</param>
        /// <param name="contextId">Context of this task instance: taskProcessHistory Id</param>
        /// <returns>Report for given task</returns>
        ISchedulerWorkItemDetailsReport GetWorkItemDetailsReport(TaskData task, int contextId);
    }
}
