/*
 * Error notification for a failed reporting database processing task. It goes to a caller-supplied
 * list of users, with a fixed message, a null email subject and ids from the task's last history
 * entry.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Model.Notifications;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Events.Error
{
    public class ProcessReportingDatabaseErrorEvent : NotificationEvent
    {
        private readonly IEnumerable<string> _usersToNotify;
        private readonly TaskHistory _taskHistory;

        public ProcessReportingDatabaseErrorEvent(object sender, TaskData task, IEnumerable<string> usersToNotify) : base(sender)
        {
            _usersToNotify = usersToNotify;
            // The last history entry is taken at construction. A task with no history makes Last
            // throw here.
            _taskHistory = task.History.Last();
        }

        public override string GetMessage()
        {
            // With no arguments and no placeholders, string.Format returns the text as given.
            return string.Format("Processing reporting database failed.");
        }

        public override string GetEmailSubject()
        {
            return null;
        }

        public override NotificationMessageType GetMessageType()
        {
            return NotificationMessageType.Error;
        }

        public override IEnumerable<string> GetUsers()
        {
            return _usersToNotify;
        }

        public override NotificationType GetNotificationType()
        {
            return NotificationType.ProcessReportingDatabaseFailed;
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
