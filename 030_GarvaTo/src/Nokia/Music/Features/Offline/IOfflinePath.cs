/*
 * Builds path information for artist artwork, artwork and tracks by id, and a temporary playback
 * path for a track. It also returns the artwork and track roots and sets up directories
 * asynchronously.
 */
using System.Threading.Tasks;

namespace Nokia.Music.Features.Offline
{
    public interface IOfflinePath
    {
        PathInfo CreateArtistArtworkPath(string artistId);
        PathInfo CreateArtworkPath(string id);
        string CreateTempTrackPlaybackPath(string serviceId);
        PathInfo CreateTrackPath(string id);

        string GetArtworkPath();

        string GetTracksPath();

        Task InitializeDirectories();
    }
}
