using System;

namespace Nokia.Music.Features.Utilities.Timers
{
    /// <summary>
    /// An interface that defines a class for repeated events in time.
    /// </summary>
    public interface ITimedEvent : IDisposable
    {

        /// <summary>
        /// Start the timed event.
        /// </summary>
        /// <param name="interval">How often the event should be called. Also affects the first trigger of the 'event'</param>
        /// <param name="callback">Callback function to call</param>
        /// <param name="looping">True to keep the ITimedEvent going after the first call; false otherwise</param>
        void Start(TimeSpan interval, Action callback, bool looping = false);

        /// <summary>
        /// Stop the timed event before it disposes itself.
        /// </summary>
        void Stop();
    }
}
