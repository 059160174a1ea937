/*
 * Entity mapped to the UserNotificationSubscription table: for one user name and notification
 * type, the Web and Email flags mark each channel.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace CydeTec.Model.Notifications
{
    [Table("UserNotificationSubscription")]
    public class UserNotificationSubscription
    {
        public int Id { get; set; }
        public int NotificationTypeId { get; set; }
        public string UserName { get; set; }
        public bool Web { get; set; }
        public bool Email { get; set; }
        public virtual NotificationTypeEntity NotificationType { get; set; }
    }
}
