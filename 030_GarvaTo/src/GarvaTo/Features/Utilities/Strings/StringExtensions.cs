/*
 * Strips a leading prefix, compared ordinally or ordinally ignoring case, only when the input is
 * strictly longer than the prefix; with ignoreCase, Track with prefix track stays Track, TrackOne
 * becomes One, and a null input comes back as null.
 */
using System;

namespace GarvaTo.Features.Utilities.Strings
{
    public static class StringExtensions
    {
        public static string RemovePrefix(this string inputString, string prefixString, bool ignoreCase)
        {
            if (inputString == null)
            {
                return inputString;
            }

            var compareType = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            if (inputString.StartsWith(prefixString, compareType) && inputString.Length > prefixString.Length)
            {
                inputString = inputString.Remove(0, prefixString.Length);
            }

            return inputString;
        }
    }
}
