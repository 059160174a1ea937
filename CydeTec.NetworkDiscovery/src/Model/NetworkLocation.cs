/*
 * Models a server entry from the input list and, through the Share subclass, each share found on
 * it, including an smb URI form of the UNC path.
 */
using System;
using System.Collections.Generic;
using CydeTec.NetworkDiscovery.Model;

namespace CydeTec.NetworkDiscovery.Model
{
    public class NetworkLocation
    {
        public IEnumerable<Share> Shares { get; set; } = new List<Share>();

        public NetworkLocation()
        {
        }

        public NetworkLocation(string location)
        {
            Location = location;
        }

        public string UncPath { get; set; }

        public string Location { get; set; }

        /// <summary>
        /// Yields null instead of throwing when Location is null.
        /// </summary>
        public string NormalizedLocation => Location?.Trim();

        public Uri SmbUri => GetSmbUri();

        private Uri GetSmbUri()
        {
            return new Uri(UncPath.Replace(@"\\", "smb://").Replace(@"\", "/"));
        }
    }

    /// <summary>
    /// Each constructor sets either the NFS flag or the local path, leaving the other at its
    /// default; HasAccess starts false.
    /// </summary>
    public class Share : NetworkLocation
    {
        public Share(string uncPath, bool isNfs)
        {
            UncPath = uncPath;
            IsNfsShare = isNfs;
        }

        public Share(string uncPath, string localPath)
        {
            UncPath = uncPath;
            LocalPath = localPath;
        }

        public string LocalPath { get; set; }

        public bool IsNfsShare { get; set; }

        public bool HasAccess { get; set; }
    }
}
