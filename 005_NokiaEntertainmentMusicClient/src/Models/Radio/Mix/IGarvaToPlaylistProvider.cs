/*
 * A playlist provider tied to one radio station, exposing that station and an id string.
 */
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Mix
{
    internal interface IGarvaToPlaylistProvider : IPlaylistProvider, IInitialisable
    {
        string GarvaToId { get; }

        RadioStation RadioStation { get; }
    }
}
