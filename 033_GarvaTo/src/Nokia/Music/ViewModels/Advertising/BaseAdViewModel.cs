/*
 * Remembers the last playlist name seen so advertising view models can tell when playback moves to
 * a different playlist, and shows a connection-error dialog that closes the view model once it is
 * dismissed.
 */
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Types.Dialog;
using MessageBoxResult = Nokia.Music.Features.Types.Dialog.MessageBoxResult;


namespace Nokia.Music.ViewModels.Advertising
{
    /// <summary>
    /// The base class for GarvaTo advertisement view models
    /// </summary>
    public abstract class BaseAdViewModel : BaseViewModel
    {
        private string _currentPlaylistName;        

        protected bool CheckIfNewPlaylist(IPlayerDetails playerDetails)
        {
            // Because && binds tighter than ||, this returns false for a repeat of a remembered
            // name or for any null or empty incoming name, and the stored name stays unchanged;
            // for example, null then "Rock" gives true, "Rock" again gives false, and "" gives
            // false.
            if (!string.IsNullOrEmpty(_currentPlaylistName) &&
                _currentPlaylistName == playerDetails.PlaylistName ||
                string.IsNullOrEmpty(playerDetails.PlaylistName))
            {
                return false;
            }

            _currentPlaylistName = playerDetails.PlaylistName;
            return true;
        }        

        protected void ShowGarvaToConnectionError(ErrorState errorState)
        {
            ErrorService.ShowGarvaToError(
                ErrorState.NotConnected, "BAVM1",
                result =>
                {
                    Close(this);
                }, false);
        }        
    }
}
