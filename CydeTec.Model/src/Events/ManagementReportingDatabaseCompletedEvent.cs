/*
 * Describes the completion of management reporting database processing with a fixed success
 * message. Recipients are the list given to the constructor, and ids come from the task's last
 * history entry. The subject is null, and GetLongMessage is not overridden, so the base default
 * copies the short message into the email content.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Events
{
    public class ManagementReportingDatabaseCompletedEvent : NotificationEvent
    {
        private readonly IEnumerable<string> _usersToNotify;
        private readonly TaskHistory _taskHistory;
        public ManagementReportingDatabaseCompletedEvent(object sender, TaskData taskData, IEnumerable<string> usersToNotify) : base(sender)
        {
            _usersToNotify = usersToNotify;
            // Last throws InvalidOperationException on an empty history; the entry is fixed at
            // construction, so later runs do not change the ids reported.
            _taskHistory = taskData.History.Last();
        }
        public override string GetMessage()
        {
            return "Processing management reporting database completed.";
        }
        public override string GetEmailSubject()
        {
            return null;
        }
        public override Notifications.NotificationMessageType GetMessageType()
        {
            return Notifications.NotificationMessageType.Success;
        }

        public override IEnumerable<string> GetUsers()
        {
            // The caller's sequence is returned unchanged, without deduplication or null
            // filtering.
            return _usersToNotify;
        }

        public override Notifications.NotificationType GetNotificationType()
        {
            return Notifications.NotificationType.ManagementReportingDatabaseCompleted;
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
