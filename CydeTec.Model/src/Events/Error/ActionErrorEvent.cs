/*
 * Error notification for a failed action, built on BaseActionEvent. It fills the base class's
 * ActionType into the message template. Its message type is always Error and its notification type
 * is ActionFailed.
 */
using CydeTec.Model.Actions;
using CydeTec.Model.Notifications;

namespace CydeTec.Model.Events.Error
{
    public class ActionErrorEvent : BaseActionEvent
    {
        private const string MessageTemplate = "{0} action failed.";

        public ActionErrorEvent(object sender, IActionContext context) : base(sender, context)
        {
        }

        public override string GetMessage()
        {
            return string.Format(MessageTemplate, ActionType);
        }

        public override NotificationMessageType GetMessageType()
        {
            return NotificationMessageType.Error;
        }

        public override NotificationType GetNotificationType()
        {
            return NotificationType.ActionFailed;
        }
    }
}
