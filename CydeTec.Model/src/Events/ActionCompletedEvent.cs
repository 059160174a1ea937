/*
 * Builds the notification raised when an action finishes, reading processed and error counts from
 * the action context's statistics. The base class supplies the action type name, recipients and
 * identifiers.
 */
using CydeTec.Model.Actions;
using CydeTec.Model.Notifications;

namespace CydeTec.Model.Events
{
    public class ActionCompletedEvent : BaseActionEvent
    {
        private const string MessageTemplate = "{0} action completed successfully. {1} file{2} actioned.";

        public ActionCompletedEvent(object sender, IActionContext actionContext)
            : base(sender, actionContext)
        {
        }

        public override string GetMessage()
        {
            // Only a count of exactly one drops the plural suffix: 1 gives "1 file actioned",
            // while 0 or 3 give "0 files" and "3 files".
            var plural = ActionContext.Statistics.ProcessedCount != 1;

            return string.Format(MessageTemplate,
                ActionType,
                ActionContext.Statistics.ProcessedCount,
                plural ? "s" : string.Empty);
        }

        public override NotificationMessageType GetMessageType()
        {
            return ActionContext.Statistics.ErrorCount > 0 ?
                NotificationMessageType.Warning :
                NotificationMessageType.Success;
        }

        public override NotificationType GetNotificationType()
        {
            return NotificationType.ActionCompleted;
        }
    }
}
