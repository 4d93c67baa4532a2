namespace GarvaTo.ViewModels.Taste
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Random picks and grid alignment for the favourites tile grid, where big tiles (2 x 2) start
    /// on even coordinates.
    /// </summary>
    internal static class FavouritesGridExtensions
    {
        private static readonly Random Generator = new Random();

        /// <summary>
        /// Rounds down to a multiple of <paramref name="multiple"/> (5 with 2 gives 4).
        /// </summary>
        public static int MultipleRound(this int value, int multiple)
        {
            return value - (value % multiple);
        }

        /// <summary>
        /// Picks an element at random; the default value for an empty sequence.
        /// </summary>
        public static T Random<T>(this IEnumerable<T> source)
        {
            T[] items = source.ToArray();
            lock (Generator)
            {
                return items.Length == 0 ? default(T) : items[Generator.Next(items.Length)];
            }
        }

        /// <summary>
        /// Picks at random one of the coordinates whose column and row are both multiples of
        /// <paramref name="multiple"/>; null when there is none.
        /// </summary>
        public static Tuple<int, int> Random(this IEnumerable<Tuple<int, int>> coordinates, int multiple)
        {
            return coordinates.Where(c => c.Item1 % multiple == 0 && c.Item2 % multiple == 0).Random();
        }
    }
}
