/*
 * Keeps an observable, grouped radio history and updates it as the player changes items.
 * InitialiseCore reads the stored rows and groups them with RadioHistoryItemGroup.Matches. It
 * sorts each group, orders the groups newest first and publishes them on the UI. It then
 * subscribes to PlaylistItemChanged in a finally block, so live updates begin even if loading
 * fails. For each new item, its group moves to the front, the item is inserted at the group's
 * head, and the item is saved in the background along with MaximumTracks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Radio.History
{
    internal sealed class RadioHistory : InitialisableLockBase, IRadioHistory
    {
        public RadioHistory(IDispatcher dispatcher)
            : base(dispatcher)
        {
            HistoryGroups = new ObservableCollection<RadioHistoryItemGroup>();
        }

        [Inject]
        public IRadioHistoryDataContext RadioHistoryDataContext
        {
            private get;
            set;
        }

        [Inject]
        public ICommonPlayer CommonPlayer
        {
            private get;
            set;
        }

        /// <summary>
        /// Count passed to InsertRadioHistory with every item saved.
        /// </summary>
        private const int MaximumTracks = 30;

        public ObservableCollection<RadioHistoryItemGroup> HistoryGroups
        {
            get;
            private set;
        }

        private void OnPlaylistItemChanged(IPlaylistItem oldPlaylistItem, IPlaylistItem playlistItem)
        {
            if (playlistItem == null)
            {
                // Nothing is recorded when the player reports no current item.
                return;
            }

            var playlist = this.CommonPlayer.CurrentPlaylistProvider;

            if (playlist is Nokia.Entertainment.Music.Client.Models.MyMusic.MyMusicQueue)
            {
                // Items played from the MyMusicQueue provider are never added to radio history.
                return;
            }

            // All changes to HistoryGroups and its groups run inside this UI dispatch. Persistence
            // is dispatched separately to the background.
            Dispatch.ToUi(() =>
            {
                var firstHistoryGroup = HistoryGroups.FirstOrDefault();

                if (firstHistoryGroup != null && firstHistoryGroup.Count > 0)
                {
                    // This clears the flag on the previous newest item before the new item takes
                    // it.
                    firstHistoryGroup.First().IsFirstItemInHistory = false;
                }
                var historyItem = ToRadioHistoryItem(playlistItem, playlist);
                historyItem.IsFirstItemInHistory = true;
                var groupToInsertItemInto = HistoryGroups.FirstOrDefault(historyGroup => historyGroup.Matches(historyItem));

                // Example: with groups [A, B] and an item matching B, B is removed and reinserted
                // to give [B, A]. An item matching nothing gets a new group at the front. An item
                // matching A leaves the order unchanged.
                if (HistoryGroups.Count == 0 || groupToInsertItemInto != HistoryGroups.First())
                {
                    if (groupToInsertItemInto == null)
                    {
                        groupToInsertItemInto = new RadioHistoryItemGroup(historyItem);
                    }
                    else
                    {
                        HistoryGroups.Remove(groupToInsertItemInto);
                    }

                    HistoryGroups.Insert(0, groupToInsertItemInto);
                }

                // If the group's head already has the same StoreId, the item is neither inserted
                // nor saved. This keeps a back-to-back replay of one track from being stored
                // twice.
                if (groupToInsertItemInto.Count == 0 || groupToInsertItemInto.First().StoreId != historyItem.StoreId)
                {
                    groupToInsertItemInto.Insert(0, historyItem);
                    Dispatch.ToBackground(() => RadioHistoryDataContext.InsertRadioHistory(MaximumTracks, historyItem));
                }
            });
        }

        private static RadioHistoryItem ToRadioHistoryItem(IPlaylistItem playlistItem, IPlaylistProvider parent)
        {
            var historyItem = new RadioHistoryItem();
            historyItem.IsOffline = !parent.IsStreamingPlaylist;
            historyItem.PlayedAt = ServerTime.UtcNow;
            historyItem.Name = playlistItem.Name;
            historyItem.GroupName = parent.Name;
            historyItem.ArtistName = playlistItem.ArtistName;
            // The int cast truncates fractions; 3:25.5 becomes 205500.
            historyItem.Duration = (int)playlistItem.Duration.TotalMilliseconds;
            historyItem.ParentalAdvisory = playlistItem.ParentalAdvisory;
            historyItem.AlbumName = playlistItem.AlbumName;
            historyItem.AlbumId = playlistItem.AlbumId;
            // The artwork Uri is stored as its original string, and null stays null.
            historyItem.Artwork = playlistItem.Artwork == null ? null : playlistItem.Artwork.OriginalString;
            historyItem.StoreId = playlistItem.StoreId;
            historyItem.ArtistId = playlistItem.ArtistId;
            historyItem.Seeds = parent.Seeds == null ? null : parent.Seeds.ToJsonString();
            return historyItem;
        }

        protected async override Task<bool> InitialiseCore()
        {
            try
            {
                // Because of ConfigureAwait(false), the rest may run off the UI context. That is
                // why grouping builds a local list and only ReplaceWith is dispatched to the UI.
                var mostRecentTracks = await RadioHistoryDataContext.ReadRadioHistory().ConfigureAwait(false);

                if (mostRecentTracks.Count == 0)
                {
                    // An empty store returns true and leaves HistoryGroups empty. The finally
                    // still subscribes.
                    return true;
                }

                var historyGroups = new List<RadioHistoryItemGroup>();

                foreach (var historyItem in mostRecentTracks)
                {
                    // A linear search over the groups built so far, where the first match wins.
                    var group = historyGroups.FirstOrDefault(x => x.Matches(historyItem));
                    if (group == null)
                    {
                        group = new RadioHistoryItemGroup(historyItem);
                        historyGroups.Add(group);
                    }
                    group.Add(historyItem);
                }

                foreach (var group in historyGroups)
                {
                    group.Sort();
                }

                // Groups are ordered by the PlayedAt of their first item after sorting, newest
                // group first.
                historyGroups = historyGroups.OrderByDescending(x => x.First().PlayedAt).ToList();
                var mostRecentTrack = historyGroups.First().FirstOrDefault();
                mostRecentTrack.IsFirstItemInHistory = true;
                Dispatch.ToUi(() => HistoryGroups.ReplaceWith(historyGroups));
                return true;
            }
            finally
            {
                // In the finally, the subscription happens after a successful load, an empty store
                // or an exception from ReadRadioHistory.
                CommonPlayer.PlaylistItemChanged += this.OnPlaylistItemChanged;
            }
        }
    }
}
