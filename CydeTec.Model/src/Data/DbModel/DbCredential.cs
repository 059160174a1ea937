/*
 * Entity for the Credential table. It holds an alias, a description, a user name, a password and
 * an optional certificate for one credential. It also links to the containers that use it and to
 * an optional one-to-one location row. The StringLength attributes cap the column sizes.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CydeTec.Model.CredentialManagement;

namespace CydeTec.Model.Data.DbModel
{
    [Table("Credential")]
    public class DbCredential
    {
        /// <summary>
        /// The collection starts as an empty HashSet, so adding containers to a new credential does
        /// not hit a null collection.
        /// </summary>
        public DbCredential()
        {
            ContainerInfoes = new HashSet<DbContainerInfo>();
            CyberArkLocation = null;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the collection setup still runs before
        /// Id and Alias are set.
        /// </summary>
        public DbCredential(int id, string alias) : this()
        {
            Id = id;
            Alias = alias;
        }


        public int Id { get; set; }

        [StringLength(50)]
        public string Alias { get; set; }

        [StringLength(256)]
        public string Description { get; set; }

        [StringLength(255)]
        public string UserName { get; set; }

        [StringLength(1024)]
        public string Password { get; set; }

        public byte[] Certificate { get; set; }
        /// <summary>
        /// Nullable, so the verification state can be unknown as well as true or false.
        /// </summary>
        public bool? IsCertificateVerified { get; set; }
        public virtual ICollection<DbContainerInfo> ContainerInfoes { get; set; }
        public virtual DbCyberArkLocation CyberArkLocation { get; set; }
        public int CredentialTypeId { get; set; }
    }
}
