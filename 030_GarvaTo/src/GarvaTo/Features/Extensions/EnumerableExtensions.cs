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
    }
}
