/*
 * Entity for a credential's vault location, made up of safe, folder and object names with length
 * limits.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CydeTec.Model.Data.DbModel
{
    [Table("CredentialCyberArkLocation")]
    public class DbCyberArkLocation
    {
        /// <summary>
        /// Id is both the key and the foreign key to Credential and is never generated, so each row
        /// shares its credential's Id: zero or one row per credential.
        /// </summary>
        [Key]
        [ForeignKey("Credential")]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]

        public int Id { get; set; }

        [StringLength(27)]
        public string Safe { get; set; }

        [StringLength(168)]
        public string Folder { get; set; }

        [StringLength(150)]
        public string Object { get; set; }
        public virtual DbCredential Credential { get; set; }
    }
}
