/*
 * Builds a playlist provider specifically from a RadioPlayable.
 */
using Nokia.Music.Features.Playables;

namespace Nokia.Music.Features.Playlists.PlaylistProviders
{
    public interface IRadioPlaylistProviderFactory
    {
        IPlaylistProvider BuildPlaylistProvider(RadioPlayable playable);
    }
}
