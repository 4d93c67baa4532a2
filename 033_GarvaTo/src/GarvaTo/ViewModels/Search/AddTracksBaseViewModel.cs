/*
 * Base for the add-tracks screens. It takes a serialized list of playlist songs from the
 * navigation bundle and saves them into a chosen playlist. After saving, it nudges the player if
 * that playlist is the current source and shows a confirmation. It then closes through a
 * subclass-supplied sequence or the default one.
 */
using System;
using System.Collections.Generic;
using GarvaTo.Features.Helpers;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Notifications;
using GarvaTo.Features.Playables;
using GarvaTo.Strings;
using Cirrious.MvvmCross.ViewModels;
using System.Threading.Tasks;
using System.Linq;

namespace GarvaTo.ViewModels.Search
{
    public abstract class AddTracksBaseViewModel : BaseViewModel
    {
        private IPlaylister _playlister;
        private INotifications _notifications;

        /// <summary>
        /// Holds the raw serialized string; it is null when the bundle lacks the key and is only
        /// deserialized inside SaveTracksToPlaylist.
        /// </summary>
        public string TracksToAddSerialized { get; private set; }

        /// <summary>
        /// Write-only from outside; when left null, CloseView falls back to DefaultCloseSequence.
        /// </summary>
        public Action SpecificCloseSequence { private get; set; }

        protected AddTracksBaseViewModel(INotifications notifications, IPlaylister playlister)
        {
            _notifications = notifications;
            _playlister = playlister;
        }

        public IPlaylister Playlister { get { return _playlister; } }

        public const string TracksToAdd = "TRACKS_TO_ADD";

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            string trackIdsToAdd;
            // TryGetValue leaves the out string null when the key is missing, so a missing key
            // does not throw here.
            parameters.Data.TryGetValue(TracksToAdd, out trackIdsToAdd);
            TracksToAddSerialized = trackIdsToAdd;
        }

        public void SaveTracksToPlaylist(string playlistId)
        {
            var tracksWereAdded = false;
            // Example: a list of two songs leads to two AddSongToPlaylist calls and one
            // notification. A null or empty list adds nothing and shows no notification, yet the
            // player check and CloseView still run.
            var playlistSongs = SerialisationHelper.DeserialiseFromString<List<PlaylistSong>>(TracksToAddSerialized);
            if (null != playlistSongs && playlistSongs.Count > 0)
            {
                tracksWereAdded = true;
                foreach (var playlistSong in playlistSongs)
                {
                    Playlister.AddSongToPlaylist(playlistId, playlistSong);
                }
            }

            var playlistPlayable = PlayerModel.CurrentPlayable as UserPlaylistPlayable;
            if (playlistPlayable != null && playlistPlayable.Data.DatabaseId == playlistId)
            {
                // This runs even when no tracks were added, whenever the current playable is a
                // user playlist with the same id.
                PlayerModel.SourceChanged();
            }

            if (tracksWereAdded)
            {
                DisplayTracksSavedToPlaylistNotification(playlistId);
            }

            CloseView();
        }

        private void DisplayTracksSavedToPlaylistNotification(string playlistId)
        {
            // Looks the playlist up again by id to get its name; an id with no match in the
            // collection silently skips the notification.
            var playlist = _playlister.Playlists.FirstOrDefault(x => x.DatabaseId == playlistId);
            if (playlist == null)
            {
                return;
            }
            var text = string.Format(Translation.C_PremiumPlaylistAddConfirmationBody, playlist.Name);
            _notifications.ShowNotification(NotificationType.TracksAddedToPlaylistConfirmation, null, text);
        }

        public void CloseView()
        {
            if (null != SpecificCloseSequence)
            {
                SpecificCloseSequence();
            }
            else
            {
                DefaultCloseSequence();
            }
        }

        public void DefaultCloseSequence()
        {
            // Close runs inside a task that is not awaited, so CloseView returns before the view
            // is actually closed.
            Task.Factory.StartNew(() => Close(this));
        }
    }
}
