/*
 * Entity for the StorageTier table: a named tier with a per-item cost, a default flag and a
 * display colour, plus the containers assigned to it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CydeTec.Model.Data.DbModel
{
    [Table("StorageTier")]
    public class DbStorageTier
    {
        /// <summary>
        /// Starts with an empty list so containers can be added to a new tier at once.
        /// </summary>
        public DbStorageTier()
        {
            ContainerInfoes = new List<DbContainerInfo>();
        }

        /// <summary>
        /// Unlike DbContainerInfo.rid, this key has no DatabaseGenerated(None), so the mapping's
        /// default key generation applies.
        /// </summary>
        [Key]
        public int stid { get; set; }

        public string Name { get; set; }
        public decimal ItemCost { get; set; }
        public bool IsDefault { get; set; }

        public string Color { get; set; }
        public virtual ICollection<DbContainerInfo> ContainerInfoes { get; set; }
    }
}
