/*
 * Fetches a task's scheduler work item, optionally for a history window or entry and with a forced
 * reload. It also gets the item's details report and writes error and audit log exports into
 * streams the caller supplies.
 */
using System;
using System.IO;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Services.Scheduling
{
    public interface ITaskStatusService
    {
               
        ISchedulerWorkItem GetWorkItem(long taskId, DateTime? historyFrom = null, DateTime? historyTo = null, int? historyId = null, bool reload = false);

        ISchedulerWorkItemDetailsReport GetWorkItemDetailsReport(long taskId, int contextId);

        void GetErrorLogExport(int taskProcessHistoryId, Stream outputStream);

        /// <summary>
        /// The audit export takes an int task id, while GetWorkItem takes a long.
        /// </summary>
        void GetAuditLogExport(int taskId, int taskProcessHistoryId, Stream outputStream);
    }
}
