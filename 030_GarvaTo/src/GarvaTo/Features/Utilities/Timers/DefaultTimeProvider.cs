using System;

namespace GarvaTo.Features.Utilities.Timers
{
    /// <summary>
    /// Default time provider, will return current UTC time with an offset
    /// </summary>
    internal sealed class DefaultTimeProvider : ITimeProvider
    {
        public TimeSpan Offset { get; set; }

        public DateTime UtcNow
        {
            // Offset is added to local UTC; a positive offset moves time ahead.
            get { return DateTime.UtcNow.Add(Offset); }
        }
    }
}
