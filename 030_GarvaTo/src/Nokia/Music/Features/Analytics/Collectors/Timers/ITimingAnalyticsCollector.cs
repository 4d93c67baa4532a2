namespace Nokia.Music.Features.Analytics.Collectors.Timers
{
    /// <summary>
    /// Times one event from start to end; an interruption rolls the timer back.
    /// </summary>
    public interface ITimingAnalyticsCollector
    {
        /// <summary>
        /// Start the timing source
        /// As in stream start to first audio frame in track play
        /// </summary>
        void StartTiming();

        /// <summary>
        /// End the timer, submit the timing details.
        /// </summary>
        void EndTiming();

        /// <summary>
        /// Timing interrupted. Rolling back timer. Only 1 new timed 
        /// event allowed to run concurrently.
        /// </summary>
        void TimingInterrupted();
    }
}
