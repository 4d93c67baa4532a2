using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Music.Features;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Notifications;
using Nokia.Music.Features.RecentlyPlayed;
using Nokia.Music.Features.UserOperations;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Types;
using Nokia.Service.Analytics;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.LiveTiles;
using Nokia.Utilities.Phone.Tasks;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Debugging;
using Nokia.Media.MusicClient.Models.AppTile;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Media.MusicClient.Models.Favourites;
using Nokia.Media.MusicClient.Models.Gigs;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.Models.Media;
using Nokia.Media.MusicClient.Models.Panorama;
using Nokia.Media.MusicClient.Models.PlayHistory;
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Media.MusicClient.Models.Radio.Data;
using Nokia.Media.MusicClient.Models.Radio.Enabled;
using Nokia.Media.MusicClient.Models.Radio.LiveTile;
using Nokia.Media.MusicClient.Models.Radio.Offline;
using Nokia.Media.MusicClient.Models.Radio.PlayMe;
using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Media.MusicClient.Models.Radio.Recent;
using Nokia.Media.MusicClient.Models.Search;
using Nokia.Media.MusicClient.Models.Store;
using Nokia.Media.MusicClient.Models.Taste;
using Nokia.Media.MusicClient.Models.Version;
using Nokia.Media.MusicClient.ViewModels.Notifications;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Media.MusicClient.UIControls.Toast;

namespace Nokia.Media.MusicClient.ViewModels
{
    /// <summary>
    /// View model for the home panorama. Event handlers are attached in NavigatedToHook and
    /// detached in NavigatedFromHook, so each visit to the page must pair the two calls or handlers
    /// will stack up.
    /// </summary>
    public class MainViewModel : MusicViewModelBase
    {
        // Settings key to remember whether the taste profile has been checked on the first run.
        private const string HasCheckedTasteProfileOnFTU = "HasCheckedTasteProfileOnFTU";

        // Settings key to remember whether the store not found message has ever been displayed to the user. We only want to ever display it once.
        private const string HasShownStoreNotFoundMessage = "HasShownStoreNotFoundMessage";

        // number of stations in recent context.
        private const short RecentRadioStationsHistoryLength = 2;

        private int _activeDownloads;
        private bool _checkingTasteProfile;
        private bool _getMessagesRequested;
        private Nokia.Music.Features.Notifications.INotificationInbox _notificationInbox;
        private Nokia.Media.MusicClient.Models.Radio.Offline.IOfflineRadio _offlineRadio;
        private bool _isPlayMeOfflineEnabled = true;
        private bool _isPlayMePinEnabled;
        private bool _liveTileUpdatedSinceLaunch;
        private Nokia.Media.MusicClient.Models.Panorama.IPanoramaModel _panoramaModel;
        private Nokia.Media.MusicClient.Models.Radio.Enabled.IRadioEnabled _radioEnabled;
        private bool _refresh;
        private TextInputRateLimiter _searchSuggestionsLimiter;
        private string _searchText;
        private int _unreadMessageCount;

