/*
 * Supplies the current UTC time along with a settable time offset.
 */
using System;

namespace GarvaTo.Features.Utilities.Timers
{
    public interface ITimeProvider
    {
        TimeSpan Offset { get; set; }

        DateTime UtcNow { get; }
    }
}
