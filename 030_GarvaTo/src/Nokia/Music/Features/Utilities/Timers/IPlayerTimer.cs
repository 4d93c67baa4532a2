namespace Nokia.Music.Features.Utilities.Timers
{

    /// <summary>
    /// A class which implements application heart beat, overall timing, and player status checking
    /// </summary>
    public interface IPlayerTimer
    {
        /// <summary>
        /// Starts the timer
        /// </summary>
        void Start();
    }
}
