using System;

namespace Nokia.Music.Features.Utilities.Timers
{
    /// <summary>
    /// Offset is writable so ServerTime can store the server-minus-local difference.
    /// </summary>
    public interface ITimeProvider
    {
        TimeSpan Offset { get; set; }
        DateTime UtcNow { get; }

        void ToUTCNow();
    }
}
