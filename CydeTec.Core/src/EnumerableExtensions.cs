/*
 * Sequence helpers: MaxBy walks the source once, projecting each element and keeping the one with
 * the greatest key, and ForEach runs an action on every element in enumeration order.
 */
using System;
using System.Collections.Generic;

namespace CydeTec.Core
{
    public static class EnumerableExtensions
    {
        public static TSource MaxBy<TSource, TKey>(
                this IEnumerable<TSource> source,
                Func<TSource, TKey> selector) =>
            MaxBy(source, selector, Comparer<TKey>.Default);


        // Overload to allow an alternative comparer to be specified.
        public static TSource MaxBy<TSource, TKey>(
                this IEnumerable<TSource> source,
                Func<TSource, TKey> selector,
                IComparer<TKey> comparer)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (selector == null) throw new ArgumentNullException("selector");
            if (comparer == null) throw new ArgumentNullException("comparer");
            using (IEnumerator<TSource> sourceIterator = source.GetEnumerator())
            {
                // An empty sequence has no maximum, so it throws instead of returning a default.
                if (!sourceIterator.MoveNext())
                {
                    throw new InvalidOperationException("Sequence contains no elements");
                }

                TSource max = sourceIterator.Current;
                TKey maxKey = selector(max);

                while (sourceIterator.MoveNext())
                {
                    TSource candidate = sourceIterator.Current;
                    TKey candidateProjected = selector(candidate);

                    // Only a strictly greater key replaces the current maximum, so on ties the
                    // earliest element wins; keys 3, 5, 5 return the second element.
                    if (comparer.Compare(candidateProjected, maxKey) > 0)
                    {
                        max = candidate;
                        maxKey = candidateProjected;
                    }
                }

                return max;
            }
        }


        /// <summary>
        /// Runs at once, unlike deferred LINQ operators, passing each element to action in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var e in source)
                action(e);
        }
    }
}
