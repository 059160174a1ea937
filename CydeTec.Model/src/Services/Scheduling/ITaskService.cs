/*
 * Declares the task scheduling contract. It covers reading tasks and their history, saving tasks,
 * and managing the run queue and task status. It also covers running, pausing and stopping tasks,
 * and recording history, error logs, audit entries and activity. Task ids are longs in every
 * method that takes one. History methods come as start and finish pairs, for a task and for a
 * process type.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using CydeTec.Core.Auditing;
using CydeTec.Model.Licensing;
using CydeTec.Model.Scheduling;
using CydeTec.Model.Skim;
namespace CydeTec.Model.Services.Scheduling
{
    public interface ITaskService
    {
        /// <summary>
        /// statusFilter defaults to null and loadHistory defaults to false.
        /// </summary>
        IEnumerable<TaskData> GetTasks(TaskStatus? statusFilter = null, bool loadHistory = false);
        IEnumerable<TaskData> GetTasks(TaskType type, TaskStatus? statusFilter = null);
        /// <summary>
        /// The history window and the history id are optional nullable values.
        /// </summary>
        TaskData GetTask(long taskId, DateTime? historyFrom = null, DateTime? historyTo = null, int? historyId = null);

        /// <summary>
        /// One overload takes every field as a parameter and the other takes a TaskData. Both
        /// return a long.
        /// </summary>
        long AddOrUpdateTask(long taskId, TaskType type, DateTime nextRunDate, RepeatType repeatType, int repeatTimes, 
            bool addToFrontOfQueue, string executeParams, string description, string user);

        long AddOrUpdateTask(TaskData taskData);
        void DeleteTask(long taskId);

        void AddTaskToQueue(long taskId);
        void RemoveTasksFromQueue(IEnumerable<long> taskIds);
        void ReorderQueue(IEnumerable<long> taskIds, ReorderQueueAction action);
        void UpdateTaskStatus(long taskId, TaskStatus status);
        /// <summary>
        /// Sub-task status is a plain int, unlike the TaskStatus enum that UpdateTaskStatus takes.
        /// </summary>
        void UpdateSubTaskStatus(long parentTaskId, int status);

        void RunTask(long taskId);

        void PauseTask(long taskId);
        void StopTask(long taskId);

        /// <summary>
        /// Returns a bool. The connector name and the starting point are passed as strings.
        /// </summary>
        bool ScheduleUltraSkim(SkimType skimMode, DateTime nextRunDate, RepeatType repeatType, int repeatTimes, bool addToFrontOfQueue, string connectorName, string startingPoint);

        /// <summary>
        /// topN, from and to are all nullable.
        /// </summary>
        IEnumerable<TaskHistory> GetActivityHistory(int? topN, DateTime? from, DateTime? to);

        void StartTaskHistory(long taskId, DateTime dateStarted, string user);
        void FinishTaskHistory(long taskId, DateTime dateCompleted, ProcessStatus processStatus, ISchedulerWorkItem workItem = null);
        /// <summary>
        /// expectedTotalFiles and expectedTotalData both default to 0. Data totals are longs while
        /// file counts are ints.
        /// </summary>
        void StartTaskProcessHistory(long taskId, TaskProcessType processType, DateTime dateStarted, int expectedTotalFiles = 0, long expectedTotalData = 0);
        /// <summary>
        /// mrdEvent defaults to ManagementReportEvent.Uninitialized and the statistics default to
        /// null.
        /// </summary>
        void FinishTaskProcessHistory(long taskId, TaskProcessType processType, DateTime dateCompleted, ProcessStatus processStatus, int numberOfFiles, int numberOfFolders, int numberOfErrors, long totalData, ManagementReportEvent  mrdEvent = ManagementReportEvent.Uninitialized, IEnumerable<ManagementReportLocationStatistics> mgmtReportStatistics = null);

        /// <summary>
        /// Takes the same counts and total as FinishTaskProcessHistory.
        /// </summary>
        void IncrementProcessHistoryCounts(long taskId, TaskProcessType processType, int numberOfFiles, int numberOfFolders, int numberOfErrors, long totalData);
        bool ArchiveTaskHistory(long taskId);

        /// <summary>
        /// rid is nullable.
        /// </summary>
        void AddTaskErrorLog(long tid, TaskProcessType processType, DateTime utcDate, string errorString, int? rid);
        /// <summary>
        /// Both list methods take a threadCount as well as the entries.
        /// </summary>
        void AddTaskErrorList(long tid, TaskProcessType processType, IEnumerable<ErrorLogEntry> errorList, int threadCount);
        /// <summary>
        /// Generic over the audit entry type, which must be a reference type.
        /// </summary>
        void AddTaskAuditEntries<T>(long taskId, IEnumerable<AuditLogEntry<T>> entries, int threadCount) where T : class;

        void CleanupIncompleteTasks();

        void StartTaskProcessActivity(long taskId, string logEntry, int? contextReference = null);
        void FinishTaskProcessActivity(long taskId, int? contextReference = null);
        /// <summary>
        /// Acquiring and releasing take the same two arguments, a DbConnection and a lock string.
        /// </summary>
        void AcquireSessionLock(DbConnection conn, string managementReportingDatabaseLockString);
        void ReleaseSessionLock(DbConnection conn, string managementReportingDatabaseLockString);
        /// <summary>
        /// License errors arrive as a dictionary from string to Feature, and the resource id is
        /// nullable.
        /// </summary>
        void HandleLicenseErrors(long taskId, TaskProcessType processType, Dictionary<string, Feature> licenseErrors, int? resourceId);
    }
}
