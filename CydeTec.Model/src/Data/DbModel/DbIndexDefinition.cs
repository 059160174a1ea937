/*
 * Entity mapped to the IndexDefinition table and keyed by idid, which Id also returns. Name is
 * required and holds at most 200 characters.
 */
using CydeTec.Model.CredentialManagement;
using CydeTec.Model.SystemInfo;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CydeTec.Model.Data.DbModel
{
    [Table("IndexDefinition")]
    public class DbIndexDefinition : ISecurable
    {
        [Key]
        public int idid { get; set; }

        public int Id => idid;

        [Required, StringLength(200)]
        public string Name { get; set; }

        public int EntryPointRid { get; set; }

        public DateTime DateModified { get; set; }

        public int? templateId { get; set; }

        public bool HasParent { get; set; }
        
        public DateTime? LastExportDate { get; set; }

        public DateTime? LastImportDate { get; set; }

        public int LastExportMajorVersion { get; set; }

        public int LastExportMinorVersion { get; set; }

        /// <summary>
        /// Virtual so Entity Framework can load the related container lazily when proxies are
        /// enabled.
        /// </summary>
        public virtual ContainerInfo ContainerInfo { get; set; }
    }
}
