/*
 * Handles a deep link that opens a playlist's details page. IsValidAsync extracts the id, ensures
 * the playlist exists through the playlister and stores it. Invoke then passes its DatabaseId to
 * PlaylistDetailsViewModel in a bundle under "PLAYLIST_ID". Invoke depends on a successful
 * IsValidAsync on the same instance, since _playlist is set only there.
 */
using System;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Library;
using GarvaTo.Features.Protocol;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Strings;
using GarvaTo.Utilities;
using GarvaTo.ViewModels;
using GarvaTo.ViewModels.Playlists;

namespace GarvaTo.Navigation
{
    public class ShowPlaylistAction : MvxNavigatingObject, IDeepLinkAction
    {
        private readonly IPlaylister _playlister;
        private Features.Library.Types.IPlaylist _playlist;

        public ShowPlaylistAction(IPlaylister playlister, IInitiatePlayback playerModel)
        {
            _playlister = playlister;
        }

        public Task Invoke(INavigationParameters parameters)
        {
            var bundle = new MvxBundle();
            // The bundle carries the DatabaseId of the playlist stored by IsValidAsync, not the id
            // parsed from the link; if _playlist is still null, this line throws.
            bundle.Data.Add("PLAYLIST_ID", _playlist.DatabaseId);
            ShowViewModel<PlaylistDetailsViewModel>(bundle);
            // ShowViewModel runs synchronously, so only TaskUtility's no-op task is returned.
            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Ensures the playlist is valid. By ensuring the playlist is valid, we will ensure its tracks
        /// and all metadata is refreshed.
        /// </summary>
        public async Task<bool> IsValidAsync(INavigationParameters parameters)
        {
            var playlistId = parameters.TryGetId();
            if (string.IsNullOrEmpty(playlistId))
            {
                Logger.Error(this, "Could not extract playlist Id from deep link url");
                return false;
            }

            _playlist = await _playlister.EnsureExists(playlistId);
            if (_playlist == null)
            {
                Logger.Error(this, "Could not synchronise playlist with id {0} with service", playlistId);
                return false;
            }

            return _playlist != null;
        }
    }
}
