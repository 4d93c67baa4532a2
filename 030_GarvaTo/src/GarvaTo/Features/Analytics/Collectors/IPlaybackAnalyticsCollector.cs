/*
 * Records each player action with its player details, a time and the playlist provider in use, and
 * flushes what it has recorded asynchronously.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playlists.PlaylistProviders;

namespace GarvaTo.Features.Analytics.Collectors
{
    public interface IPlaybackAnalyticsCollector
    {
        void RecordPlayerActionChange( PlayerAction playerAction, IPlayerDetails playerDetails, TimeSpan time, IPlaylistProvider playlistProvider );

        Task FlushAsync();
    }
}
