namespace Nokia.Media.AudioAgent
{
    using Microsoft.Phone.BackgroundAudio;

    /// <summary>
    /// This is LocalRules class.
    /// </summary>
    public class LocalRules : IPlaybackRules
    {
        /// <summary>
        /// Gets or sets the consecutive playback error count.
        /// </summary>
        public int ConsecutivePlaybackErrorCount { get; set; }

        /// <summary>
        /// Gets a value indicating whether skip back restricted.
        /// </summary>
        public bool IsSkipBackRestricted
        {
            // Local tracks may always skip back.
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether skip restricted.
        /// </summary>
        public bool IsSkipRestricted
        {
            get { return false; }
        }

        /// <summary>
        ///  Allow local tracks to be skipped without restriction.
        /// </summary>
        /// <param name="track">The track to check.</param>
        /// <returns>True/False</returns>
        public bool CanSkip(IAudioTrack track)
        {
            // Ignores the track; every local track can be skipped.
            return true;
        }

        /// <summary>
        /// Gets the player controls.
        /// </summary>
        /// <returns>Enabled player controls.</returns>
        public EnabledPlayerControls GetPlayerControls()
        {
            // TryGetNextTrack passes this value to every track it builds.
            return EnabledPlayerControls.All;
        }

        /// <summary>
        /// Increments the skip count.
        /// </summary>
        public void IncrementSkipCount()
        {
        }

        /// <summary>
        /// Is skip enabled?
        /// </summary>
        /// <returns>True/False</returns>
        public bool IsSkipEnabled()
        {
            return true;
        }
    }
}
