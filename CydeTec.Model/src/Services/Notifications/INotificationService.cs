/*
 * Lists notifications for a user name, fetches one by int id, deletes one for a user, sends one
 * built from a work item notification and clears all for a user.
 */
using System.Collections.Generic;
using CydeTec.Model.Notifications;

namespace CydeTec.Model.Services.Notifications
{
    public interface INotificationService
    {
        IEnumerable<Notification> GetNotifications(string userName);

        Notification GetNotification(int notificationId);

        void DeleteNotification(string aspNetUser, int notificationId);
        void SendNotification(IWorkItemNotification workItemNotification);
        void ClearAll(string user);
    }
}
