/*
 * Entity Framework mapping of the RemoteAgent table. raid is the key, and Name and DatabaseVersion
 * are required with length limits. The parameterized constructor guards its arguments; the
 * parameterless one creates an empty ContainerInfoes set.
 */
using CydeTec.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace CydeTec.Model.SystemInfo
{
  [Table("RemoteAgent")]
  public class RemoteAgent
  {
    public RemoteAgent(int id, Guid systemId, string name, string databaseVersion)
    {
      // id must be above zero, and name and databaseVersion must be non-empty.
      Guard.ArgumentNotGreaterThanZero(id, "id");
      Guard.ArgumentEmpty(systemId, "systemId");
      Guard.ArgumentNullOrEmpty(name, "name");
      Guard.ArgumentNullOrEmpty(databaseVersion, "databaseVersion");

      this.raid = id;
      this.SystemId = systemId;
      this.Name = name;
      DatabaseVersion = databaseVersion;

    }

    public RemoteAgent()
    {
      // Starting with an empty set lets callers add ContainerInfo items without a null check.
      ContainerInfoes = new HashSet<ContainerInfo>();
    }
    [Key]
    public int raid { get; set; }
    public Guid SystemId { get; set; }
    [Required]
    [StringLength(100)]
    public string Name { get; set; }
    [Required]
    [StringLength(50)]
    public string DatabaseVersion { get; set; }

    public virtual ICollection<ContainerInfo> ContainerInfoes { get; set; }
  }
}
