using System;
using System.Collections.Generic;

namespace Nokia.Media.AudioAgent.Core.Extensions
{
    public static class SequenceExtensions
    {
        /// <summary>
        /// The latest run of matching items whose keys don't repeat: walks back from the end over the items that
        /// match, stops at the first key already taken, and gives the run in its original order (e.g. the tracks
        /// of a mix's last pass through its history).
        /// </summary>
        public static IEnumerable<T> TailWhileDistinct<T, TKey>(this IEnumerable<T> source, Func<T, bool> predicate, Func<T, TKey> keySelector)
        {
            var items = new List<T>(source);
            var seen = new HashSet<TKey>();
            var tail = new List<T>();
            for (int i = items.Count - 1; i >= 0; i--)
            {
                var item = items[i];
                if (!predicate(item))
                {
                    continue;
                }

                if (!seen.Add(keySelector(item)))
                {
                    break;
                }

                tail.Add(item);
            }

            tail.Reverse();
            return tail;
        }
    }
}
