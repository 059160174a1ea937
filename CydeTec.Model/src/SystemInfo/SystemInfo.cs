/*
 * Entity Framework mapping of the SystemInfo table, keyed on SystemId and Name together.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace CydeTec.Model.SystemInfo
{
  [Table("SystemInfo")]
  public class SystemInfo
  {
    /// <summary>
    /// Column Order fixes the sequence of the two parts of the composite key.
    /// </summary>
    [Key]
    [Column(Order = 0)]
    public Guid SystemId { get; set; }
    [Key]
    [Column(Order = 1)]
    [StringLength(100)]
    public string Name { get; set; }
  }
}
