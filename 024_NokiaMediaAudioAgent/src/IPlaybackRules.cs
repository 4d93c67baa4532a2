/*
 * Skip and error-count rules for playback; RadioRules implements them and keeps skip counts per
 * territory.
 */
using Microsoft.Phone.BackgroundAudio;

namespace Nokia.Media.AudioAgent
{
    public interface IPlaybackRules
    {
        int ConsecutivePlaybackErrorCount { get; set; }
        bool IsSkipBackRestricted { get; }
        bool IsSkipRestricted { get; }
        bool CanSkip(IAudioTrack track);
        EnabledPlayerControls GetPlayerControls();
        void IncrementSkipCount();
        bool IsSkipEnabled();
    }
}
