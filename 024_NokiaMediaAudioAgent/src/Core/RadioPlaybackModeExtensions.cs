/*
 * Streaming both drops track data on playback and needs a network. Preview only needs a network,
 * and other modes need neither.
 */
namespace Nokia.Media.AudioAgent.Core
{
    public static class RadioPlaybackModeExtensions
    {
        public static bool RemoveTrackDataOnPlayback(this RadioPlaybackMode playbackMode)
        {
            return playbackMode == RadioPlaybackMode.Streaming;
        }

        public static bool RequiresAvailableNetwork(this RadioPlaybackMode playbackMode)
        {
            return playbackMode == RadioPlaybackMode.Streaming || playbackMode == RadioPlaybackMode.Preview;
        }
    }
}
