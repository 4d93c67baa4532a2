/*
 * Drives a favourite button for one artist. InitializeFavouriteUpdater does nothing unless
 * notifications are enabled; otherwise it binds a lazily created updater to the artist, first
 * signing in and filling the favourite-artists cache when needed. The toggle command then flips
 * the favourite state through that updater and logs the change to analytics. When the signed-in
 * user changes, the updater is dropped so a new one is created on next use, and the cache is
 * reinitialised for the new user.
 */
namespace Nokia.Media.MusicClient.ViewModels.Favourites
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Media.MusicClient.Models.Analytics;
    using Nokia.Media.MusicClient.Models.CommonFeatures;
    using Nokia.Media.MusicClient.ViewModels.Notifications;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Favourites;
    using Nokia.Music.Features.Platform;
    using Nokia.Utilities.Phone.Input;
    using Nokia.Utilities.Phone.Navigation;

    public class FavouriteButtonViewModel : MusicViewModelBase
    {
        private readonly ISignInManager _signInManager;
        /// <summary>
        /// Static with a count of one, so initialisation is serialised across every instance of
        /// this class; it is released in the finally block even when sign-in or cache loading
        /// throws.
        /// </summary>
        private static readonly SemaphoreSlim SemaphoreFavouriteInitialize = new SemaphoreSlim(1);

        private string _eventSource;
        private IFavouriteArtistsCache _favouriteArtistsCache;
        private IFavouriteUpdater _favouriteUpdater;

        public FavouriteButtonViewModel(ISignInManager signInManager)
        {
            _signInManager = signInManager;
            _signInManager.UserChanged += ResetFavouriteUpdater;

            ToggleFavouriteCommand = new DelegateCommand(OnToggleFavouriteCommand);
        }

        [Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        public IFavouriteArtistsCache FavouriteArtistsCache
        {
            // Created on first read from FeatureInjection, so that property must be injected
            // before this getter runs.
            get { return _favouriteArtistsCache ?? (_favouriteArtistsCache = this.FeatureInjection.CreateFavouriteArtistsCache()); }
            set { SetProperty(ref this._favouriteArtistsCache, value, "FavouriteArtistsCache"); }
        }

        public IFavouriteUpdater FavouriteUpdater
        {
            // Assigns through the private setter, so creation also goes through SetProperty; after
            // ResetFavouriteUpdater nulls it, the next read creates a fresh updater.
            get { return _favouriteUpdater ?? (this.FavouriteUpdater = this.FeatureInjection.CreateFavouriteUpdater()); }
            private set { SetProperty(ref _favouriteUpdater, value); }
        }

        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics { private get; set; }

        [Inject]
        public INavigationModel Navigation { get; set; }

        [Inject]
        public INotificationsEnabledModel NotificationsEnabled { get; set; }

        public ICommand ToggleFavouriteCommand { get; private set; }

        public void InitializeFavouriteUpdater(string artistId, string artistName, string eventSource)
        {
            // if notifications are not enabled - return
            if (!this.NotificationsEnabled.NotificationsEnabled)
            {
                return;
            }

            // An async void call, so this method returns before initialisation completes.
            DoInitialiseAsync(artistId, artistName, eventSource);
        }

        private async void DoInitialiseAsync(string artistId, string artistName, string eventSource)
        {
            try
            {
                await SemaphoreFavouriteInitialize.WaitAsync();
                _eventSource = eventSource;

                // For a new artist the account must first reach the signed-in state; if
                // ToStateAsync returns false, the updater is left unbound for this artist.
                if (!this.FavouriteUpdater.IsInitialisedFor(artistId, artistName))
                {
                    if (await this.FeatureInjection.AccountInstance.ToStateAsync(AccountStateRequirement.SignIn).ConfigureAwait(false))
                    {
                        // The cache is initialised with the current user id only if it has not
                        // been initialised yet.
                        if (!this.FavouriteArtistsCache.IsInitalized)
                        {
                            await this.FavouriteArtistsCache.Initialize(this.FeatureInjection.AccountInstance.ToUserId()).ConfigureAwait(false);
                        }

                        this.FavouriteUpdater.Initialise(artistId, artistName);
                    }
                }
                else
                {
                    // In case the favourite updater is already initialized the favourite button should
                    // show the state of the current favourite updater.
                    this.FavouriteUpdater.Initialise(artistId, artistName);
                }
            }
            finally
            {
                SemaphoreFavouriteInitialize.Release();
            }
        }

        /// <summary>
        /// Toggles the favourite state of the artist, if an active network connection exists.
        /// If no active network connection exists, the user is shown a network unavailable error.
        /// </summary>
        private async void OnToggleFavouriteCommand()
        {
            if (!this.DeviceNetworkInformation.IsNetworkAvailable)
            {
                this.GenericNetworkUnavailableError();
                return;
            }

            // Read before the toggle, so the analytics call receives the state from before the
            // change.
            var favourited = this.FavouriteUpdater.IsFavourited;
            await this.FavouriteUpdater.ToggleFavouriteCommand.ExecuteAsync(this).ConfigureAwait(false);
            MusicClientAnalytics.LogArtistFavourited(this.Navigation.CurrentPage, favourited, this.FavouriteUpdater.ArtistId, this._eventSource);
        }

        private void ResetFavouriteUpdater()
        {
            this.FavouriteUpdater = null;
            // With no current user the existing cache is left as it is; the Initialize call here
            // is not awaited.
            if (_signInManager.CurrentUser != null)
            {
                this.FavouriteArtistsCache.Initialize(_signInManager.CurrentUser.ToUserId());
            }
        }
    }
}
