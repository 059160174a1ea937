/*
 * Entity mapped to the UserNotification table, recording one user's status for one Notification.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CydeTec.Model.Security;

namespace CydeTec.Model.Notifications
{
    [Table("UserNotification")]
    public class UserNotification
    {
        public string User { get; set; }
        public int NotificationId { get; set; }
        public NotificationStatus NotificationStatus { get; set; }

        public virtual Notification Notification { get; set; }
        
        /// <summary>
        /// NotMapped means AspNetUser is neither stored nor loaded with this row and must be filled
        /// in separately.
        /// </summary>
        [NotMapped]
        public virtual AspNetUser AspNetUser { get; set; }
    }
}