        public MainViewModel(IGigsEnabledModel gigEnabledModel)
        {
            GigEnabledModel = gigEnabledModel;

            // Pre-filled with RecentRadioStationsHistoryLength nulls so the bound list always has
            // a fixed number of slots; RefreshAllPanoRadioStation keeps this by padding its result
            // with nulls to the same length.
            RecentRadioStations = new OptimisedObservableCollection<RadioStationViewModelEntryDecorator>(Enumerable.Repeat<RadioStationViewModelEntryDecorator>(null, RecentRadioStationsHistoryLength));
            // Holds at most 3 tracks. Two entries count as the same when both are non-null and
            // their Artwork and ArtistName match, so different songs from one album by one artist
            // collapse into a single entry.
            RecentLocalMedia = new RecentlyPlayedQueue<Nokia.Media.MusicClient.Models.PlayHistory.IRecentTrack>(
                3,
                (localMedia1, localMedia2) => localMedia1 != null
                                              && localMedia2 != null
                                              && localMedia1.Artwork == localMedia2.Artwork
                                              && localMedia1.ArtistName == localMedia2.ArtistName);
            
            RadioNavigateCommand = new DelegateCommand(OnRadioNavigateCommand);
            CreateRadioNavigateCommand = new DelegateCommand(OnCreateRadioNavigateCommand);
            OfflineRadioNavigateCommand = new DelegateCommand(OnOfflineRadioNavigateCommand);
            MyAccountNavigateCommand = new DelegateCommand(OnMyAccountNavigateCommand);
            DownloadsNavigateCommand = new DelegateCommand(OnDownloadsNavigateCommand);
            MyMusicNavigateCommand = new DelegateCommand(OnMyMusicNavigateCommand);
            StoreNavigateCommand = new DelegateCommand(OnStoreNavigateCommand);
            LaunchUpdateCommand = new DelegateCommand(OnLaunchUpdateCommand);
            FavouritesNavigateCommand = new DelegateCommand(OnFavouritesNavigateCommand);
            HelpNavigateCommand = new DelegateCommand(OnHelpNavigateCommand);
            PlayerNavigateCommand = new DelegateCommand(OnPlayerNavigateCommand);
            PlayerHistoryNavigateCommand = new DelegateCommand(OnPlayerHistoryNavigateCommand);
            PlayLocalMediaCommand = new DelegateCommand<Nokia.Media.MusicClient.Models.PlayHistory.IRecentTrack>(OnPlayLocalMediaCommand);
            InboxNavigateCommand = new DelegateCommand(OnInboxNavigateCommand);
            PinToStartCommand = new DelegateCommand<Mix>(OnPinToStartCommand);
            AddRecentStationOfflineCommand = new DelegateCommandAsync<RadioStationViewModelEntryDecorator>(OnAddRecentStationOfflineCommand);
            PinRecentStationToStartCommand = new DelegateCommand<RadioStationViewModelEntryDecorator>(OnPinRecentStationToStartCommand);
            PlayRecentRadioStationCommand = new DelegateCommand<RadioStationViewModelEntryDecorator>(OnPlayRecentRadioStationCommand);
            RenderAppTileCommand = new DelegateCommand(OnRenderAppTileCommand);
            PlayMeCommand = new DelegateCommandAsync(OnPlayMeCommand);

            // Pano commands
            PinPlayMeToStartCommand = new DelegateCommand(OnPinPlayMeToStartCommand);
            PinOfflineToStartCommand = new DelegateCommand(OnPinOfflineToStartCommand);
            PinRadioToStartCommand = new DelegateCommand(OnPinRadioToStartCommand);
            PinCreateRadioToStartCommand = new DelegateCommand(OnPinCreateRadioToStartCommand);
            PinFavouritesToStartCommand = new DelegateCommand(OnPinFavouritesToStartCommand);
            PinStoreToStartCommand = new DelegateCommand(OnPinStoreToStartCommand);
            PinMyMusicToStartCommand = new DelegateCommand(OnPinMyMusicToStartCommand);
            OfflinePlayMeCommand = new DelegateCommandAsync(OnOfflinePlayMeCommand);

            // Search commands
            SearchCommand = new DelegateCommand(OnSearchCommand);
            RecentSearchCommand = new DelegateCommand<string>(OnRecentSearchCommand);
            GetSuggestionsCommand = new DelegateCommand<string>(OnGetSuggestionsCommand);
        }

        [Inject]
        public IAppTileModel AppTileModel { private get; set; }

        [Inject]
        public IApplicationSettings ApplicationSettings { private get; set; }

        [Inject]
        public IDownloadPipeline DownloadPipeline { private get; set; }

        [Inject]
        public IFavouriteArtistImageModel FavouriteArtistImageModel { get; set; }

