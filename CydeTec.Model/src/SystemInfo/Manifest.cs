/*
 * Describes one system instance (id, name, database version, and master and remote-agent flags)
 * stamped with a creation time. Equality and hashing use SystemId only. CanImport decides whether
 * another system's manifest may be imported into this one.
 */
using CydeTec.Core;
using CydeTec.Core.StringUtils;
using System;

namespace CydeTec.Model.SystemInfo
{
  public class Manifest
  {
    public Manifest() { }
    /// <summary>
    /// Both systemId and databaseVersion pass through guards, while systemName does not. Timestamp
    /// comes from SystemTime.UtcNow rather than DateTime, so it follows whatever clock SystemTime
    /// supplies.
    /// </summary>
    public Manifest(Guid systemId, string systemName, string databaseVersion, bool isMaster, bool isRemoteAgent)
    {
      Guard.ArgumentEmpty(systemId, "systemId");
      Guard.ArgumentNullOrEmpty(databaseVersion, "databaseVersion");

      this.SystemId = systemId;
      this.SystemName = systemName;
      this.DatabaseVersion = databaseVersion;
      this.IsMaster = isMaster;
      this.IsRemoteAgent = isRemoteAgent;
      this.Timestamp = SystemTime.UtcNow;
    }
    public Guid SystemId { get; set; }
    public String SystemName { get; set; }
    public string DatabaseVersion { get; set; }
    public bool IsMaster { get; set; }
    public bool IsRemoteAgent { get; set; }
    public DateTime Timestamp { get; set; }

    /// <summary>
    /// Import requires all three conditions: the remote is not a master, its database version
    /// string matches exactly, and it is a different system. A manifest never imports itself.
    /// </summary>
    public bool CanImport(Manifest remoteManifest)
    {
      return !remoteManifest.IsMaster &&
              this.DatabaseVersion == remoteManifest.DatabaseVersion &&
              this.SystemId != remoteManifest.SystemId;
    }
    public override bool Equals(object other)
    {
      return other is Manifest && this.Equals(other as Manifest);
    }
    public bool Equals(Manifest other)
    {
      return (other != null) && (this.SystemId == other.SystemId);
    }

    public override int GetHashCode()
    {
      return (this.SystemId.GetHashCode());
    }

    /// <summary>
    /// The doubled braces print as literal braces when FormatWith formats like string.Format.
    /// </summary>
    public override string ToString()
    {
      return "Manifest: {{ Is Master: {0}, Database Version: '{1}', System ID: '{2}' }}".FormatWith(
        this.IsMaster,
        this.DatabaseVersion,
        this.SystemId);
    }
  }
}
