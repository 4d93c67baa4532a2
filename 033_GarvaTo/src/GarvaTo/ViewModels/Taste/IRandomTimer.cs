using System;

namespace GarvaTo.ViewModels.Taste
{
    /// <summary>
    /// Public API for a RandomTimer, which can be used to schedule events that happen at random intervals.
    /// </summary>
    public interface IRandomTimer
    {
        /// <summary>
        /// Event that is fired when the interval has elapsed.
        /// </summary>
        event EventHandler Fired;

        /// <summary>
        /// Starts the RandomTimer with the specified average amount of time and deviation from that average.
        /// </summary>
        /// <param name="average">The average amount of time (in milliseconds) between events.</param>
        /// <param name="deviation">The maximum deviation from that average.</param>
        void Start(int average, int deviation);

        /// <summary>
        /// Stops the RandomTimer from firing.
        /// </summary>
        void Stop();

        /// <summary>
        /// Resume firing the RandomTimer.
        /// </summary>
        void Resume();
    }
}
