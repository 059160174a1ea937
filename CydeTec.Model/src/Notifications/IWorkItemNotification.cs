using System.Collections.Generic;

namespace CydeTec.Model.Notifications
{
    /// <summary>
    /// Everything needed to send a notification about a work item.
    /// </summary>
    public interface IWorkItemNotification
    {
        string GetMessage();
        string GetEmailSubject();
        NotificationMessageType GetMessageType();
        IEnumerable<string> GetUsers();
        NotificationType GetNotificationType();
        int GetWorkItemId();
        /// <summary>
        /// Nullable: a notification may not be tied to a task.
        /// </summary>
        long? GetTaskId();

        /// <summary>
        /// This one is the most desireable, but it sticks a dependency on the database package into the
        /// model package when sending the event :(
        /// </summary>
        /// <returns></returns>
        Notification GetNotification();
    }
}
