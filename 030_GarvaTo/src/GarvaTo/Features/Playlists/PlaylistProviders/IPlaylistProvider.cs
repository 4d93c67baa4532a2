/*
 * Initialisable source of playlist items. It moves forwards and backwards, fetches or peeks ahead,
 * refreshes, resets and accepts a restored item. It reports the session, seeds, skip restriction,
 * error state and playlist updates.
 */
using GarvaTo.Features.Utilities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarvaTo.Features.Playlists.Types;
using Nokia.Music.Types;
using GarvaTo.Features.Player;
using Nokia.Music.Private.Types.PrivatePartials;

namespace GarvaTo.Features.Playlists.PlaylistProviders
{
    public interface IPlaylistProvider  : IInitialisable
    {
        ErrorState ErrorState { get; }
        string Name { get; }
        bool IsPreReleaseContent { get; }
        string SessionId { get; }
        SeedCollection Seeds { get; }
        bool IsStreamingPlaylist { get; }
        bool IsSkipRestricted { get; }

        bool IsRestoring { get; set; }
        bool HasNext { get; }
        bool AutoPlayTrack { get; }
        bool HasPrevious { get; }
        UserEventPlayType PlayType { get; }
        Task<IPlaylistItem> FetchNextAsync();
        Task<IPlaylistItem> NextAsync();
        Task RefreshAsync(bool forceRefresh = false, bool newSession = false);
        Task<IPlaylistItem> PreviousAsync();
        void Reset();
        /// <summary>
        /// PeekAsync asks for peekSize items and returns them as a list, whereas FetchNextAsync and
        /// NextAsync each return one item.
        /// </summary>
        Task<IList<IPlaylistItem>> PeekAsync(int peekSize);
        void SetRestoredItem(IPlaylistItem item);
        void SourceChanged();
        event EventHandler<EventArgs> PlaylistUpdated;
        /// <summary>
        /// HandleError takes an ErrorState and returns a bool.
        /// </summary>
        bool HandleError(ErrorState error);
    }
}
