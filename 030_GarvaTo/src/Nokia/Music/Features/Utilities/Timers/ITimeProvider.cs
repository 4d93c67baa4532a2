using System;

namespace Nokia.Music.Features.Utilities.Timers
{
    /// <summary>
    /// Offset is writable so ServerTime can store the server-minus-local difference.
    /// </summary>
    public partial interface ITimeProvider
    {
        // UtcNow and Offset are declared in ITimeProvider.CurrentTime.cs.
        void ToUTCNow();
    }
}
