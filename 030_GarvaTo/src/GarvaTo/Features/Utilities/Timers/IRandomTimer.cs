using System;

namespace GarvaTo.Features.Utilities.Timers
{
    /// <summary>
    /// Describes a mechanism that fires at a random time around a desired time between firings.
    /// </summary>
    public interface IRandomTimer
    {
        /// <summary>
        /// Occurs when the timer has fired.
        /// </summary>
        event EventHandler Fired;

        /// <summary>
        /// Starts the random timer.
        /// </summary>
        /// <param name="average">The number of milliseconds that will on average pass between firings.</param>
        /// <param name="deviation">The random deviation from the average time between firings.</param>
        void Start(int average, int deviation);

        /// <summary>
        /// Stops the random timer.
        /// </summary>
        void Stop();

        /// <summary>
        /// Resumes the random timer, if it was previously stopped.
        /// </summary>
        void Resume();
    }
}
