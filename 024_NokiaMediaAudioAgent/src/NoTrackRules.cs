/*
 * Playback rules with nothing enabled: skips report as restricted and disabled, and no player
 * controls are offered.
 */
namespace Nokia.Media.AudioAgent
{
    using Microsoft.Phone.BackgroundAudio;

    /// <summary>
    /// Rules for playback when there are no tracks
    /// </summary>
    public class NoTrackRules : IPlaybackRules
    {
        /// <summary>
        /// Stored only; nothing here reads or changes it.
        /// </summary>
        public int ConsecutivePlaybackErrorCount { get; set; }

        public bool IsSkipBackRestricted
        {
            get { return true; }
        }

        public bool IsSkipRestricted
        {
            get { return true; }
        }

        public bool CanSkip(IAudioTrack track)
        {
            // CanSkip still returns true for any track, even though skipping is reported as
            // disabled.
            return true;
        }

        public EnabledPlayerControls GetPlayerControls()
        {
            return EnabledPlayerControls.None;
        }

        public void IncrementSkipCount()
        {
        }

        public bool IsSkipEnabled()
        {
            return false;
        }
    }
}
