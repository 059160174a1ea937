/*
 * Holds one resource found during a skim, together with its own counts and cached pieces of its
 * URL. File, container and size counts can be set outright or raised atomically through the
 * Increment methods, so several threads can add to the same resource. The aggregate totals are
 * plain properties that those methods never touch. Every URL-derived property calls SplitUrl
 * first. SplitUrl reparses through UriUtilities.ParseUri only when the resource URL's hash code
 * differs from the one it last parsed, so reads follow URL changes without reparsing each time.
 */
using System;
using System.Diagnostics;
using System.Threading;
using CydeTec.ConnectorsFramework;
using CydeTec.ConnectorsFramework.Utilities;

namespace CydeTec.Model.Skim
{
    /// <summary>
    /// The debugger shows each instance by its resource URL instead of the type name.
    /// </summary>
    [DebuggerDisplay("Url: {Resource.ResourceUrl}")]
    public class SkimResource : IResourceStatistics
    {
        /// <summary>
        /// These counters are fields rather than auto-properties because Interlocked.Add needs a
        /// ref to a field, and a property cannot be passed by ref.
        /// </summary>
        private long _fileSize = 0;
        private int _fileCount = 0;
        private int _containerCount = 0;

        /// <summary>
        /// A 32-byte array allocated for each instance; it holds zeros until something writes into
        /// it.
        /// </summary>
        public byte[] Hash = new byte[32];

        private string _uriProtocol;
        private string _uriDomain;
        private string _uriServer;
        private string _uriPath;
        private string _uriParentPath;
        private string _nameNoExt;
        private string _nameEncoded;
        private string _extension;

        /// <summary>
        /// Defaults to the UTC time at which the instance was constructed.
        /// </summary>
        private DateTime _lastSkimDate = DateTime.UtcNow;
        /// <summary>
        /// -1 stands for "nothing parsed yet". SplitUrl compares this value with the URL's current
        /// hash code to decide whether to reparse.
        /// </summary>
        private int _resUriHash = -1;

        /// <summary>
        /// Only stores the arguments. The URL is not parsed until a URL property is first read.
        /// </summary>
        public SkimResource(IResource resource, string connectorName, string connectorVersion, bool skimIdFlag)
        {
            Resource = resource;
            ConnectorName = connectorName;
            ConnectorVersion = connectorVersion;
            SkimIdFlag = skimIdFlag;
        }

        public IResource Resource { get; }

        public bool SkimIdFlag { get; set; }
        public string ConnectorName { get; }
        public string ConnectorVersion { get; }

        public DateTime LastSkimDate
        {
            get { return _lastSkimDate; }
            set { _lastSkimDate = value; }
        }

        public bool IgnoreDescendants { get; set; }

        /// <summary>
        /// Repo data cache version (DB version). Set during skim and used 
        /// during adding objects to repo.
        /// </summary>
        public string RepoVersion { get; set; }

        public int ContainerCount
        {
            get { return _containerCount; }
            set { _containerCount = value; }
        }

        public int FileCount
        {
            get { return _fileCount; }
            set { _fileCount = value; }
        }

        public long FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }

        /// <summary>
        /// The Increment methods never update these, so callers set them directly.
        /// </summary>
        public int AggregateContainerCount { get; set; }
        public int AggregateFileCount { get; set; }
        public long AggregateSize { get; set; }

        public string UriProtocol
        {
            get
            {
                SplitUrl();
                return _uriProtocol;
            }
        }

        public string UriDomain
        {
            get
            {
                SplitUrl();
                return _uriDomain;
            }
        }

        public string UriServer
        {
            get
            {
                SplitUrl();
                return _uriServer;
            }
        }

        public string UriPath
        {
            get
            {
                SplitUrl();
                return _uriPath;
            }
        }

        public string UriParentPath
        {
            get
            {
                SplitUrl();
                return _uriParentPath;
            }
        }

        /// <summary>
        /// Read from the URL on every call and never cached, so it bypasses SplitUrl.
        /// </summary>
        public int UriPort
        {
            get { return Resource.ResourceUrl.Port; }
        }

        public string LocalNameUnencodedWithoutExtension
        {
            get
            {
                SplitUrl();
                return _nameNoExt;
            }
        }

        public string LocalNameEncodedWithExtension
        {
            get
            {
                SplitUrl();
                return _nameEncoded;
            }
        }

        public string Extension
        {
            get
            {
                SplitUrl();
                return _extension;
            }
        }

        public bool IsFolder
        {
            get { return Resource.IsFolder; }
        }

        public IResourceType Type
        {
            get { return Resource.Type; }
        }

        /// <summary>
        /// Interlocked makes the read-add-write a single atomic step, so concurrent increments are
        /// not lost. A negative value subtracts.
        /// </summary>
        public void IncrementFileSize(long incrementBy)
        {
            Interlocked.Add(ref _fileSize, incrementBy);
        }

        public void IncrementFileCount(int incrementBy = 1)
        {
            Interlocked.Add(ref _fileCount, incrementBy);
        }

        public void IncrementContainerCount(int incrementBy = 1)
        {
            Interlocked.Add(ref _containerCount, incrementBy);
        }

        /// <summary>
        /// Assigns local variables if the Resource's URI has changed.
        /// </summary>
        private void SplitUrl()
        {
            // The hash is computed on every property read. Comparing hash codes avoids reparsing
            // when the URL is unchanged.
            var newUrlHash = Resource.ResourceUrl.GetHashCode();

            if (_resUriHash != newUrlHash)
            {
                CydeTec.ConnectorsFramework.UriDetails uriDetails;
                // ParseUri receives the whole Resource, not just its URL, and fills one struct
                // from which all eight cached fields are copied.
                UriUtilities.ParseUri(Resource, out uriDetails);

                _uriServer = uriDetails.UriServer;
                _uriProtocol = uriDetails.UriProtocol;
                _uriDomain = uriDetails.UriDomain;
                _uriPath = uriDetails.UriPath;
                _uriParentPath = uriDetails.UriParentPath;
                _nameNoExt = uriDetails.NameNoExt;
                _nameEncoded = uriDetails.NameEncoded;
                _extension = uriDetails.Extension;

                // The hash is stored only after every field is assigned, so an exception thrown by
                // ParseUri leaves the old hash in place and the next read retries.
                _resUriHash = newUrlHash;
            }
        }
    }

    public class SkimTypeParams
    {
        public const String ServersAndShares = "light";
        public const String ServersSharesAndFoldersWithSize = "lightwithfolders";
    }
}
