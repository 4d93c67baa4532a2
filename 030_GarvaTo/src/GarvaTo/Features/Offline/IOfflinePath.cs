using System.Threading.Tasks;

namespace GarvaTo.Features.Offline
{
    /// <summary>
    /// Builds the file locations used for offline tracks, artwork and temporary playback.
    /// </summary>
    public interface IOfflinePath
    {
        PathInfo CreateArtistArtworkPath(string artistId);
        PathInfo CreateArtworkPath(string id);
        string CreateTempTrackPlaybackPath(string serviceId);
        PathInfo CreateTrackPath(string id);
        PathInfo CreatePath(string path);

        /// <summary>
        /// Create a path and a moniker of the working location
        /// </summary>
        /// <param name="path">path of final destination</param>
        /// <param name="temppath">path of working info</param>
        PathInfo CreatePathAndTempPath(string path, string temppath);
        string GetArtworkPath();
        string GetTracksPath();

        /// <summary>
        /// Sets up the folders the other members' paths point into.
        /// </summary>
        Task InitializeDirectories();
    }
}