        [Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        [Inject]
        public IInitiatePlaybackModel InitiatePlaybackModel { private get; set; }

        [Inject]
        public ILiveTileManager LiveTileManager { private get; set; }

        [Inject]
        public IMediaLibrary MediaLibrary { private get; set; }

        [Inject]
        public IMusicClientAnalytics MusicAnalytics { get; set; }

        [Inject]
        public INmuUserOperationFactory NmuUserOperationFactory { private get; set; }

        [Inject]
        public INokiaAccountSettings NokiaAccountSettings { private get; set; }

        [Inject]
        public INotificationsEnabledModel NotificationsEnabledModel { private get; set; }

        [Inject]
        public INowPlayingModel NowPlayingModel { get; set; }

        [Inject]
        public IOfflineRadio OfflineRadio
        {
            private get { return _offlineRadio; }
            set
            {
                // Only the first injected value is kept and subscribed to, so a second injection
                // can never subscribe StationAdded and StationRemoved twice. The value must not be
                // null, since its events are subscribed right away.
                if (_offlineRadio == null)
                {
                    _offlineRadio = value;
                    _offlineRadio.StationAdded += OnStationAdded;
                    _offlineRadio.StationRemoved += OnStationRemoved;
                }
            }
        }

        [Inject]
        public IPanoramaModel PanoramaModel
        {
            private get { return _panoramaModel; }
            set
            {
                // Only the first injected instance is kept, so the home view events are never
                // handled twice.
                if (_panoramaModel == null)
                {
                    _panoramaModel = value;
                    _panoramaModel.HomeViewBeingFetched += OnHomeViewDataBeingFetched;
                    _panoramaModel.HomeViewFetched += OnHomeViewDataFetched;
                }
            }
        }

        [Inject]
        public IPanoramaTileModel PanoramaTileModel { private get; set; }

        [Inject]
        public IPhoneTasks PhoneTasks { private get; set; }

        [Inject]
        public IPlayHistoryModel PlayHistoryModel { private get; set; }

        [Inject]
        public IPlayMeTileModel PlayMeTileModel { private get; set; }

        [Inject]
        public IPlayerModel PlayerModel { get; set; }

        [Inject]
        public IRadioContextFactory RadioContextFactory { private get; set; }

        [Inject]
        public IRadioEnabled RadioEnabled
        {
            get { return _radioEnabled; }
            set
            {
                // Unlike the guarded setters above, every assignment adds another handler, so
                // setting this more than once runs RefreshAllPanoRadioStation once per assignment
                // on every change. Handlers on earlier instances are never detached.
                _radioEnabled = value;
                _radioEnabled.RadioEnabledChanged += (o, e) => RefreshAllPanoRadioStation();
            }
        }

        [Inject]
        public IRadioTileModel RadioTileModel { private get; set; }

        [Inject]
        public IRecentRadioModel RecentRadioModel { private get; set; }

        [Inject]
        public IRecentSearchFactory RecentSearchFactory { private get; set; }

        [Inject]
        public IStoreSearchSuggestions SearchSuggestions { get; set; }

        [Inject]
        public IShouldShowStoreModel ShouldShowStoreModel { private get; set; }

        [Inject]
        public ISignInManager SignInManager { private get; set; }

        [Inject]
        public IStoreSettings StoreSettings { private get; set; }

        [Inject]
        public ITasteProfile TasteProfile { get; set; }

        [Inject]
        public IToaster Toaster { private get; set; }

        [Inject]
        public IUpdateManager UpdateManager { get; set; }

        [Inject]
        public IUserPreferences UserPreferences { private get; set; }

        public int ActiveDownloads
        {
            get
            {
                return _activeDownloads;
            }

            private set
            {
                SetProperty(ref _activeDownloads, value, "ActiveDownloads");
            }
        }

        public ICommand AddRecentStationOfflineCommand { get; private set; }

        public bool CheckingTasteProfile
        {
            get
            {
                return _checkingTasteProfile;
            }

            set
            {
                SetProperty(ref _checkingTasteProfile, value, "CheckingTasteProfile");
            }
        }

        public ICommand CreateRadioNavigateCommand { get; private set; }

        public ICommand DebugNavigateCommand { get; private set; }

        public ICommand DownloadsNavigateCommand { get; private set; }

        public ICommand FavouritesNavigateCommand { get; private set; }

        public ICommand GetSuggestionsCommand { get; private set; }

        public IGigsEnabledModel GigEnabledModel { get; private set; }

        public ICommand HelpNavigateCommand { get; private set; }

        public ICommand InboxNavigateCommand { get; private set; }

        public bool IsPlayMeOfflineEnabled
        {
            get { return _isPlayMeOfflineEnabled; }
            set { SetProperty(ref _isPlayMeOfflineEnabled, value, "IsPlayMeOfflineEnabled"); }
        }

        public bool IsPlayMePinEnabled
        {
            get { return _isPlayMePinEnabled; }
            set { SetProperty(ref _isPlayMePinEnabled, value, "IsPlayMePinEnabled"); }
        }

        public ICommand LaunchUpdateCommand { get; private set; }

        public ICommand MyAccountNavigateCommand { get; private set; }

        public ICommand MyMusicNavigateCommand { get; private set; }

        public Nokia.Music.Features.Notifications.INotificationInbox NotificationInbox
        {
            get
            {
                // Created lazily on first read and then cached. If the factory returns null, it is
                // asked again on the next read.
                return _notificationInbox ?? (_notificationInbox = FeatureInjection.CreateNotificationInbox());
            }
        }

        public ICommand OfflinePlayMeCommand { get; private set; }

        public ICommand OfflineRadioNavigateCommand { get; private set; }

        public ICommand PinCreateRadioToStartCommand { get; private set; }

        public ICommand PinFavouritesToStartCommand { get; private set; }

        public ICommand PinMyMusicToStartCommand { get; private set; }

        public ICommand PinOfflineToStartCommand { get; private set; }

        public ICommand PinPlayMeToStartCommand { get; private set; }

        public ICommand PinRadioToStartCommand { get; private set; }

        public ICommand PinRecentStationToStartCommand { get; private set; }

        public ICommand PinStoreToStartCommand { get; private set; }

        public ICommand PinToStartCommand { get; private set; }

        public ICommand PlayLocalMediaCommand { get; private set; }

        public ICommand PlayMeCommand { get; private set; }

        public ICommand PlayRecentRadioStationCommand { get; private set; }

        public ICommand PlayerHistoryNavigateCommand { get; private set; }

        public ICommand PlayerNavigateCommand { get; private set; }

        public ICommand RadioNavigateCommand { get; private set; }

        public IRecentlyPlayedQueue<IRecentTrack> RecentLocalMedia { get; protected set; }

        public OptimisedObservableCollection<RadioStationViewModelEntryDecorator> RecentRadioStations { get; private set; }

        public IRecentSearches RecentSearch { get; private set; }

        public ICommand RecentSearchCommand { get; private set; }

        public ICommand RenderAppTileCommand { get; private set; }

        public ICommand SearchCommand { get; private set; }

        public string SearchText
        {
            get
            {
                return _searchText;
            }

            set
            {
                SetProperty(ref _searchText, value, "SearchText");
            }
        }

        public ICommand StoreNavigateCommand { get; protected set; }

        public OptimisedObservableCollection<string> Suggestions
        {
            get { return SearchSuggestions.Suggestions; }
        }

        public int UnreadMessageCount
        {
            get
            {
                return _unreadMessageCount;
            }

            set
            {
                SetProperty(ref _unreadMessageCount, value, "UnreadMessageCount");
            }
        }

        private TextInputRateLimiter SearchSuggestionsLimiter
        {
            get
            {
                // Created on first use because ApplicationDispatcher is not needed until
                // suggestions are first requested. Every suggestion query goes through this
                // limiter before DoSearchSuggestions runs.
                return _searchSuggestionsLimiter ?? (_searchSuggestionsLimiter = new TextInputRateLimiter(ApplicationDispatcher, DoSearchSuggestions));
            }
        }

        public string DetermineDefaultSearchText()
        {
            if (!GigEnabledModel.GigsEnabled)
            {
                return Translations.Resource.SearchBoxFieldTextNoGigs;
            }
            else
            {
                return Translations.Resource.SearchBoxFieldText;
            }
        }

        protected void GetRecentLocalMediaFromDatabase()
        {
            // The history query runs off the UI thread. The result is swapped into
            // RecentLocalMedia through the dispatcher because the collection is bound to the UI.
            // The count of 3 matches the capacity given to the queue in the constructor.
            Task.Run(
                () =>
                {
                    var activeSong = GetRecentTrackFromNowPlayingModel();
                    var recentLocalMedia = PlayHistoryModel.FetchDistinctRecentlyPlayedLocalMedia(activeSong, 3);
                    ApplicationDispatcher.UiDispatch(() => RecentLocalMedia.SwitchTo(recentLocalMedia, activeSong));
                });
        }

        protected override void NavigatedFromHook()
        {
            base.NavigatedFromHook();

            DownloadPipeline.DownloadAdded -= UpdateDownloadCount;
            DownloadPipeline.DownloadFinished -= UpdateDownloadCount;

            NowPlayingModel.NavigatedFrom();
            NowPlayingModel.ActiveSongChanged -= OnActiveSongChanged;
            TasteProfile.UserTasteProfileStateChanged -= OnUserTasteProfileStateChanged;
            SignInManager.UserChanged -= SignInManagerUserChanged;
        }

        protected override void NavigatedToHook()
        {
            base.NavigatedToHook();

            // Cleared before the first-run check in case an earlier check was left unfinished when
            // the page was left.
            CheckingTasteProfile = false;

            // Check whether a taste profile exists on the first run.
            CheckFTUTasteProfile();

            DownloadPipeline.DownloadAdded += UpdateDownloadCount;
            DownloadPipeline.DownloadFinished += UpdateDownloadCount;

            NowPlayingModel.NavigatedTo();
            NowPlayingModel.ActiveSongChanged += OnActiveSongChanged;
            PlayerModel.SyncBackgroundPlayerTrack();
            SignInManager.UserChanged += SignInManagerUserChanged;
            TasteProfile.UserTasteProfileStateChanged += OnUserTasteProfileStateChanged;

            // Subscribing does not report downloads that are already running, so the count is read
            // once here. The null argument is fine because UpdateDownloadCount ignores its
            // parameter.
            UpdateDownloadCount(null);

            RaisePropertyChanged("NowPlayingModel");

            // This fetches only when an earlier home view fetch failed with an error status, which
            // sets _refresh.
            TryRefreshData();
            RefreshAllPanoRadioStation();
            GetRecentLocalMediaFromDatabase();
            RefreshRecentSearches();

            // Called directly so the unread count is fetched on every visit, not only when the
            // signed-in user changes.
            SignInManagerUserChanged();

            // Called directly so the Play Me pin and offline flags match the cached profile state
            // before any change event fires.
            OnUserTasteProfileStateChanged();

            SearchText = DetermineDefaultSearchText();
        }

        protected void OnActiveSongChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged("NowPlayingModel");
            RefreshLocalMedia();
        }

