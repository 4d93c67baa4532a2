/*
 * Handles a deep link that plays a playlist. IsValidAsync reads the id from the link parameters,
 * asks the playlister to ensure the playlist exists and keeps it in _playlist. Invoke then shows
 * the main container and starts playback. The two calls share that field, so Invoke relies on
 * IsValidAsync having succeeded first on the same instance.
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

namespace GarvaTo.Navigation
{
    public class PlayPlaylistAction : MvxNavigatingObject, IDeepLinkAction
    {
        private readonly IPlaylister _playlister;
        private readonly IInitiatePlayback _playerModel;
        private Features.Library.Types.IPlaylist _playlist;

        public PlayPlaylistAction(IPlaylister playlister, IInitiatePlayback playerModel)
        {
            _playlister = playlister;
            _playerModel = playerModel;
        }

        public async Task Invoke(INavigationParameters parameters)
        {
            ShowViewModel<MainContainerViewModel>();
            // Index 0 starts playback at the first track of the playlist fetched in IsValidAsync.
            await _playerModel.PlayPlaylist(_playlist, 0, true);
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

            // Always true here, since a null playlist already returned false above.
            return _playlist != null;
        }
    }
}
