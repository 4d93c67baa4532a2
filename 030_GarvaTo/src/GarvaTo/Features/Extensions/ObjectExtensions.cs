/*
 * Null-tolerant helpers that run a selector or action only on a non-null object and compare values
 * that may be null.
 */
using System;
using System.Threading.Tasks;

namespace GarvaTo.Features.Extensions;

public static class ObjectExtensions
{
    /// <summary>
    /// A null object yields default(TProp), for example 0 for int, and the selector is not called.
    /// </summary>
    public static TProp NullOrValue<TObj, TProp>(this TObj obj, Func<TObj, TProp> selector)
    {
        return obj == null ? default(TProp) : selector.Invoke(obj);
    }

    public static void IfNotNull<T>(this T obj, Action<T> method) where T : class
    {
        if (obj != null)
        {
            method.Invoke(obj);
        }
    }

    public static async Task IfNotNull<T>(this T obj, Func<T, Task> method) where T : class
    {
        if (obj != null)
        {
            await method.Invoke(obj);
        }
    }

    /// <summary>
    /// Two nulls are equal; null against non-null is not.
    /// </summary>
    public static bool EqualsSafe<TObj>(this TObj target, TObj comparison)
    {
        if (target != null)
        {
            return target.Equals(comparison);
        }

        return comparison == null;
    }
}
