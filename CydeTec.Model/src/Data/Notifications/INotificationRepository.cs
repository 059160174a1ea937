using System.Collections.Generic;
using CydeTec.Model.Notifications;

namespace CydeTec.Model.Data.Notifications
{
    /// <summary>
    /// Notifications are kept per user. One notification can be added for several users at once,
    /// and deleting it needs both the user and the notification id.
    /// </summary>
    public interface INotificationRepository
    {
        /// <summary>
        /// Gets all notifications for the given aspnetuser id
        /// </summary>
        /// <param name="aspNetUser"></param>
        /// <returns></returns>
        IEnumerable<Notification> GetNotifications(string aspNetUser);

        /// <summary>
        /// Gets a notification for the given notification id
        /// </summary>
        /// <param name="notificationId"></param>
        /// <returns></returns>
        Notification GetNotification(int notificationId);

        /// <summary>
        /// Adds a notification for the admins
        /// </summary>
        /// <param name="notification"></param>
        /// <param name="users"></param>
        void AddNotification(Notification notification, IEnumerable<string> users);

        /// <summary>
        /// Deletes the given notification for the given user
        /// </summary>
        /// <param name="aspNetUser"></param>
        /// <param name="notificationId"></param>
        void DeleteNotification(string aspNetUser, int notificationId);

        /// <summary>
        /// Clears out all notifications for a given user name
        /// </summary>
        /// <param name="userName"></param>
        void ClearAll(string userName);

        /// <summary>
        /// Gets the notification type for the given notification typeid
        /// </summary>
        /// <param name="notificationTypeId"></param>
        /// <returns></returns>
        NotificationTypeEntity GetNotificationType(int notificationTypeId);
    }
}
