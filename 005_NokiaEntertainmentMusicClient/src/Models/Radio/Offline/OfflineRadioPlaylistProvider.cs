/*
 * Supplies radio tracks from a locally stored station by reading them from RadioDataContext at the
 * station's NextTrackIndexToUse cursor. NextAsync checks entitlement and expiry, then advances and
 * saves the cursor, wrapping to zero at the stored track count, and reads the track at the new
 * index. CurrentAsync reads the track at the cursor without moving it. Each read that finds a
 * track wraps it in a RadioPlaylistItem and logs playback to analytics. RadioStation must be
 * assigned before these calls, since they read its Id and cursor.
 */
using Nokia.Entertainment.Music.Client.Models.Account;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Configuration;
using Nokia.Entertainment.Music.Client.Models.Errors;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Types;
using System;
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Offline
{
    using Playlists = Nokia.Music.Features.Playlists;

    /// <summary>
    /// Class representing an Offline Radio playlist source.
    /// </summary>
    internal sealed class OfflineRadioPlaylistProvider : RadioPlaylistProviderBase, IOfflineRadioPlaylistProvider
    {
        /// <summary>
        /// Initializes a new instance of the OfflineRadioPlaylistProvider class.
        /// </summary>
        /// <param name="dispatch">The UI Thread Dispatcher.</param>
        public OfflineRadioPlaylistProvider(IDispatcher dispatch) : base(dispatch)
        {
        }

        [Inject]
        public IMessageDialog MessageDialog { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        /// <summary>
        /// Gets a value indicating whether each item is played individually.
        /// </summary>
        public override bool IsStreamingPlaylist
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the next playlist item.
        /// </summary>
        /// <returns>Task for getting next playlist item.</returns>
        public async override Task<IPlaylistItem> NextAsync()
        {
            // When the check fails, Entitled also calls the entitlement failure handler, so the
            // caller gets null after that handler has run.
            if (Entitled(Entitlement))
            {
                // This records the starting cursor, which is the loop's stop marker if no track
                // can be read.
                int nextTrackIndex = RadioStation.NextTrackIndexToUse;

                IPlaylistItem nextItem = null;

                bool loopedBack = false;

                // An expired station shows a refresh dialog that is not awaited and returns null
                // without moving the cursor.
                if (CheckRadioStationExpiry(RadioStation))
                {
                    return nextItem;
                }

                // The loop continues because a read can return null for an index, so it keeps
                // advancing until a track is found or the cursor has wrapped back to its start.
                while (nextItem == null)
                {
                    RadioStation.NextTrackIndexToUse++;
                    int count = await RadioDataContext.ReadTrackCount(RadioStation.Id);
                    // This clamps the stop marker if the stored count is smaller, so the stop test
                    // can still be met. For example, a start of 7 with a count of 5 becomes 4, and
                    // a count of 0 gives 0.
                    if (nextTrackIndex >= count)
                    {
                        nextTrackIndex = Math.Max(count - 1, 0);
                    }

                    // With a count of 5, an incremented cursor of 5 resets to 0 and marks the
                    // wrap.
                    if (RadioStation.NextTrackIndexToUse >= count)
                    {
                        loopedBack = true;
                        RadioStation.NextTrackIndexToUse = 0;
                    }

                    // The cursor is saved before the track read.
                    await RadioDataContext.UpdateRadioStation(RadioStation);

                    IPlaylistItem newItem = await GetCurrentTrackFromDatabase(RadioStation.NextTrackIndexToUse);

                    nextItem = newItem;

                    // The loop stops after one full cycle without a track and returns null. For
                    // example, with a start of 2 and a count of 3, the cursor goes 0 (wrapped), 1,
                    // 2, and then breaks.
                    if (loopedBack && RadioStation.NextTrackIndexToUse == nextTrackIndex)
                    {
                        break;
                    }
                }

                return nextItem;
            }
            else
            {
                return null;
            }
        }

        private async Task<IPlaylistItem> GetCurrentTrackFromDatabase(int nextTrackIndex)
        {
            IPlaylistItem result = null;

            var track = await RadioDataContext.ReadRadioTrack(RadioStation.Id, nextTrackIndex);

            if (track != null)
            {
                result = new RadioPlaylistItem(RadioStation, track, OfflineFileStore);
                // This logs on every successful read, including reads made through CurrentAsync.
                MusicAnalytics.LogPlayback(false, result, RadioStation.Quality);
            }

            return result;
        }

        /// <summary>
        /// Gets the current playlist item.
        /// </summary>
        /// <returns>Task for getting current playlist item.</returns>
        public override Task<IPlaylistItem> CurrentAsync()
        {
            // NextAsync leaves the cursor on the item it returned, so this reads that same index
            // again without advancing.
            return GetCurrentTrackFromDatabase(RadioStation.NextTrackIndexToUse);
        }

        /// <summary>
        /// Gets a value indicating whether there is a next item to play.
        /// </summary>
        public override bool HasNext
        {
            get
            {
                // This is always true because NextAsync wraps around the station's tracks instead
                // of ending.
                return true;
            }
        }

        /// <summary>
        /// Gets an unique identifier for the playlist session - not used for offline radio.
        /// </summary>
        public override string SessionId
        {
            get
            {
                return null;
            }
        }

        protected override System.Threading.Tasks.Task<bool> InitialiseCore()
        {
            // No setup is done here, because tracks are read from the data context on each call.
            return Task.FromResult(true);
        }

        public bool IsExpriredStation
        {
            get
            {
                return OfflineRadioStationProvider.HasExpired(RadioStation);
            }
        }

        private bool CheckRadioStationExpiry(RadioStation radioStation)
        {
            if (OfflineRadioStationProvider.HasExpired(radioStation))
            {
                // The value 30 is inserted into the translated message format.
                string message = string.Format(Strings.Translation.HubOfflineDialogRequiresRefreshMessage, 30);

                MessageDialog.ShowAsync(message, string.Empty, new MessageDialogCommand[0]);

                return true;
            }
            else
            {
                return false;
            }
        }

        protected override bool Entitlement()
        {
            // Offline radio playback depends on the GarvaTo entitlement flag.
            return UserEntitlements.GarvaTo;
        }
    }
}
