/*
 * Adds to the general playlist builder a method that builds a provider for a radio station.
 */
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.Player
{
    internal interface ITabletPlaylistProviderFactory : IPlaylistProviderBuilder
    {
        IPlaylistProvider BuildPlaylistProvider(RadioStation radioStation);
    }
}
