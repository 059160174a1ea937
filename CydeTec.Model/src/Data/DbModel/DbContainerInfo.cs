/*
 * Entity for the ContainerInfo table: a container with a display name and an aggregate size, with
 * optional links to a storage tier and a credential. It satisfies ISecurable by returning rid as
 * Id and UiName as Name.
 */
using CydeTec.Model.CredentialManagement;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CydeTec.Model.Data.DbModel
{
    [Table("ContainerInfo")]
    public class DbContainerInfo : ISecurable
    {
        /// <summary>
        /// The database does not generate this key, so the code must set rid on each new row before
        /// it is saved.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int rid { get; set; }

        public string UiName { get; set; }
        public int? StorageTierId { get; set; }
        public DbStorageTier StorageTier { get; set; }

        public int? CredentialId { get; set; }
        public long AggregateSize { get; set; }

        #region Navigations

        public virtual DbCredential Credential { get; set; }

        #endregion

        public int Id => rid;
        public string Name => UiName;
    }
}
