/*
 * Shows a one-time prompt asking the user to allow live tile notifications, triggered from the
 * favourite-artist and inbox flows. A has-seen flag is kept in application settings and cached in
 * memory after its first read. Once the flag is true, no later check prompts again. When the user
 * preferences report that the live tile cannot be used, the flag is set and the notification page
 * is opened on the UI dispatcher, with the source and artist in its query string. Accepting stores
 * the push notification preference, and both accepting and rejecting navigate back.
 */
using System.Threading.Tasks;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Navigation;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt;

namespace Nokia.Media.MusicClient.Models.LiveTileNotification
{
    public class LiveTileNotificationPromptSettings : ILiveTileNotificationPromptSettings
    {
        private const string HasSeenNotificationLiveTilePromptKey = "hasSeenNotificationLiveTilePrompt";
        /// <summary>
        /// Null until the first GetAppSetting call, then mirrors the stored flag so settings are
        /// read at most once per instance.
        /// </summary>
        private bool? _hasSeenNotificationCachedSetting;

        [Inject]
        public IApplicationDispatcherService ApplicationDispatcher
        {
            private get; set;
        }

        [Inject]
        public IApplicationSettings ApplicationSettings
        {
            private get; set;
        }

        [Inject]
        public INavigationModel Navigation
        {
            protected get; set;
        }

        [Inject]
        public IUserPreferences UserPreferences
        {
            private get; set;
        }

        public void AllowLiveTileNotification()
        {
            UserPreferences.SetPushNoticationUserPreference(true);
            // Leaves the prompt page after the preference is stored.
            Navigation.GoBack(false);
        }

        public async Task DisplayFavouriteArtistApproval(string artist)
        {
            await CheckDisplayPrompt(LiveTileNavigationSourceEnum.FavouriteArtist, artist);
        }

        public async Task DisplayInboxApproval()
        {
            // The inbox source has no artist, so an empty string fills the query parameter.
            await CheckDisplayPrompt(LiveTileNavigationSourceEnum.Inbox, string.Empty);
        }

        public void RejectPrompt()
        {
            Navigation.GoBack(false);
        }

        public async Task<bool> ShouldDisplayFavouriteLiveTileApproval()
        {
            // Returns false once the prompt has been seen; otherwise true only when the live tile
            // cannot be used, matching the condition CheckDisplayPrompt uses to show the page.
            return GetAppSetting() ? false : !await UserPreferences.CanUseLiveTile();
        }

        private async Task CheckDisplayPrompt(LiveTileNavigationSourceEnum source, string artist)
        {
            if (GetAppSetting())
            {
                return;
            }
            var canUseLiveTile = await UserPreferences.CanUseLiveTile();
            if (!canUseLiveTile)
            {
                // The flag is stored before navigating, so a second call made while the page is
                // opening does not show it again.
                SetAppSetting();
                NavigateToNotificationPage(source, artist);
            }
        }

        private bool GetAppSetting()
        {
            if (!_hasSeenNotificationCachedSetting.HasValue)
            {
                var prompted = false;
                // A missing key counts as not prompted.
                if (ApplicationSettings.Contains(HasSeenNotificationLiveTilePromptKey))
                {
                    prompted = ApplicationSettings.Get<bool>(HasSeenNotificationLiveTilePromptKey);
                }
                _hasSeenNotificationCachedSetting = prompted;
            }
            return _hasSeenNotificationCachedSetting.Value;
        }

        private void NavigateToNotificationPage(LiveTileNavigationSourceEnum source, string artist)
        {
            ApplicationDispatcher.UiDispatch(() =>
            {
                // The source enum and artist are substituted into {0} and {1}.
                Navigation.NavigateTo("/Pages/Notifications/LiveTileNotification.xaml?source={0}&artist={1}", 
                    source, 
                    artist);
            });
        }

        private void SetAppSetting()
        {
            ApplicationSettings.Set(HasSeenNotificationLiveTilePromptKey, true);
            _hasSeenNotificationCachedSetting = true;
        }
    }
}
