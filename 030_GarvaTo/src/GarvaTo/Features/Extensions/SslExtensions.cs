/*
 * True when the given time is 25 hours or more from the device's UTC clock, in either direction.
 */
using System;

namespace GarvaTo.Features.Extensions;

[Obsolete("This should be refactor after changes in error handling.")]
public static class SslExtensions
{
    public static bool IsCurrentDateIncorrect(this DateTime serverDateTime)
    {
        return Math.Abs(DateTime.UtcNow.Subtract(serverDateTime).TotalHours) >= 25;
    }
}
