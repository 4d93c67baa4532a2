using System;
using System.Collections.Generic;
using System.Linq;

namespace GarvaTo.Features.Extensions
{
    /// <summary>
    /// Null-tolerant LINQ helpers: a null sequence has no elements.
    /// </summary>
    public static class EnumerableExtensions
    {
        public static bool AnySafe<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }

        public static bool AnySafe<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source != null && source.Any(predicate);
        }

        /// <summary>
        /// The elements in a random order.
        /// </summary>
        public static IList<T> Randomise<T>(this IEnumerable<T> source)
        {
            var random = new Random();
            return source.OrderBy(item => random.Next()).ToList();
        }

        /// <summary>
        /// Projects the elements; an empty sequence for a null one.
        /// </summary>
        public static IEnumerable<TResult> SelectSafe<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
        {
            return source == null ? Enumerable.Empty<TResult>() : source.Select(selector);
        }
    }
}
