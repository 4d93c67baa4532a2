/*
 * A playlist provider for offline radio that also reports, through a flag, whether its station has
 * expired.
 */
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Offline
{
    internal interface IOfflineRadioPlaylistProvider : IPlaylistProvider, IInitialisable
    {
        bool IsExpriredStation { get; }
    }
}
