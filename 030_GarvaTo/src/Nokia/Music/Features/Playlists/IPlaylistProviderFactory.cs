/*
 * Builds a playlist provider either from a JSON object or from an IPlayable.
 */
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Playlists.PlaylistProviders;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Features.Playlists
{
    public interface IPlaylistProviderFactory
    {
        PlaylistProviders.IPlaylistProvider Build(JObject json);
        PlaylistProviders.IPlaylistProvider Build(IPlayable playable);
    }
}
