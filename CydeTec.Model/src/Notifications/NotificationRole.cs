/*
 * Join entity mapped to the NotificationRole table, linking a NotificationTypeEntity to an
 * AspNetRole through its two key values and navigation properties.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CydeTec.Model.Security;

namespace CydeTec.Model.Notifications
{
    [Table("NotificationRole")]
    public class NotificationRole
    {
        public int NotificationTypeId { get; set; }
        public string AspNetRoleId { get; set; }

        public virtual NotificationTypeEntity NotificationType { get; set; }
        public virtual AspNetRole AspNetRole { get; set; }
    }
}
