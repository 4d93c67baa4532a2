using System;
using System.Runtime.Versioning;

namespace GarvaTo.Features.Utilities.Timers
{
    /// <summary>
    /// Describes a mechanism that calls functions after a timed interval.
    /// </summary>
    public interface ITimedEvent : IDisposable
    {
        /// <summary>
        /// Starts the timer instance.
        /// </summary>
        /// <param name="interval">The time the event timer will be called after the object is started.</param>
        /// <param name="looping">If true, the event should repeat after the supplied interval.</param>
        void Start(TimeSpan interval, Action callback, bool looping = false);

        /// <summary>
        /// Stops the timer instance.
        /// </summary>
        void Stop();
    }
}
