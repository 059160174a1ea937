/*
 * Entity mapped to the NotificationType table: a named type with a URL, linked to its
 * notifications and to the roles attached to it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CydeTec.Core;

namespace CydeTec.Model.Notifications
{
    [Table("NotificationType")]
    public class NotificationTypeEntity : ICloneable<NotificationTypeEntity>
    {
        public NotificationTypeEntity()
        {
            Notifications = new List<Notification>();
            NotificationRoles = new List<NotificationRole>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public virtual ICollection<Notification> Notifications { get; set; }
        public virtual ICollection<NotificationRole> NotificationRoles { get; set; }

        /// <summary>
        /// Copies only Id, Name and Url; the copy gets the empty lists from the constructor, so the
        /// original's notifications and roles are not carried over.
        /// </summary>
        public NotificationTypeEntity Clone()
        {
            return new NotificationTypeEntity
                {
                    Id = Id,
                    Name = Name,
                    Url = Url
                };
        }
    }
}
