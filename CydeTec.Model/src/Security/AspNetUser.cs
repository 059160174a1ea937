using CydeTec.Core.Utilities;
using CydeTec.Model.Notifications;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace CydeTec.Model.Security
{
    /// <summary>
    /// Identity is UserName: two users with the same UserName are equal whatever their Id.
    /// </summary>
    public class AspNetUser
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of a Asp.Net UserProfile after removing any userstate data
        /// </summary>
        public AspNetUser()
        {
            // Both collections start empty so IsInRole and subscription lookups never see null.
            AspNetRoles = new HashSet<AspNetRole>();
            UserNotificationSubscriptions = new List<UserNotificationSubscription>();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Unique system defined identifier
        /// </summary>
        public string Id { get; set; }

        [StringLength(256)]
        public string FirstName { get; set; }

        [StringLength(256)]
        public string LastName { get; set; }

        [StringLength(256)]
        public string Email { get; set; }
        public bool EmailConfirmed { get; set; }

        public string PasswordHash { get; set; }
        public string SecurityStamp { get; set; }

        public string PhoneNumber { get; set; }
        public bool PhoneNumberConfirmed { get; set; }

        public bool TwoFactorEnabled { get; set; }

        public DateTime? LockoutEndDateUtc { get; set; }
        public bool LockoutEnabled { get; set; }

        public int AccessFailedCount { get; set; }

        public DateTime LastActivityDate { get; set; }


        /// <summary>
        /// UserName carries equality and hashing, so it must be set before the user is used as a
        /// key.
        /// </summary>
        [Required]
        [StringLength(256)]
        public string UserName { get; set; }

        /// <summary>
        /// Compares with AspUserLogin, equality defined on UserName
        /// </summary>
        /// <param name="obj">Target object to compare against</param>
        /// <returns>EITHER TRUE / FALSE</returns>
        public override bool Equals(object obj)
        {
            // If parameter is the same instance return true.
            if ((Object) this == obj)
            {
                return true;
            }

            // If parameter cannot be cast to Security AspUser return false.
            if (!(obj is AspNetUser))
            {
                return false;
            }

            AspNetUser aspUser = (AspNetUser) obj;

            // Return true if the fields match:
            return Equals(aspUser);
        }

        protected bool Equals(AspNetUser other)
        {
            // Ordinal, case-sensitive comparison, unlike the case-insensitive role name matching.
            return UserName == other.UserName;
        }

        public override int GetHashCode()
        {
            // Throws when UserName is null; changing UserName after insertion into a hash set
            // loses the entry.
            return UserName.GetHashCode();
        }
        #endregion

        #region Navigation Property Specific
        public virtual ICollection<AspNetRole> AspNetRoles { get; set; }

        public bool IsInRole(Role role)
        {
            // Matches role names exactly and case-sensitively against the enum description; a null
            // AspNetRoles throws.
            return AspNetRoles.Select(r => r.Name).Contains(role.GetDescription());
        }

        /// <summary>
        /// Notifications a user is subscribed to
        /// </summary>
        [NotMapped]
        public virtual ICollection<UserNotificationSubscription> UserNotificationSubscriptions { get; set; }
        #endregion
    }
}
