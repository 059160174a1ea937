using System;

namespace CydeTec.Model.Data
{
    /// <summary>
    /// Cache from strings to database ids.
    /// </summary>
    public interface ILookupCache : IDisposable
    {
        /// <summary>
        /// Gets the identifier cached for the specified string value.
        /// </summary>
        /// <param name="stringVal">The string value.</param>
        int this[string stringVal] { get; }

        /// <summary>
        /// Gets the cache count.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Adds the cache entry.
        /// </summary>
        /// <param name="id">The database identifier.</param>
        /// <param name="stringVal">The string value.</param>
        int AddCacheEntry(int id, string stringVal);

        /// <summary>
        /// Gets the identifier for the specified string value.
        /// </summary>
        /// <param name="stringVal">The string value.</param>
        int GetId(string stringVal);

        /// <summary>
        /// Determines whether the cache contains the specified string value.
        /// </summary>
        /// <param name="stringVal">The string value.</param>
        bool Contains(string stringVal);

        /// <summary>
        /// Clears all entries.
        /// </summary>
        void ResetCache();
    }
}
