/*
 * Small null-tolerant helpers: read a member, run an action or async action, or compare for
 * equality, without writing the null check at each call site.
 */
using System;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// On a null object the selector is skipped and default(TProp) is returned, for example
        /// null for reference types and 0 for int.
        /// </summary>
        public static TProp NullOrValue<TObj, TProp>(this TObj obj, Func<TObj, TProp> selector)
        {
            return obj == null ? default(TProp) : selector(obj);
        }

        public static void IfNotNull<T>(this T obj, Action<T> method) where T : class
        {
            if (obj != null)
            {
                method(obj);
            }
        }

        /// <summary>
        /// When obj is null nothing is awaited and the returned task completes at once.
        /// </summary>
        public static async Task IfNotNull<T>(this T obj, Func<T, Task> method) where T : class
        {
            if (obj != null)
            {
                await method(obj);
            }
        }

        public static bool EqualsSafe<TObj>(this TObj target, TObj comparison)
        {
            // A null target counts as equal only to a null comparison, and Equals is never called
            // on null.
            return target != null ? target.Equals(comparison) : comparison == null;
        }
    }
}
