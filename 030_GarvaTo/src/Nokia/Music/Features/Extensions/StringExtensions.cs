/*
 * Compares two strings without failing on null, ignoring case by default. Two nulls are equal, and
 * null never equals a non-null string.
 */
using System;

namespace Nokia.Music.Features.Extensions
{
    public static class StringExtensions
    {
        public static bool EqualsSafe(this string target, string comparison, StringComparison options = StringComparison.OrdinalIgnoreCase)
        {
            return target != null ? target.Equals(comparison, options) : comparison == null;
        }
    }
}
