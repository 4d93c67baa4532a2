/*
 * Sequence helpers for picking a random element and for splitting a sequence into fixed-size
 * batches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Collections.Generic
{
    public static class EnumerableExtensions
    {
        private static readonly Random Random = new Random();

        public static T RandomSingleOrDefault<T>(this IEnumerable<T> enumerable)
        {
            // The sequence is enumerated twice, once to count and once to reach the chosen index;
            // an empty one yields default(T).
            var count = enumerable.Count();
            if (count != 0)
            {
                return enumerable.ElementAt(Random.Next(count));
            }

            return default(T);
        }

        /// <summary>
        /// Lazy: e.g. seven items with size 3 yield lists of 3, 3 and 1, and a negative size throws
        /// only when enumeration starts.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> collection, int batchSize)
        {
            var nextbatch = new List<T>(batchSize);

            foreach (T item in collection)
            {
                nextbatch.Add(item);
                if (nextbatch.Count == batchSize)
                {
                    yield return nextbatch;
                    nextbatch = new List<T>(batchSize);
                }
            }

            if (nextbatch.Count > 0)
                yield return nextbatch;
        }
    }
}
