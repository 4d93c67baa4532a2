/*
 * Treats a server time that differs from current UTC by 25 hours or more, either way, as a wrong
 * device clock.
 */
using System;

namespace Nokia.Music.Features.Extensions
{
    [Obsolete("This should be refactor after changes in error handling.")]
    public static class SslExtensions
    {
        public static bool IsCurrentDateIncorrect(this DateTime serverDateTime)
        {
            return Math.Abs(DateTime.UtcNow.Subtract(serverDateTime).TotalHours) >= 25;
        }
    }
}
