/*
 * Entity mapped to the Notification table, holding a message and its type and linked to the
 * per-user UserNotification rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CydeTec.Model.Notifications
{
    [Table("Notification")]
    public class Notification
    {
        public Notification()
        {
            // Starts empty so callers can add UserNotification rows without a null check.
            UserNotifications = new List<UserNotification>();
        }

        public int Id { get; set; }
        public string Message { get; set; }
        public NotificationMessageType MessageType { get; set; }
        public int NotificationTypeId { get; set; }
        public virtual NotificationTypeEntity NotificationType { get; set; }
        public int? WorkItemId { get; set; }
        public long? TaskId { get; set; }
        public virtual ICollection<UserNotification> UserNotifications { get; set; }

        /// <summary>
        /// NotMapped keeps EmailContent out of the table, so it is never stored or loaded.
        /// </summary>
        [NotMapped]
        public string EmailContent { get; set; }
    }
}
