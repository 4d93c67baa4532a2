/*
 * Initialisable source of playlist items. It returns the next, previous or current item
 * asynchronously, can peek a number of upcoming items, and can be reset and refreshed. It reports
 * whether there are next and previous items, shuffle and repeat support with their settable
 * states, streaming and skip restriction, and the error state. It also gives its id, name, session
 * id and seeds.
 */
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Types;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Nokia.Music.Features.Playlists.PlaylistProviders
{
    public interface IPlaylistProvider : IInitialisable
    {
        ErrorState ErrorState { get; }
        int Id { get; }
        string Name { get; }
        string SessionId { get; }
        SeedCollection Seeds { get; }

        bool IsStreamingPlaylist { get; }
        bool IsSkipRestricted { get; }

        bool CanShuffle { get; }
        bool IsShuffled { get; set; }

        bool CanRepeat { get; }
        bool IsRepeating { get; set; }

        bool HasNext { get; }
        bool HasPrevious { get; }

        Task<IPlaylistItem> NextAsync();
        Task<IPlaylistItem> CurrentAsync();
        Task RefreshAsync();

        Task<IPlaylistItem> PreviousAsync();

        void Reset();

        Task<IList<IPlaylistItem>> PeekAsync(int peekSize);
    }
}
