using CydeTec.ConnectorsFramework;
using CydeTec.Model.MetaData;
using System;
using System.Collections.Generic;
using System.Threading;

namespace CydeTec.Model.Skim
{
    /// <summary>
    /// Contract for IndexCache
    /// </summary>
    public interface IResourceCache : IDisposable
    {
        /// <summary>
        /// The lock has only a setter, so the owner supplies one lock and shares it with the cache.
        /// </summary>
        ReaderWriterLockSlim LockObject { set; }
        /// <summary>
        /// Statistics can be replaced, which lets a cloned cache report into the current skim's
        /// statistics.
        /// </summary>
        ISkimStatistics Statistics { get; set; }

        /// <summary>
        /// Tells the cache that a new processing cycle has started
        /// </summary>
        void StartProcessing();

        /// <summary>
        /// Ends the current processing cycle
        /// </summary>
        void EndProcessing();

        /// <summary>
        /// Marks a container as having been successfully updated, moving it to the skimmed index.
        /// </summary>
        /// <param name="containerId">The id from the base index of the container that has been updated</param>
        /// <param name="processArchives">True if the target can process archives, false if not</param>
        void PostSkimContainerUpdate(int containerId, bool processArchives);

        /// <summary>
        /// Adds a container to the cache - using the configured backing store
        /// </summary>
        /// <param name="resource">The container to add</param>
        void AddContainerToCache(SkimResource resource);

        /// <summary>
        /// Updates a cached container with the state of the incoming container. This does not update the state on the backing store for this container
        /// </summary>
        /// <param name="resource">The container to update in the cache</param>
        void UpdateCachedContainer(SkimResource resource);

        /// <summary>
        /// Adds a file to the cache - using the configured backing store
        /// </summary>
        /// <param name="child">The file to add</param>
        /// <param name="repositoryRules"></param>
        void AddFileToCache(SkimResource child, IEnumerable<ExtractionRule> repositoryRules);

        /// <summary>
        /// Flushes the server cache to the backing store 
        /// </summary>
        void MakeNewIndex(int entryPointId);

        /// <summary>
        /// Gets the size of the current cache
        /// </summary>
        int CacheSize { get; }

        /// <summary>
        /// Flush all resources added to the cache since last call to flush.
        /// </summary>
        void Flush();

        /// <summary>
        /// Clear all resources from the cache 
        /// </summary>
        void Clear();

        /// <summary>
        /// Clone the cache
        /// </summary>
        /// <returns>A new cache object</returns>
        IResourceCache Clone();

        /// <summary>
        /// Recalculates size totals at the server level.
        /// </summary>
        void CalcServersSize();

        /// <summary>
        /// Recalculates size totals from the given container up through its ancestors.
        /// </summary>
        void CalcAncestorsSize(int containerId);

        /// <summary>
        /// Returns the index id assigned to the resource.
        /// </summary>
        int GetResourceId(SkimResource resource);
        /// <summary>
        /// Returns nothing and takes a SkimResource, so any skim flag it reads must be written onto
        /// the passed resource.
        /// </summary>
        void GetSkimFlag(SkimResource resource);

        /// <summary>
        /// Hidden entries for one server endpoint, keyed by a sorted string with an int value.
        /// Server, protocol, domain and port all select the endpoint.
        /// </summary>
        SortedList<string, int> GetHiddenList(string server, string protocol, string domain, int port);
    }
}
