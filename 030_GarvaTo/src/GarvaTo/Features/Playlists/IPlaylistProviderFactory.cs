/*
 * Builds a playlist provider from JSON or from a playable, and can prefetch a playable's playlist.
 */
using GarvaTo.Features.Playables;
using GarvaTo.Features.Playlists.PlaylistProviders;
using Newtonsoft.Json.Linq;

namespace GarvaTo.Features.Playlists
{
    public interface IPlaylistProviderFactory
    {
        IPlaylistProvider Build(JObject json);
        IPlaylistProvider Build(IPlayable playable);
        void PrefetchPlaylist(IPlayable playable);
    }
}
