using System;

namespace CydeTec.Model.Data
{
    /// <summary>
    /// Cache from database ids to strings; the indexer returns null when an id is not cached.
    /// </summary>
    public interface ILookupByIdCache : IDisposable
    {
        /// <summary>
        /// Gets the <see cref="System.String"/> with the specified database identifier.
        /// </summary>
        /// <value>
        /// The <see cref="System.String"/>.
        /// </value>
        /// <param name="dbId">The database identifier.</param>
        /// <returns>String if cached, otherwise null</returns>
        string this[int dbId] { get; }

        /// <summary>
        /// Gets the cache count.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        int Count { get; }

        /// <summary>
        /// Adds the cache entry.
        /// </summary>
        /// <param name="id">The database identifier.</param>
        /// <param name="stringVal">The string value.</param>
        string AddCacheEntry(int id, string stringVal);

        /// <summary>
        /// Gets the cache value.
        /// </summary>
        /// <param name="dbId">The location id.</param>
        string GetValue(int dbId);

        /// <summary>
        /// Contains the specified database identifier.
        /// </summary>
        /// <param name="dbId">The database identifier.</param>
        /// <returns></returns>
        bool Contains(int dbId);

        /// <summary>
        /// Clears all entries.
        /// </summary>
        void ResetCache();
    }
}
