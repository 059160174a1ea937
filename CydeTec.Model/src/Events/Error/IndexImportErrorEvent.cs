/*
 * Error notification for a failed index import task. The message is the task's Description
 * followed by "failed.", the email subject is empty, and only the task's creator is notified.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Model.Notifications;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Events.Error
{
    public class IndexImportErrorEvent : NotificationEvent
    {
        private readonly TaskData _task;
        private readonly TaskHistory _lastTaskHistory;

        public IndexImportErrorEvent(object sender, TaskData task) : base(sender)
        {
            _task = task;
            // Only the last history entry is kept, for the work item and task ids. Last throws if
            // the history is empty.
            _lastTaskHistory = task.History.Last();
        }

        public override string GetMessage()
        {
            return string.Format("{0} failed.", _task.Description);
        }

        public override string GetEmailSubject()
        {
            return "";
        }

        public override NotificationMessageType GetMessageType()
        {
            return NotificationMessageType.Error;
        }

        public override IEnumerable<string> GetUsers()
        {
            return new[] { _task.CreatedBy };
        }

        public override NotificationType GetNotificationType()
        {
            return NotificationType.IndexImportFailed;
        }

        public override int GetWorkItemId()
        {
            return _lastTaskHistory.Id;
        }

        public override long? GetTaskId()
        {
            return _lastTaskHistory.Task.ID;
        }
    }
}
