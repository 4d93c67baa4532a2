/*
 * Builds the playlist provider used to play one radio playable.
 */
namespace GarvaTo.Features.Playlists.PlaylistProviders
{
    using GarvaTo.Features.Playables;

    public interface IRadioPlaylistProviderFactory
    {
        IPlaylistProvider BuildPlaylistProvider(RadioPlayable playable);
    }
}