        protected void RefreshLocalMedia()
        {
            // Only tracks without an EntityId are added here. Tracks that have one are recorded
            // elsewhere, and GetRecentLocalMediaFromDatabase reloads them.
            if (NowPlayingModel.EntityId == null)
            {
                // For On the fly content, we simply add it to our queue since we are not saving this result on the server.
                var activeSong = GetRecentTrackFromNowPlayingModel();
                ApplicationDispatcher.UiDispatch(() => RecentLocalMedia.Add(activeSong));
            }
        }

        private async void CheckFTUTasteProfile()
        {
            // The flag is stored before the check is awaited, so the first-run check happens at
            // most once even if it fails or the page is left during the check. This is an async
            // void method, so exceptions from the check are not seen by NavigatedToHook.
            if (!ApplicationSettings.Contains(HasCheckedTasteProfileOnFTU))
            {
                ApplicationSettings.Set(HasCheckedTasteProfileOnFTU, true);

                await CheckTasteProfile().ConfigureAwait(false);
            }
            else if (!TasteProfile.CurrentUserTasteProfileState.HasValue)
            {
                // On later runs with no cached state, the state is only refreshed in the
                // background, with no navigation and no error shown.
                Task.Run(() => RefreshTasteProfileStateAsync());
            }
        }

        /// <summary>
        /// Returns true only when a profile exists. NoProfile also opens the first-run artist
        /// picker. Any state not handled by the switch is logged and shown as a service error.
        /// CheckingTasteProfile is cleared on every path that returns.
        /// </summary>
        private async Task<bool> CheckTasteProfile()
        {
            CheckingTasteProfile = true;

            var tasteProfileState = await TasteProfile.CheckTasteProfileExists();

            switch (tasteProfileState)
            {
                case TasteProfileState.HasProfile:
                    CheckingTasteProfile = false;
                    return true;

                case TasteProfileState.NoProfile:
                    // The second argument is the value put into the {0} placeholder, so the page
                    // opens with isFirstTimeUse=False.
                    Navigation.NavigateTo("/Pages/FTU/SelectArtistsFTU.xaml?isFirstTimeUse={0}", false);
                    CheckingTasteProfile = false;
                    return false;

                case TasteProfileState.CannotCheck:
                    GenericNetworkUnavailableError();
                    CheckingTasteProfile = false;
                    return false;
            }

            Logger.Warning(this, "Taste profile could not be checked: {0}", tasteProfileState);
            CheckingTasteProfile = false;
            GenericServiceError();
            return false;
        }

