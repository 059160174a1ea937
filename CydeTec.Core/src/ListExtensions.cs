/*
 * Splits a list lazily into consecutive chunks; five items with size 2 give chunks of 2, 2 and 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTec.Core
{
    public static class ListExtensions
    {
        public static IEnumerable<IEnumerable<T>> Chunk<T>(this IList<T> source, Int32 chunkSize)
        {
            // Because this is an iterator, the check runs on first enumeration, not at the call.
            Guard.ArgumentNotGreaterThanZero(chunkSize, "chunkSize");

            while (source.Any())
            {
                yield return source.Take(chunkSize);
                source = source.Skip(chunkSize).ToList();
            }
        }
    }
}
