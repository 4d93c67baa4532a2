/*
 * Lowercases with the invariant culture, and returns null for a null string instead of failing on
 * the call.
 */
using System;

namespace Nokia.Music.Private
{
    internal static class StringExtender
    {
        internal static string SafeToLowerInvariant(this string value)
        {
            if (value != null)
            {
                return value.ToLowerInvariant();
            }
            else
            {
                return null;
            }
        }
    }
}
