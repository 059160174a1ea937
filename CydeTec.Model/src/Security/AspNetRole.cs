using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace CydeTec.Model.Security
{
    /// <summary>
    /// Equality and hashing use Id only, while CompareTo orders by Name ignoring case, so sorting
    /// and set membership follow different keys.
    /// </summary>
    public class AspNetRole : System.IComparable<AspNetRole>
    {
        /// <summary>
        /// The default system admin role from ASP.Net.Identity
        /// </summary>        
        public const string SystemAdministrator = "System Administrator";      

        /// <summary>
        /// The System Administrator will manage the configuration of the application and deployment of the
        /// application as well as the management and configuration of the users that can use the application. They
        /// are responsible for the day-to-day maintenance of the system.
        /// </summary>
        public const string AnAdministrator = "AN Administrator";

        /// <summary>
        /// The Information Manager will manage the configuration of the data sets that the application will
        /// analyse and report on. They are responsible for the maintenance of the application in-line with policy
        /// and any ongoing updates to the application and its configuration.
        /// </summary>
        public const string InformationManager = "Information Manager";

        /// <summary>
        /// The Reviewer can view the results of the analysis of the data and
        /// view any reports available.
        /// </summary>
        public const string Reviewer = "Reviewer";

        /// <summary>
        /// Asp.Net Navigation Role class
        /// </summary>
        public AspNetRole()
        {
            // Starts with an empty set so the navigation collection is never null on a new
            // instance.
            AspNetUsers = new HashSet<AspNetUser>();
        }

        public string Id { get; set; }

        /// <summary>
        /// Name of the role
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Not persisted; RoleBuilder fills it from the name, so a role loaded any other way keeps
        /// the enum default.
        /// </summary>
        [NotMapped]
        public Role Role { get; set; }

        public virtual ICollection<AspNetUser> AspNetUsers { get; set; }

        public override int GetHashCode()
        {
            // Id must be set before the role goes into a hash set, or this throws.
            return Id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is AspNetRole && Equals(obj as AspNetRole);
        }

        public bool Equals(AspNetRole other)
        {
            // Throws when other is null; Equals(object) reaches here only after the type check.
            return Id.Equals(other.Id);
        }

        public override string ToString()
        {
            return string.Format("Id: {0}; Name: {1}", Id, Name);
        }

        public int CompareTo(AspNetRole other)
        {
            // Case-insensitive, so "reviewer" and "Reviewer" sort as equal even when their Ids
            // differ.
            return string.Compare(Name, other.Name, true);
        }
    }
}
