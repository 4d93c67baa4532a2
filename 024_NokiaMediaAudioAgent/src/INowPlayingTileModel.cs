/*
 * Renders the now-playing tile from a track and images, or restores the app tile.
 */
using System.IO;

namespace Nokia.Media.AudioAgent
{
    public interface INowPlayingTileModel
    {
        double MemoryPercentageUsed { get; }
        bool RenderNowPlayingTile(IAudioTrack playingTrackData, Stream image, Stream fallbackImage);
        void RestoreAppTile();
    }
}