        private void DoSearchSuggestions(string searchTerm)
        {
            SearchSuggestions.Search(searchTerm);
        }

        private RecentTrack GetRecentTrackFromNowPlayingModel()
        {
            var activeSong = new RecentTrack
            {
                ArtistName = NowPlayingModel.ArtistName,
                Artwork = NowPlayingModel.AlbumArt == null ? null : NowPlayingModel.AlbumArt.ToString(),
                Name = NowPlayingModel.Name
            };

            return activeSong;
        }

        private async Task GetUnreadMessageCountAsync()
        {
            if (NotificationsEnabledModel.NotificationsEnabled && NotificationInbox != null)
            {
                // Acts as a busy flag so SignInManagerUserChanged does not start a second fetch
                // while this one runs. If an awaited call throws, the flag stays true and later
                // fetches are skipped.
                _getMessagesRequested = true;

                if (await FeatureInjection.AccountInstance.ToStateAsync(AccountStateRequirement.SilentSignIn).ConfigureAwait(false))
                {
                    var unreadMessageCount = await NotificationInbox.GetUnreadMessageCountFromService().ConfigureAwait(false);
                    // Because of ConfigureAwait(false) this setter can run off the UI thread. Only
                    // the live tile update is sent through the dispatcher.
                    UnreadMessageCount = unreadMessageCount;
                    ApplicationDispatcher.UiDispatch(OnUnreadMessageCountUpdated);
                }

                _getMessagesRequested = false;
            }
        }

        private async Task OnAddRecentStationOfflineCommand(RadioStationViewModelEntryDecorator station)
        {
            // The station is marked offline and the offline page opened only when AddStation
            // reports success. OnStationAdded may also set IsOffline for the same entry.
            var wasStationAdded = await OfflineRadio.AddStation(station.Parent);

            if (wasStationAdded)
            {
                station.IsOffline = true;
                Navigation.NavigateTo("/Pages/Radio/RadioOffline.xaml");
            }
        }

        private void OnCreateRadioNavigateCommand()
        {
            Navigation.NavigateTo("/Pages/Radio/RadioCreate.xaml");
        }

        private void OnDebugNavigateCommand()
        {
            Navigation.NavigateTo("/Pages/Debugging/DebugMenuPage.xaml");
        }

        private void OnDownloadPipelineOnActiveDownloadsAdded(object sender, EventArgs e)
        {
            UpdateDownloadCount(null);
        }

        private void OnDownloadsNavigateCommand()
        {
            Navigation.NavigateTo("/Pages/DownloadManager/DownloadManager.xaml");
        }

        private void OnFavouritesNavigateCommand()
        {
            // Favourites is pivot index 1 of the inbox page. OnInboxNavigateCommand opens index 0
            // of the same page.
            Navigation.NavigateTo(string.Format("/Pages/NotificationInbox/Inbox.xaml?pivotIndex={0}", 1));
        }

        private void OnGetSuggestionsCommand(string query)
        {
            SearchSuggestionsLimiter.Input(query);
        }

        private void OnHelpNavigateCommand()
        {
            MusicAnalytics.LogEvent(new AnalyticsLogEvent { EventName = "ClickedHelp", LogLevel = Nokia.Service.Analytics.LogLevel.Secondary, Type = EventTypes.ActivityEvent, ViewName = "MainPage" });
            PhoneTasks.LaunchWebBrowser(NokiaAccountSettings.SupportUrl);
        }

        private void OnHomeViewDataBeingFetched(object sender, EventArgs args)
        {
            ApplicationDispatcher.UiDispatch(ResetNetworkAvailability);
        }

