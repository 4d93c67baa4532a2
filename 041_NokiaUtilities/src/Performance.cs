using System;
using Nokia.Utilities.Logging;

namespace Nokia.Utilities
{
    /// <summary>
    /// Static class providing performance related functionality
    /// </summary>
    public static class Performance
    {
        /// <summary>
        /// TimingEnabled indicates whether performance profiling should occur
        /// </summary>
        public static bool TimingEnabled { get; set; }

        public static void TimeExecution(string actionName, Action action)
        {
            // When timing is off the action still runs, with no timestamps taken and nothing
            // logged.
            if (TimingEnabled == false)
            {
                action();

                return;
            }

            var startTime = DateTime.UtcNow;
            action();
            var endTime = DateTime.UtcNow;

            // DateTime.UtcNow has coarse resolution, so short actions can log 0ms. The format
            // "#####" prints nothing at all for zero.
            Logger.Info(action, "{0} execution time {1:#####}ms", actionName, (endTime - startTime).TotalMilliseconds);
        }
    }
}
