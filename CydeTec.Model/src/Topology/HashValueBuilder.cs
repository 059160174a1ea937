using System;
using CydeTec.Core;

namespace CydeTec.Model.Topology
{
    /// <summary>
    /// Creates HashValue instances, either with a positive id and a non-empty hash or as the empty
    /// value.
    /// </summary>
    public static class HashValueBuilder
    {
        /// <summary>
        /// Builds a hash value for a particular resource item.
        /// </summary>
        /// <param name="id">The id to use or 0 if no id is used.</param>
        /// <param name="hash">The hash value to set.</param>
        /// <exception cref="System.ArgumentNullException">hash</exception>
        /// <returns>A new Hash value instance.</returns>
        public static HashValue Build(int id, byte[] hash)
        {
            // Build needs an id greater than zero, even though its parameter doc mentions passing
            // 0.
            Guard.ArgumentNotGreaterThanZero(id, "id");
            Guard.ArgumentNullOrEmpty(hash, "hash");

           return new HashValue
                   {
                       Id = id,
                       Hash = hash,
                   };
        }

        /// <summary>
        /// Builds a hash value that contains no ID and a zero-filled hash.
        /// </summary>
        /// <value>
        /// The empty.
        /// </value>
        public static HashValue Empty
        {
            // A new instance is returned on every call, so a caller can change it without
            // affecting anyone else.
            get
            {
                var hash = new HashValue();
                hash.Id = 0;
                // The hash is 32 zero bytes.
                hash.Hash = new byte[32];
                return hash;
            }
        }
    }
}
