/*
 * Routes favourite-artist feedback to the user through injected services. Approval prompts go to
 * the live tile prompt settings, missing-artist, limited-network and service errors go to the
 * error alerter, and favourite changes appear as a toast. The class keeps no state of its own, and
 * each method makes one forwarding call, so every service a method uses must be injected before
 * that method is called.
 */
using System.Threading.Tasks;
using Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt;
using Nokia.Media.MusicClient.UIControls.Toast;
using Nokia.Music.Features.Favourites;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Notification;
using Resource = Nokia.Media.MusicClient.Translations.Resource;

namespace Nokia.Media.MusicClient.Models.Favourites
{
    public class FavouriteAlerter : IFavouriteAlerter
    {
        [Inject]
        public IApplicationDispatcherService ApplicationDispatcher { get; set; }

        [Inject]
        public ILiveTileNotificationPromptSettings LiveTileNotificationPromptSettings { get; set; }

        [Inject]
        public IMessageBox MessageBox { get; set; }

        [Inject]
        public IToaster Toast { get; set; }

        [Inject]
        public ViewModels.IErrorAlerter ErrorAlerter { get; set; }

        /// <summary>
        /// Returns the settings task directly without awaiting it, so any fault surfaces only when
        /// the caller awaits.
        /// </summary>
        public Task CheckShowApprovalPrompt(string artistName)
        {
            return this.LiveTileNotificationPromptSettings.DisplayFavouriteArtistApproval(artistName);
        }

        public async Task<bool> NeedToShowApprovalPrompt()
        {
            return await this.LiveTileNotificationPromptSettings.ShouldDisplayFavouriteLiveTileApproval();
        }

        public void OnArtistNotFound()
        {
            // Uses the generic error alert, filled with favourite-specific localized title and
            // body text.
            this.ErrorAlerter.GenericError(Resource.FavouriteNoArtistTitle, Resource.FavouriteNoArtistBody);
        }

        public void OnLimitedNetworkError()
        {
            this.ErrorAlerter.GenericLimitedNetworkError();
        }

        public void OnServiceError()
        {
            this.ErrorAlerter.GenericServiceError();
        }

        public void ShowArtistFavouriteChange(string artistName, ArtistRelationshipChangeType artistRelationshipChangeType)
        {
            this.Toast.ShowArtistFavouriteToast(artistName, artistRelationshipChangeType);
        }
    }
}
