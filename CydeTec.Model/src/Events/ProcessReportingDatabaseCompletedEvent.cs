/*
 * Describes the end of reporting database processing. The message is fixed, recipients are
 * supplied by the caller, and the work item and task ids come from the task's last history entry
 * captured at construction. A cache error count passed in turns the otherwise successful
 * notification into a warning without changing its text.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Events
{
    public class ProcessReportingDatabaseCompletedEvent : NotificationEvent
    {
        private readonly TaskHistory _taskHistory;
        private readonly int _cacheErrorCount;
        private readonly IEnumerable<string> _usersToNotify;

        public ProcessReportingDatabaseCompletedEvent(
            object sender,
            TaskData task,
            int cacheErrorCount,
            IEnumerable<string> usersToNotify) : base(sender)
        {
            _usersToNotify = usersToNotify;
            // Last throws InvalidOperationException when the history is empty, so at least one run
            // must be recorded before the event is built.
            _taskHistory = task.History.Last();
            _cacheErrorCount = cacheErrorCount;
        }

        public override string GetMessage()
        {
            return string.Format("Processing reporting database completed successfully.");
        }
        public override string GetEmailSubject()
        {
            return null;
        }
        public override Notifications.NotificationMessageType GetMessageType()
        {
            // 0 errors gives Success and 1 or more gives Warning; a negative count also gives
            // Success.
            return _cacheErrorCount > 0 ?
                Notifications.NotificationMessageType.Warning :
                Notifications.NotificationMessageType.Success;
        }

        public override IEnumerable<string> GetUsers()
        {
            return _usersToNotify;
        }

        public override Notifications.NotificationType GetNotificationType()
        {
            return Notifications.NotificationType.ProcessReportingDatabaseCompleted;
        }

        public override int GetWorkItemId()
        {
            return _taskHistory.Id;
        }

        public override long? GetTaskId()
        {
            return _taskHistory.Task.ID;
        }
    }
}
