namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Media.MusicClient.Models.PushNotifications;
    using Nokia.Utilities.Phone.LiveTiles;
    using System.Threading.Tasks;

    /// <summary>
    /// View model for the <see cref="PhoneView.FavouritesSettingsPage"/>
    /// </summary>
    public class FavouritesSettingsViewModel : MusicViewModelBase
    {
        private bool _canAutoFavourite;
        private bool _canUpdateLiveTile;
        private bool _isBusy;
        private bool _isInitialised;
        private bool _origionalUpdateLiveTileValue;

        /// <summary>
        /// Gets or sets the LiveTileManager
        /// INJECTED: ILiveTileManager
        /// </summary>
        [Inject]
        public ILiveTileManager LiveTileManager { private get; set; }

        /// <summary>
        /// Gets or sets the push notification service.
        /// INJECTED: IPushNotifications
        /// </summary>
        [Inject]
        public IPushNotifications PushNotifications { private get; set; }

        /// <summary>
        /// Gets or sets the User Preferences Service.
        /// INJECTED: IUserPreferences
        /// </summary>
        [Inject]
        public IUserPreferences UserPreferences { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the auto favourite is enabled.
        /// </summary>
        public bool CanAutoFavourite
        {
            get
            {
                return this._canAutoFavourite;
            }

            set
            {
                // The preference is sent only when the value actually changes.
                if (this.SetProperty(ref this._canAutoFavourite, value, () => this.CanAutoFavourite))
                {
                    this.UpdateAutoFavouritePreference(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the favourites live tile should be updated.
        /// </summary>
        public bool CanUpdateLiveTile
        {
            get
            {
                return this._canUpdateLiveTile;
            }

            set
            {
                if (this.SetProperty(ref this._canUpdateLiveTile, value, () => this.CanUpdateLiveTile))
                {
                    // Like auto favourite, the live tile setting is pushed only when the value
                    // changes.
                    this.UpdateLiveTilePreference(value);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the busy indicator is displayed.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this._isBusy;
            }

            private set
            {
                this.SetProperty(ref this._isBusy, value, () => this.IsBusy);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the preferences have been loaded.
        /// </summary>
        public bool IsInitialised
        {
            get
            {
                return this._isInitialised;
            }

            private set
            {
                this.SetProperty(ref this._isInitialised, value, () => this.IsInitialised);
            }
        }

        /// <summary>
        /// Initialises the view model.
        /// </summary>
        /// <returns>An awaitable task.</returns>
        public async Task Initialise()
        {
            // Without a network the page cannot sync, so the user is sent back with a network
            // error.
            if (this.DeviceNetworkInformation.IsNetworkAvailable)
            {
                this.IsBusy = true;
                // Cleared before syncing so the setters below only update local state and do not
                // write back the loaded values.
                this.IsInitialised = false;

                // If the sync fails, the user is sent back with the last API response and no
                // preferences are loaded.
                bool result = await this.UserPreferences.SyncUserPreferences();
                if (result)
                {
                    if (this.UserPreferences.AllPreferences != null)
                    {
                        if (this.UserPreferences.AllPreferences.Taste != null)
                        {
                            this.CanAutoFavourite = this.UserPreferences.AllPreferences.Taste.Autofavourite;
                        }

                        if (this.UserPreferences.AllPreferences.Notifications != null)
                        {
                            this.CanUpdateLiveTile = this.UserPreferences.AllPreferences.Notifications.All; 
                            // The loaded live tile value is kept so leaving the page can tell
                            // whether the user switched it off.
                            this._origionalUpdateLiveTileValue = this.CanUpdateLiveTile;
                        }
                    }

                    // Set only after the loaded values are applied; after this, toggles are sent
                    // to the service.
                    this.IsInitialised = true;
                }
                else
                {
                    this.GenericErrorGoBack(this.UserPreferences.LastApiResponse);
                }

                // Also runs after the failure branch, so the busy indicator is always cleared once
                // the sync returns.
                this.IsBusy = false;
            }
            else
            {
                this.GenericNetworkUnavailableErrorGoBack();
            }
        }

        /// <summary>
        /// Clears the main tile notification data when live tile updates were switched off.
        /// </summary>
        protected override void NavigatedFromHook()
        {
            // Main tile data is cleared only when live tile updates were on when loaded and are
            // off when leaving.
            if (!this._canUpdateLiveTile && this._origionalUpdateLiveTileValue)
            {
                this.LiveTileManager.ClearNotificationDataFromMainTile();
            }

            base.NavigatedFromHook();
        }

        /// <summary>
        /// Updates the auto favourite preference.
        /// </summary>
        /// <param name="value">The preference value.</param>
        private void UpdateAutoFavouritePreference(bool value)
        {
            // Changes made before initialisation completes are loaded values, not user edits, so
            // they are not sent.
            if (this.IsInitialised)
            {
                this.UserPreferences.SetAutoFavouritePreference(value);
            }
        }

        /// <summary>
        /// Updates the live tile preference.
        /// </summary>
        /// <param name="value">The preference value.</param>
        private void UpdateLiveTilePreference(bool value)
        {
            if (this.IsInitialised)
            {
                this.UserPreferences.SetPushNoticationUserPreference(value);

                // Turning the setting on also registers the device for push notifications; turning
                // it off does not unregister here.
                if (value)
                {
                    this.PushNotifications.RegisterDevice();
                }
            }
        }
    }
}
