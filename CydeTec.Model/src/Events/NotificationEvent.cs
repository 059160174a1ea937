/*
 * Abstract base for events that become stored notifications. Subclasses supply the message, type,
 * recipients and ids, and GetNotification assembles them into one Notification object.
 * GetLongMessage and GetTaskId are optional overrides that default to the short message and to no
 * task.
 */
using System.Collections.Generic;
using CydeTec.Core.Events;
using CydeTec.Model.Notifications;

namespace CydeTec.Model.Events
{
    public abstract class NotificationEvent : AggregatedEvent, IWorkItemNotification
    {
        public abstract string GetMessage();
        public abstract string GetEmailSubject();
        public abstract NotificationMessageType GetMessageType();
        public abstract IEnumerable<string> GetUsers();
        public abstract NotificationType GetNotificationType();
        public abstract int GetWorkItemId();
        protected NotificationEvent(object sender) : base(sender)
        {
        }

        public virtual string GetLongMessage()
        {
            return GetMessage();
        }

        public virtual long? GetTaskId()
        {
            return null;
        }
        /// <summary>
        /// Each call builds a new object by calling the overrides again. The email subject and user
        /// list are not copied into it and must be read separately.
        /// </summary>
        public Notifications.Notification GetNotification()
        {
            return new Notifications.Notification
            {
                Message = GetMessage(),
                EmailContent = GetLongMessage(),
                NotificationTypeId = (int)GetNotificationType(),
                MessageType = GetMessageType(),
                WorkItemId = GetWorkItemId(),
                TaskId = GetTaskId()
            };
        }

    }
}
