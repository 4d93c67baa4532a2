/*
 * Adds a string extension that strips a leading prefix, compared ordinally with or without case.
 */
using System;

namespace Nokia.Music.Features.Utilities.Strings
{
    public static class StringExtensions
    {
        public static string RemovePrefix(this string inputString, string prefixString, bool ignoreCase)
        {
            if (inputString != null)
            {
                // The prefix is removed only if the input is strictly longer, so "ab" with prefix
                // "ab" stays "ab". Null input is returned as null.
                if (inputString.StartsWith(prefixString, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) && inputString.Length > prefixString.Length)
                {
                    inputString = inputString.Remove(0, prefixString.Length);
                }
            }
            return inputString;
        }
    }
}
