using System;
using System.Collections.Generic;
using System.Data.Common;
using CydeTec.Core.Auditing;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Data.Scheduling
{
    /// <summary>
    /// Task ids are long throughout. History and activity calls refer to the task's current history
    /// record, so the Start calls must come before the matching Finish calls.
    /// </summary>
    public interface ITaskRepository : IRepository
    {
        /// <summary>
        /// Gets all tasks in the queue
        /// </summary>
        /// <param name="statusFilter">Indicates optional status filter option</param>
        /// <returns></returns>
        IEnumerable<TaskData> GetTasks(TaskStatus? statusFilter = null);

        /// <summary>
        /// Gets all tasks in the queue, limited by type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="statusFilter">Indicates optional status filter option</param>
        /// <returns></returns>
        IEnumerable<TaskData> GetTasks(TaskType type, TaskStatus? statusFilter = null);

        /// <summary>
        /// Gets a specific task
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="historyId"></param>
        /// <returns></returns>
        TaskData GetTask(long taskId, DateTime? from, DateTime? to, int? historyId);

        /// <summary>
        /// Inserts or updates the task with the given details
        /// </summary>
        /// <param name="taskData"></param>
        /// <returns></returns>
        long AddOrUpdateTask(TaskData taskData);

        /// <summary>
        /// Deletes a task from the task queue
        /// </summary>
        void DeleteTask(long taskId);

        /// <summary>
        /// Adds the given task onto the queue waiting for execution
        /// </summary>
        /// <param name="taskId"></param>
        void AddTaskToQueue(long taskId);

        /// <summary>
        /// Removes the given task from the queue and sets its
        /// status to given status
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="status"></param>
        void RemoveTaskFromQueue(long taskId, TaskStatus status);

        /// <summary>
        /// Reorders the queue by moving the given item up, down, to the beginning or end of the queue
		/// or putting it on hold (Head) or take it off hold (release) at the beginning.
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="action"></param>
        void ReorderQueue(long taskId, ReorderQueueAction action);

        /// <summary>
        /// Updates the status of a given task
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="status"></param>
		void UpdateTaskStatus(long taskId, TaskStatus status);

        /// <summary>
        /// Updates the status of the given subtask id to the given raw int value
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="status"></param>
        void UpdateSubTaskStatus(long taskId, int status);

        /// <summary>
        /// Gets an archived history of tasks
        /// </summary>
		/// <param name="topN"></param>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <returns></returns>
        IEnumerable<TaskHistory> GetActivityHistory(int topN, DateTime? from, DateTime? to);

        /// <summary>
        /// Records a new task history record
        /// </summary>
        /// <param name="taskId"></param>
		/// <param name="dateStarted"></param>
		/// <param name="user"></param>
        void StartTaskHistory(long taskId, DateTime dateStarted, string user);

        /// <summary>
        /// Updates the status of the given task history record
        /// </summary>
		/// <param name="taskId"></param>
		/// <param name="dateCompleted"></param>
		/// <param name="processStatus"></param>
		/// <param name="statusReport"></param>
		void FinishTaskHistory(long taskId, DateTime dateCompleted, ProcessStatus processStatus, string statusReport);

        /// <summary>
        /// Notifies the history record that a new process status has started and initializes the details of the history
        /// </summary>
		/// <param name="taskId"></param>
		/// <param name="processType"></param>
		/// <param name="dateStarted"></param>
		/// <param name="expectedTotalFiles"></param>
		/// <param name="expectedTotalData"></param>
		void StartTaskProcessHistory(long taskId, TaskProcessType processType, DateTime dateStarted, int expectedTotalFiles, long expectedTotalData);

        /// <summary>
        /// Updates the state of the given process status details
        /// </summary>
		/// <param name="taskId"></param>
		/// <param name="processType"></param>
        /// <param name="dateCompleted"></param>
        /// <param name="processStatus"></param>
		/// <param name="numberOfFiles"></param>
		/// <param name="numberOfFolders"></param>
		/// <param name="numberOfErrors"></param>
        /// <param name="totalData"></param>
        /// <param name="mrdEvent"></param>
        /// <param name="mrdStatistics"></param>
        void FinishTaskProcessHistory(long taskId, TaskProcessType processType, DateTime dateCompleted, ProcessStatus processStatus, int numberOfFiles, int numberOfFolders, int numberOfErrors, long totalData, ManagementReportEvent mrdEvent, string mrdStatistics);

        /// <summary>
        /// Increments the process history counts by the given values for the given taskHistoryId and process type
        /// </summary>
        /// <param name="taskId"></param>
		/// <param name="processType"></param>
		/// <param name="numberOfFiles"></param>
		/// <param name="numberOfFolders"></param>
		/// <param name="numberOfErrors"></param>
        /// <param name="totalData"></param>
        void IncrementProcessHistoryCounts(long taskId, TaskProcessType processType, int numberOfFiles, int numberOfFolders, int numberOfErrors, long totalData);

        /// <summary>
        /// Marks the given task history for void behavior
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        bool ArchiveTaskHistory(long taskId);

        /// <summary>
        /// Inserts an error log record attached to the given task (id) and indicates the time the error happened
        /// </summary>
        /// <param name="tid"></param>
		/// <param name="processType"></param>
		/// <param name="utcDate"></param>
		/// <param name="errorString"></param>
		/// <param name="rid"></param>
        void AddTaskErrorLogEntry(long tid, TaskProcessType processType, DateTime utcDate, string errorString, int? rid);

        /// <summary>
        /// Inserts audit history records attached to the given task (id)
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="entries"></param>
        /// <param name="threadCount">Number of threads used by the underlying process</param>
        void AddTaskAuditEntries<T>(long taskId, IEnumerable<AuditLogEntry<T>> entries, int threadCount) where T : class;

        /// <summary>
        /// Retrieves all stored error log entries for the given task process history id
        /// </summary>
        /// <param name="taskProcessHistoryId"></param>
        /// <returns></returns>
        IEnumerable<ErrorLogEntry> GetProcessErrorLog(int taskProcessHistoryId);

        /// <summary>
        /// Retrieves all stored audit log entries for the given task process history id
        /// </summary>
        /// <param name="taskProcessHistoryId"></param>
        /// <returns></returns>
        IEnumerable<AuditLogEntry<T>> GetProcessAuditLog<T>(int taskProcessHistoryId) where T : class;

        /// <summary>
        /// Attempts to locate any tasks that were incompletely shutdown before and create a new processing history from them, and updates
        /// the tasks to a pending state. This is specifically so that customers running in cluster mode who need to shutdown or restart an instance
        /// can do so, and when the instance reboots it will reset itself.
        /// </summary>
        void CleanupIncompleteTasks();

        /// <summary>
        /// Starts an activity log that will be attached to the given tasks current task process history
        /// </summary>
        /// <param name="taskId">the task to attach the activity to</param>
        /// <param name="entry">The entry log to attach</param>
        void StartTaskProcessActivity(long taskId, ActivityLogEntry entry);

        /// <summary>
        /// Ends the last activity log that is referenced by the given task process history
        /// </summary>
        /// <param name="taskId">the task whose current task process history should have the activity attached</param>
        /// <param name="contextReference">The context reference with any information about the progress of the activity</param>
        void FinishTaskProcessActivity(long taskId, int? contextReference = null);

        /// <summary>
        /// Acquires session lock for this instance of Nav, allows you to lock against a 
        /// specific connection so that you stay in control of connection pooling.
        /// </summary>
        /// <param name="conn">Connection to the database</param>
        /// <param name="lockName">Name of the lock</param>
        void AcquireSessionLock(DbConnection conn, string lockName);
        
        /// <summary>
        /// Releases session lock and closes connection, useful for any tasks executed outside of the processing queue.
        /// </summary>
        /// <param name="conn">Connection to the database</param>
        /// <param name="lockName">Name of the lock</param>
        void ReleaseSessionLock(DbConnection conn, string lockName);
    }
}
