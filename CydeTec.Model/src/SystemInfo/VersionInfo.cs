/*
 * Entity Framework mapping of the VersionInfo table, keyed on viid, with an optional upgrade date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace CydeTec.Model.SystemInfo
{
  [Table("VersionInfo")]
  public class VersionInfo
  {
    [StringLength(50)]
    public string Version { get; set; }
    public DateTime? UpgradeDate { get; set; }
    [Key]
    public int viid { get; set; }
  }
}
