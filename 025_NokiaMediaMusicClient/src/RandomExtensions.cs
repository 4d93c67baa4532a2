using System;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient
{
    public static class RandomExtensions
    {
        private static readonly Random Generator = new Random();

        /// <summary>
        /// One item of the list picked at random; the type's default for an empty list.
        /// </summary>
        public static T Random<T>(this IList<T> items)
        {
            if (items == null || items.Count == 0)
            {
                return default(T);
            }

            lock (Generator)
            {
                return items[Generator.Next(items.Count)];
            }
        }
    }
}
