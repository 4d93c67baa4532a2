/*
 * Persists the most recently played item, so that the playback context can be restored later. One
 * LastPlayedItem is cached in memory and mirrored to serialised storage under a fixed key. Reads
 * return the cache when it is set, and otherwise deserialize from storage. A serialisation failure
 * on read or write is logged, and then both the cache and the stored copy are cleared.
 */
using System;
using Nokia.Media.AudioAgent.Core.InitiatePlayback;
using Nokia.Media.Core.MediaHistory;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.Models.PlayHistory;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.Media
{
    public class LastPlayed : ILastPlayed
    {
        /// <summary>
        /// Changing this key leaves any item stored under the previous key unread.
        /// </summary>
        private const string LastPlayedItemIsoStorageKey = "LastPlayedItem_v2";
        private LastPlayedItem _cachedLastPlayedItem;

        [Inject]
        public IMusicClientLogger ClientLogger
        {
            protected get;
            set;
        }

        [Inject]
        public IMediaLibrary MediaLibrary
        {
            private get;
            set;
        }

        [Inject]
        public Nokia.Utilities.Serialisation.ISerialiser Serialiser
        {
            private get;
            set;
        }

        public LastPlayedItem GetLastPlayedItem()
        {
            // A null result from storage is not cached, so each later call reads storage again.
            if (_cachedLastPlayedItem != null)
            {
                return _cachedLastPlayedItem;
            }

            try
            {
                _cachedLastPlayedItem = Serialiser.Deserialize<LastPlayedItem>(LastPlayedItemIsoStorageKey);
            }
            catch (Exception ex)
            {
                ClientLogger.LogAsync(ex, ClientLogCategory.Serialisation, false);
                // A corrupt stored item is removed, so later reads start empty rather than failing
                // each time.
                TryDestroyLastPlayedItem();
            }

            return _cachedLastPlayedItem;
        }
        public void SaveHistoryItem(MediaHistoryItem historyItem, InitiatePlaybackType containerType, int trackCount, int index, bool isShuffled, string trackName)
        {
            // The cache is replaced before serialising, so the new item is returned at once; if
            // serialising throws, TryDestroyLastPlayedItem clears it again.
            _cachedLastPlayedItem = new LastPlayedItem
            {
                Container = historyItem.Source,
                ContainerType = containerType.ToString(),
                Title = historyItem.Title,
                TrackCount = trackCount,
                Index = index,
                IsShuffled = isShuffled,
                TrackName = trackName
            };

            try
            {
                Serialiser.Serialise(LastPlayedItemIsoStorageKey, _cachedLastPlayedItem);
            }
            catch (Exception ex)
            {
                ClientLogger.LogAsync(ex, ClientLogCategory.Serialisation, false);
                TryDestroyLastPlayedItem();
            }
        }

        /// <summary>
        /// Public, so callers can reset the last played state; it clears the memory cache and the
        /// stored copy.
        /// </summary>
        public void TryDestroyLastPlayedItem()
        {
            _cachedLastPlayedItem = null;
            Serialiser.TryDestroy(LastPlayedItemIsoStorageKey);
        }
    }
}
