/*
 * Builds the notification sent to a task's creator when an index export finishes. The work item
 * and task ids come from the last entry of the task's history. That entry is captured in the
 * constructor, so the event reports the run that was latest when it was created, even if more
 * history is added afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Core.StringUtils;
using CydeTec.Model.Notifications;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Events
{
    public class IndexExportCompletedEvent : NotificationEvent
    {
        private readonly TaskData _task;
        private readonly TaskHistory _lastTaskHistory;
        private const string MessageTemplate = "{0} completed successfully.";

        public IndexExportCompletedEvent(object sender, TaskData task) : base(sender)
        {
            _task = task;
            // Last throws InvalidOperationException on an empty history, so the task must have at
            // least one recorded run before this event is created.
            _lastTaskHistory = _task.History.Last();
        }

        public override string GetMessage()
        {
            return string.Format(MessageTemplate, _task.Description);
        }

        public override string GetEmailSubject()
        {
            return "";
        }

        public override NotificationMessageType GetMessageType()
        {
            return NotificationMessageType.Success;
        }
        public override IEnumerable<string> GetUsers()
        {
            return new[] { _task.CreatedBy};
        }

        public override NotificationType GetNotificationType()
        {
            return NotificationType.IndexExportCompleted;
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
