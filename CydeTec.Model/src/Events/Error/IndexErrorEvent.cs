/*
 * Notification for an index whose last task ended without success, built from that task and its
 * last history entry, both captured in the constructor. A UserTerminated status reads as "stopped"
 * with a Warning message type, and any other status reads as "failed" with an Error type. The task
 * type chooses the reclassification or processing wording and the matching failed notification
 * type.
 */
using System.Collections.Generic;
using System.Linq;
using CydeTec.Model.Indexing;
using CydeTec.Model.Notifications;
using CydeTec.Model.Scheduling;

namespace CydeTec.Model.Events.Error
{
    /// <summary>
    /// The work item id, task id, recipients and email subject come from BaseActionEvent's
    /// versions, since only the message, message type and notification type are overridden here.
    /// </summary>
    public class IndexErrorEvent : NotificationEvent
    {
        private readonly Index _index;
        private readonly TaskData _lastTask;
        private readonly TaskHistory _taskHistory;

        private const string MessageTemplate = "{0} of index '{1}' {2}.";

        public IndexErrorEvent(object sender, Index index) : base(sender)
        {
            _index = index;
            // The index, its last executed task and at least one history entry must exist here.
            // Last throws on an empty history.
            _lastTask = index.GetLastExecutedTask();
            _taskHistory = _lastTask.History.Last();
        }

        public override string GetMessage()
        {
            var result = TaskWasUserTerminated() ? "stopped" : "failed";

            if (_lastTask.Type == TaskType.Classify)
            {
                // For example, a Classify task stopped by the user on index A gives
                // "Reclassification of index 'A' stopped."
                return string.Format(MessageTemplate, "Reclassification", _index.Name, result);
            }

            return string.Format(MessageTemplate, "Processing", _index.Name, result);
        }

        private bool TaskWasUserTerminated()
        {
            return _lastTask.Status == TaskStatus.UserTerminated;
        }

        public override string GetEmailSubject()
        {
            return string.Format("Index {0}", _index.Name);
        }

        public override NotificationMessageType GetMessageType()
        {
            return TaskWasUserTerminated()
                       ? NotificationMessageType.Warning
                       : NotificationMessageType.Error;
        }

        public override IEnumerable<string> GetUsers()
        {
            // Notifies only the user recorded on the captured history entry.
            return new List<string> { _taskHistory.User };
        }

        public override NotificationType GetNotificationType()
        {
            return _lastTask.Type == TaskType.Classify ? NotificationType.IndexReclassificationFailed : NotificationType.IndexProcessingFailed;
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
