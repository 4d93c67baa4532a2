/*
 * Classifies background-audio play states. The live states are Playing, Paused and Stopped; the
 * active states add FastForwarding and Rewinding, so every live state is also active. Any other
 * PlayState value gives false from both methods.
 */
using System.Linq;
using Microsoft.Phone.BackgroundAudio;

namespace Nokia.Media.AudioAgent.Core
{
    public static class PlayStateExtensions
    {
        private static readonly PlayState[] ActivePlayStates = new[] { PlayState.FastForwarding, PlayState.Rewinding, PlayState.Playing, PlayState.Paused, PlayState.Stopped };
        private static readonly PlayState[] LivePlayStates = new[] { PlayState.Playing, PlayState.Paused, PlayState.Stopped };

        public static bool IsALiveState(this PlayState state)
        {
            return LivePlayStates.Contains(state);
        }

        public static bool IsAnActiveState(this PlayState state)
        {
            return ActivePlayStates.Contains(state);
        }
    }
}