        private void OnHomeViewDataFetched(object sender, PanoramaEventArgs eventArgs)
        {
            ApplicationDispatcher.UiDispatch(
                () =>
                {
                    // If no HomeApiData was returned, let's see if we can show the user a relevant
                    // network error message.
                    if (eventArgs.HomeView == null && eventArgs.ErrorStatus.HasValue)
                    {
                        // Marks the home data as stale so the next TryRefreshData, run on the next
                        // visit to the page, fetches it again.
                        _refresh = true;

                        SetNetworkAvailabilityFromServiceResponse((Nokia.Service.Media.ApiCommandStatusCode)eventArgs.ErrorStatus.Value);
                    }

                    // If check for the store not found flag maybe display a toast message.
                    if (eventArgs.HomeView != null && eventArgs.HomeView.StoreNotFound
                        && !ApplicationSettings.Contains(HasShownStoreNotFoundMessage))
                    {
                        Toaster.ShowStoreNotFoundMessage(ApplicationCulture.Territory, ApplicationCulture.Language);

                        ApplicationSettings.Set(HasShownStoreNotFoundMessage, true);
                    }
                });
        }

        private void OnInboxNavigateCommand()
        {
            Navigation.NavigateTo(string.Format("/Pages/NotificationInbox/Inbox.xaml?pivotIndex={0}", 0));
        }

        private void OnLaunchUpdateCommand()
        {
            UpdateManager.LaunchUpdate();
        }

        private void OnMyAccountNavigateCommand()
        {
            Navigation.NavigateTo("/Pages/Settings/Settings.xaml");
        }

        private void OnMyMusicNavigateCommand()
        {
            Navigation.NavigateTo("/Pages/MyMusic/MyMusic.xaml");
        }

        private async Task OnOfflinePlayMeCommand()
        {
            // Both the profile check and taking Play Me offline run with ConfigureAwait(false), so
            // the navigation after success is sent back through the dispatcher in
            // TakePlayMeOfflineAsync.
            var tasteCheckResult = await CheckTasteProfile().ConfigureAwait(false);

            if (tasteCheckResult)
            {
                await TakePlayMeOfflineAsync().ConfigureAwait(false);
            }
        }

        private void OnOfflineRadioNavigateCommand()
        {
            Navigation.NavigateTo("/Pages/Radio/RadioOffline.xaml");
        }

        private void OnPinCreateRadioToStartCommand()
        {
            PanoramaTileModel.PinCreateRadio();
        }

        private void OnPinFavouritesToStartCommand()
        {
            PanoramaTileModel.PinFavourites();
        }

        private void OnPinMyMusicToStartCommand()
        {
            PanoramaTileModel.PinMyMusic();
        }

        private void OnPinOfflineToStartCommand()
        {
            PanoramaTileModel.PinOfflineRadio();
        }

        private void OnPinPlayMeToStartCommand()
        {
            PlayMeTileModel.Pin();
        }

        private void OnPinRadioToStartCommand()
        {
            PanoramaTileModel.PinRadio();
        }

        private void OnPinRecentStationToStartCommand(RadioStationViewModelEntryDecorator station)
        {
            RadioTileModel.Pin(station.Parent);
        }

        private void OnPinStoreToStartCommand()
        {
            PanoramaTileModel.PinStore();
        }

        private void OnPinToStartCommand(Mix radioStation)
        {
            RadioTileModel.Pin(radioStation);
        }

        private void OnPlayLocalMediaCommand(IRecentTrack localMediaTrack)
        {
            if (localMediaTrack == null)
            {
                return;
            }

            RadioDebug.WriteLine(DebugPlayState.PlayerStates, GetType());

            // MediaLibrary.Songs collection should be guaranteed to be not null. If it is,
            // then there is something VERY wrong with the setup of MediaLibrary.
            if (MediaLibrary.Songs != null)
            {
                // Songs are matched by name only. If two library songs share a name, the first one
                // found is played.
                var localMedia = MediaLibrary.Songs.FirstOrDefault(s => s.Name == localMediaTrack.Name);
                
                if (localMedia != null)
                {
                    // Detached before playback starts so the track started here is not added again
                    // through RefreshLocalMedia. It is attached again in NavigatedToHook when the
                    // user returns.
                    NowPlayingModel.ActiveSongChanged -= OnActiveSongChanged;
                    // Plays from the whole library, starting at the matched song and its album.
                    InitiatePlaybackModel.PlayLocalMedia(LocalMediaPlaybackType.All, localMedia.Id, false, 0, localMedia.Album.Id);
                    Navigation.NavigateTo("/Pages/Player/Player.xaml");
                }
                else
                {
                    // The track is no longer in the library, so it is removed from history and the
                    // list is reloaded before the user is told.
                    PlayHistoryModel.Remove(localMediaTrack.ArtistName, localMediaTrack.Name);
                    GetRecentLocalMediaFromDatabase();
                    MessageBox.BeginShow(
                        Translations.Resource.RecentlyPlayedTrackDeletedMessageTitle,
                        Translations.Resource.RecentlyPlayedTrackDeletedMessageBody,
                        new[] { Translations.Resource.MessageBoxOkButton });
                }
            }
            else
            {
                RadioDebug.WriteText("MediaLibrary.Songs collection is null. Something really wrong with the setup of MediaLibrary");
            }
        }

