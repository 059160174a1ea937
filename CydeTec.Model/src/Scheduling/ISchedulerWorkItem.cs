namespace CydeTec.Model.Scheduling
{
    /// <summary>
    /// Defines the contract for a component that contains data about a work item in our scheduling system.
    /// </summary>
    public interface ISchedulerWorkItem
    {
        /// <summary>
        /// Provides an summary description of the work item.
        /// </summary>
        /// <param name="taskType">If a valid task type is provided, only provides details for that task type.</param>
        /// <returns></returns>
        string GetSummary(TaskType taskType = TaskType.Uninitialized);

        /// <summary>
        /// Provides a full description of the work item.
        /// </summary>
        /// <param name="taskType">If a valid task type is provided, only provides details for that task type.</param>
        /// <returns></returns>
        string GetFullDescription(TaskType taskType = TaskType.Uninitialized);

        /// <summary>
        /// Returns a status message to indicate where the task is up to in terms of the steps required to queue it. The status returned is dependent on the process type being run and the task and related tasks requested.
        /// </summary>
        /// <param name="task">The task to query for status.</param>
        /// <returns></returns>
        string GetStatus(TaskData task);

        /// <summary>
        /// Retrieves the current active task. Provides information like whether the task has been stopped and ready to be archived.
        /// </summary>
        /// <returns></returns>
        TaskData GetActiveTask();

        /// <summary>
        /// Retrieves information about a given task.
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        TaskData GetTask(long taskId);

        /// <summary>
        /// Identifies whether a work item can be ended immediately
        /// </summary>
        bool IsStoppable { get; }
    }
}
