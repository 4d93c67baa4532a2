/*
 * Small helpers: Apply runs an action on each element in enumeration order, and IsAssignableFrom
 * lets Type callers use TypeInfo's assignability check.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Nokia.Entertainment.Music.Client.PubSub
{
    internal static class ExtensionMethods
    {
        public static void Apply<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            foreach (T item in enumerable)
            {
                action(item);
            }
        }

        public static bool IsAssignableFrom(this Type target, Type type)
        {
            return target.GetTypeInfo().IsAssignableFrom(type.GetTypeInfo());
        }

    }
}