        private async Task OnPlayMeCommand()
        {
            var tasteCheckResult = await CheckTasteProfile().ConfigureAwait(false);

            if (tasteCheckResult)
            {
                InitiatePlaybackModel.Play(new Mix { Name = Translations.Resource.PanoPlayMeButton }, HistorySettings.RecordAccurately);
            }
        }

        private void OnPlayRecentRadioStationCommand(RadioStationViewModelEntryDecorator station)
        {
            if (station == null)
            {
                // Unlike OnPlayLocalMediaCommand, a null argument throws here instead of being
                // ignored.
                throw new ArgumentNullException("station");
            }

            var mix = station.Parent;

            InitiatePlaybackModel.Play(mix, HistorySettings.RecordAccurately);
        }

        private void OnPlayerHistoryNavigateCommand()
        {
            Navigation.NavigateTo("/Pages/PlayerHistory/PlayerHistory.xaml");
        }

        private void OnPlayerNavigateCommand()
        {
            // Offline and device-library playback skip the account step. Any other source needs
            // a working account (the cached one, signed in or anonymous) first, and only after that
            // is the player opened and the track resumed.
            if (PlayerModel.IsOffline || PlayerModel.RadioType == Service.Media.Types.Radio.MusicSourceType.DeviceLibrary)
            {
                Navigation.NavigateTo("/Pages/Player/Player.xaml");

                ResumeCurrentTrackIfRequired();

                return;
            }

            var userOperation = NmuUserOperationFactory.CreateNmuActivationRadioOperation(
                            AccountStateRequirement.Connected,
                            a => Task.Run(
                                () => ApplicationDispatcher.UiDispatch(
                                    () =>
                                    {
                                        Navigation.NavigateTo("/Pages/Player/Player.xaml");
                                        ResumeCurrentTrackIfRequired();
                                    })));

            // The returned task is not awaited, so navigation happens only when the operation's
            // callback runs.
            FeatureInjection.AccountInstance.ToStateAsync(userOperation);
        }

        private void OnRadioNavigateCommand()
        {
            Navigation.NavigateTo("/Pages/Radio/RadioMixes.xaml");
        }

        private void OnRecentSearchCommand(string query)
        {
            var recentSearchLogEvent = new AnalyticsLogEvent
            {
                EventName = "RecentSearch",
                LogLevel = Nokia.Service.Analytics.LogLevel.Secondary,
                Type = EventTypes.ActivityEvent,
                ViewName = "MainPage"
            };

            recentSearchLogEvent.CustomProperties.Add("params", query);

            MusicAnalytics.LogEvent(recentSearchLogEvent);

            // The raw query is both logged to analytics and passed in the page query string.
            Navigation.NavigateTo("/Pages/Store/SearchResults.xaml?searchText={0}", query);
        }

        private void OnRenderAppTileCommand()
        {
            // The tile is rendered at most once per instance, however many times the command
            // fires.
            if (_liveTileUpdatedSinceLaunch)
            {
                return;
            }

            _liveTileUpdatedSinceLaunch = true;
            ApplicationDispatcher.UiDispatch(
                () =>
                {
                    AppTileModel.UpdateAppTileImages();

                    // When no valid song is loaded, the tile is reset after its images are
                    // updated, so no stale now-playing art is left on it.
                    if (!NowPlayingModel.ActiveSongValidForPlayback)
                    {
                        AppTileModel.ResetAppTile();
                    }
                });
        }

        private void OnSearchCommand()
        {
            var searchedTrimmed = this.SearchText != null ? this.SearchText.Trim() : string.Empty;

            // The search is skipped when the text is still the placeholder or is only whitespace.
            // The untrimmed text is what gets sent.
            if (this.SearchText != DetermineDefaultSearchText() &&
                    searchedTrimmed.Length > 0)
            {
                Navigation.NavigateTo("/Pages/Store/SearchResults.xaml?searchText={0}", this.SearchText);
            }
        }

        private void OnStationAdded(object sender, RadioInstanceEventArgs args)
        {
            var addedRadioStation = args.RadioInstance;
            // Only stations in the recent list are updated. The null padding slots are handled
            // inside FindMatchingEntry.
            var offlineRecentRadioStation = RecentRadioStations.FindMatchingEntry(addedRadioStation);

            if (offlineRecentRadioStation != null)
            {
                    ApplicationDispatcher.UiDispatch(() =>
                    {
                        offlineRecentRadioStation.IsOffline = true;
                        offlineRecentRadioStation.OfflineInstance = args.RadioInstance;
                    });
            }
        }

