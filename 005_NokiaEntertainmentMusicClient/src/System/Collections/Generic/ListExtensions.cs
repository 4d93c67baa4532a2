/*
 * List helpers for a random pick by index, first-per-key filtering, and appending or replacing
 * contents from another list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Collections.Generic
{
    public static class ListExtensions
    {
        private static readonly Random Random = new Random();

        public static T RandomSingleOrDefault<T>(this IList<T> list)
        {
            var count = list.Count;
            if (count != 0)
            {
                // An empty list gives default(T); otherwise each index from 0 to Count-1 is
                // equally likely.
                return list.ElementAt(Random.Next(count));
            }

            return default(T);
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> knownKeys = new HashSet<TKey>();
            // Lazy, and each enumeration starts with its own key set; the first element per key is
            // kept.
            foreach (TSource element in source)
            {
                if (knownKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// For a List&lt;T&gt; receiver the compiler picks List's own AddRange instance method over
        /// this one. A null or empty range adds nothing.
        /// </summary>
        public static void AddRange<T>(this IList<T> list, IList<T> range)
        {
            if (range != null && range.Count > 0)
            {
                foreach (T item in range)
                {
                    list.Add(item);
                }
            }
        }

        public static void ReplaceWith<T>(this IList<T> list, IList<T> range)
        {
            // Passing the list as its own range leaves it empty, because the clear runs first.
            list.Clear();
            AddRange(list, range);
        }
    }
}
