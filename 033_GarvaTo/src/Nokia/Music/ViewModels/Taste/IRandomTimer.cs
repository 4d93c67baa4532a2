using System;

namespace Nokia.Music.ViewModels.Taste
{
    /// <summary>
    ///  Represents a timer that fires after somewhere around a prescribed time
    /// </summary>
    public interface IRandomTimer
    {
        /// <summary>
        /// Raised each time the random interval elapses.
        /// </summary>
        event EventHandler Fired;

        /// <summary>
        ///  Starts a random timer, around the average time it will fire is (<paramref name="average"/> + <paramref name="deviation"/>) / 2
        ///  Firing will potentially happen <paramref name="deviation"/> / 2 either way from the average time
        ///  Thus, if you pass through 1 as the average, and 1 as the deviation, this will fire between 0.5 and 1.5 milliseconds. Pass through numbers much larger than that!
        /// </summary>
        void Start(int average, int deviation);
        /// <summary>
        /// Stop and Resume pause and continue the interval set by Start.
        /// </summary>
        void Stop();
        void Resume();
    }
}