        private void OnStationRemoved(object sender, RadioInstanceEventArgs args)
        {
            var removedRadioStation = args.RadioInstance;
            var offlinedRecentRadioStation = RecentRadioStations.FindMatchingEntry(removedRadioStation);

            if (offlinedRecentRadioStation != null)
            {
                ApplicationDispatcher.UiDispatch(() =>
                {
                    offlinedRecentRadioStation.IsOffline = false;
                });
            }
        }

        private void OnStoreNavigateCommand()
        {
            Navigation.NavigateTo("/Pages/Store/StoreMain.xaml");
        }

        private async void OnUnreadMessageCountUpdated()
        {
            if (await UserPreferences.CanUseLiveTile().ConfigureAwait(false))
            {
                LiveTileManager.UpdateLiveTileCount(UnreadMessageCount);
            }
        }

        private void OnUserTasteProfileStateChanged()
        {
            // This reads the cached state only, with no network call, so it is cheap enough to run
            // on every visit to the page.
            TasteProfileState tasteProfileState = TasteProfile.CheckCachedTasteProfile();

            if (tasteProfileState == TasteProfileState.HasProfile)
            {
                IsPlayMePinEnabled = true;
                // A new empty Mix stands for the Play Me station. The same value is used in
                // TakePlayMeOfflineAsync.
                IsPlayMeOfflineEnabled = OfflineRadio.CanCreateOfflineInstance(new Mix());
            }
            else
            {
                IsPlayMePinEnabled = false;
                IsPlayMeOfflineEnabled = false;
            }
        }

        private void ResumeCurrentTrackIfRequired()
        {
            if (PlayerModel.ActiveSong != null)
            {
                PlayerModel.Play();
            }
        }

        private void RefreshAllPanoRadioStation()
        {
            Task.Run(
                () =>
                {
                    if (RadioEnabled.AnyRadioEnabled)
                    {
                        // Runs in the background. When no radio is enabled, the list is left as it
                        // was, not cleared.
                        var radioStationsForPanorama = RecentRadioModel.LoadRecentRadioStations(RecentRadioStationsHistoryLength);

                        var recentList = radioStationsForPanorama
                                            .Select(recentStation =>
                                            {
                                                Mix offlineRadioInstance;
                                                var offlineRadioAvailable = OfflineRadio.Exists(recentStation, out offlineRadioInstance);
                                                return new RadioStationViewModelEntryDecorator(ApplicationDispatcher, recentStation) {  IsOffline = offlineRadioAvailable };
                                            })
                                            .Concat(Enumerable.Repeat<RadioStationViewModelEntryDecorator>(null, RecentRadioStationsHistoryLength))
                                            .Take(RecentRadioStationsHistoryLength)
                                            .ToArray();

                        ApplicationDispatcher.UiDispatch(
                            () =>
                            {
                                RecentRadioStations.SwitchTo(recentList);
                            });
                    }
                });
        }

        private void RefreshRecentSearches()
        {
            RecentSearch = RecentSearchFactory.Create("RecentSearches");

            RaisePropertyChanged("RecentSearch");
        }

        /// <summary>
        /// Calls to this method are removed from non-DEBUG builds by the compiler. Nothing here
        /// calls it, so DebugNavigateCommand stays null.
        /// </summary>
        [Conditional("DEBUG")]
        private void SetupDebugCommands()
        {
            DebugNavigateCommand = new DelegateCommand(OnDebugNavigateCommand);
        }

        private void SignInManagerUserChanged()
        {
            // The flag is checked and set on different threads without a lock, so two fetches can
            // still overlap.
            if (_getMessagesRequested == false)
            {
                Task.Run(async () =>
                {
                    await GetUnreadMessageCountAsync().ConfigureAwait(false);
                });
            }
        }

        private async Task TakePlayMeOfflineAsync()
        {
            // An empty Mix is how Play Me is taken offline here. Navigation happens only when an
            // instance was created, and it is sent to the UI thread because this code resumes off
            // it.
            bool offlineInstanceCreated = await OfflineRadio.AddStation(new Mix()).ConfigureAwait(false);

            if (offlineInstanceCreated)
            {
                ApplicationDispatcher.UiDispatch(OnPlayMeTakenOffline);
            }
        }

        private void TryRefreshData()
        {
            if (_refresh)
            {
                // Cleared before the fetch starts so a second visit does not queue another fetch.
                // A failed fetch sets it again through OnHomeViewDataFetched.
                _refresh = false;

                Task.Run(
                    async () =>
                    {
                        await PanoramaModel.FetchHomeViewAsync().ConfigureAwait(false);
                    });
            }
        }

        private void UpdateDownloadCount(IDownload download)
        {
            ActiveDownloads = DownloadPipeline.ActiveDownloads;
        }

        private async Task RefreshTasteProfileStateAsync()
        {
            // The result is discarded. This call only updates the taste profile's own cached
            // state, which raises the state-changed event.
            await TasteProfile.CheckTasteProfileExists().ConfigureAwait(false);
        }

        private void OnPlayMeTakenOffline()
        {
            Navigation.NavigateTo("/Pages/Radio/RadioOffline.xaml");
        }
    }
}
