using System.Threading.Tasks;
using Nokia.Music.Features.Player;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Playlists
{
    /// <summary>
    /// Builds a playlist provider from the seeds of a play session (a mix, an artist, a station,
    /// the user's own music), e.g. to resume the session the app last played. The tablet app's
    /// playlist-provider factory is one.
    /// </summary>
    public interface IPlaylistProviderBuilder
    {
        /// <summary>
        /// trackId, when given, is the track the rebuilt playlist starts at.
        /// </summary>
        Task<IPlaylistProvider> BuildPlaylistProviderAsync(SeedCollection seeds, bool isStreamingPlaylist, RadioPlaySource radioPlaySource, string trackId = null);
    }
}
