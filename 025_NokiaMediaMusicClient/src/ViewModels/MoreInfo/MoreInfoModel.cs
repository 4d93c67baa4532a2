/*
 * Backs an artist detail page. Initialise stores the artist id and name, and clears old data only
 * when the name changes. Update then asks the music API for an artist view and, on success, fills
 * the biography, images, thumbnails, handle, next gig, first tweet and radio mixes. It raises
 * change notices so bound views refresh. Derived flags such as NoResults and ShowMoreInfo combine
 * the mixes and detail results with the CommandCompleted state. Commands built in the constructor
 * navigate to related pages, or add, refresh, delete and pin radio stations through injected
 * services.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Debugging;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.Converters;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Navigation;
using Nokia.Media.MusicClient.Models.Radio.Data;
using Nokia.Media.MusicClient.Models.Radio.Enabled;
using Nokia.Media.MusicClient.Models.Radio.LiveTile;
using Nokia.Media.MusicClient.Models.Radio.Offline;
using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Media.MusicClient.Models.Store;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Media.MusicClient.ViewModels.Store;
using Nokia.Music;
using Nokia.Music.Private.Types.Gigs;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone;
using Nokia.Utilities.Phone.Input;

namespace Nokia.Media.MusicClient.ViewModels.MoreInfo
{
    /// <summary>
    /// The constructor uses none of the injected services. It only builds the commands and the
    /// empty Images and Thumbnails collections. Every service arrives later through an [Inject]
    /// property with a public setter.
    /// </summary>
    public class MoreInfoModel : MusicViewModelBase, IMoreInfoModel
    {
        /// <summary>
        /// These are caps on how many panorama and full images PopulateMore copies. With both at 5,
        /// Images holds at most 10 entries, with panorama images first.
        /// </summary>
        private const int MaxFullImages = 5;
        private const int MaxPanoImages = 5;
        private string _artistId;
        private string _artistName;
        private string _biography;
        /// <summary>
        /// These three flags track the current request. Update sets CommandInProgress and
        /// CommandCompleted, and Initialise and Clear reset them. The derived NoResults flag reads
        /// CommandCompleted.
        /// </summary>
        private bool _commandCompleted;
        private bool _commandInProgress;
        private bool _commandSucceeded;
        /// <summary>
        /// Holds cached entry wrappers over _mixes. Mixes builds them lazily. PopulateMixes and
        /// Clear set this to null so the next read rebuilds it from fresh data.
        /// </summary>
        private IEnumerable<RadioDrilldownViewModelEntry> _decoratedMixes;
        private Gig _gig;
        private bool _hasImages;
        /// <summary>
        /// While this is true, the network error is hidden. NetworkErrorWanted reports
        /// IsNetworkUnavailable only while this field is false.
        /// </summary>
        private bool _networkErrorWanted;
        private IOfflineRadio _offlineRadio;
        /// <summary>
        /// While this is true, the service error is hidden. ServiceErrorWanted reports
        /// IsServiceUnavailable only while this field is false.
        /// </summary>
        private bool _serviceErrorWanted;
        private string _wikipediaUrl;
        private Mix _artistRadio;
        private ArtistTweetsListViewEntry _artistTweet;
        private bool _hasTweet;
        private IList<Mix> _mixes;
        private string _twitterHandle;
        /// <summary>
        /// Becomes true only when the last API response succeeded. Initialise copies it into
        /// CommandCompleted and CommandSucceeded when the same artist is opened again.
        /// </summary>
        private bool _hasInfo;

        public MoreInfoModel()
        {
            Images = new List<Uri>();
            Thumbnails = new Dictionary<string, Uri>();
            AddOfflineStationCommand =
                new DelegateCommandAsync<RadioDrilldownViewModelEntry>(OnAddOfflineStationCommand);
            RefreshOfflineStationCommand = new DelegateCommand(OnRefreshOfflineStationCommand);
            DeleteOfflineStationCommand = new DelegateCommand(OnDeleteOfflineStationCommand);
            PinToStartCommand = new DelegateCommand<RadioDrilldownViewModelEntry>(OnPinToStartCommand);
            ImageGalleryNavigateCommand = new DelegateCommand(OnImageGalleryNavigateCommand);
            BiographyNavigateCommand = new DelegateCommand(OnBiographyNavigateCommand);
            GigDrilldownCommand = new DelegateCommand<Gig>(OnGigDrilldownCommand);
            ArtistGigListNavigateCommand = new DelegateCommand(OnArtistGigListNavigateCommand);
            ArtistTweetsListNavigateCommand = new DelegateCommand(OnArtistTweetsListNavigateCommand);
        }

        [Inject]
        public IGigFinderSearchNavigation GigSearchNavigation
        {
            private get;
            set;
        }

        [Inject]
        public IInitiatePlaybackModel InitiatePlaybackModel
        {
            private get;
            set;
        }

        [Inject]
        public IStoreSettings StoreSettings
        {
            private get;
            set;
        }

        [Inject]
        public IOfflineRadio OfflineRadio
        {
            get
            {
                return _offlineRadio;
            }

            set
            {
                // Only the first assignment is kept. This means StationRemoved is subscribed once,
                // and any later value passed to the setter is ignored.
                if (_offlineRadio == null)
                {
                    _offlineRadio = value;
                    _offlineRadio.StationRemoved += OnStationRemoved;
                }
            }
        }

        [Inject]
        public IPlayerModel PlayerModel
        {
            get;
            set;
        }

        [Inject]
        public IRadioContextFactory RadioContextFactory
        {
            private get;
            set;
        }

        [Inject]
        public IRadioDataRepository RadioDataRepository
        {
            private get;
            set;
        }

        [Inject]
        public IRadioEnabled RadioEnabled
        {
            private get;
            set;
        }

        [Inject]
        public IRadioTileModel RadioTileModel
        {
            private get;
            set;
        }

        [Inject]
        public ISignInManager SignInManager
        {
            private get;
            set;
        }

        [Inject]
        public IStoreArtistNavigationModel StoreArtistNavigation
        {
            private get;
            set;
        }

        public ICommand AddOfflineStationCommand
        {
            get;
            private set;
        }

        public bool ArtistDetailsNoResults
        {
            get
            {
                // True only when there are no images, no non-blank biography, no gig and no tweet.
                // In that case the detail section has nothing to show.
                return !Images.Any() && string.IsNullOrWhiteSpace(Biography) && Gig == null && !HasTweet;
            }
        }

        public ICommand ArtistGigListNavigateCommand
        {
            get;
            private set;
        }

        public string ArtistId
        {
            get
            {
                return _artistId;
            }

            private set
            {
                SetProperty(ref _artistId, value);
            }
        }

        public RadioDrilldownViewModelEntry ArtistMix
        {
            get
            {
                // Builds a new entry on every read and asks the offline store each time. The
                // IsOffline mark therefore reflects the store at the moment of the read, not a
                // cached value.
                if (_artistRadio != null)
                {
                    var exists = OfflineRadio.Exists(_artistRadio);
                    return new RadioDrilldownViewModelEntry(ApplicationDispatcher, _artistRadio)
                    {
                        IsOffline = exists
                    };
                }

                return null;
            }
        }

        public string ArtistName
        {
            get
            {
                return _artistName;
            }

            private set
            {
                SetProperty(ref _artistName, value);
            }
        }

        public ArtistTweetsListViewEntry ArtistTweet
        {
            get
            {
                return _artistTweet;
            }
            private set
            {
                SetProperty(ref _artistTweet, value);
            }
        }

        public ICommand ArtistTweetsListNavigateCommand
        {
            get;
            private set;
        }

        public string Biography
        {
            get
            {
                return _biography;
            }

            private set
            {
                SetProperty(ref _biography, value);
            }
        }

        public ICommand BiographyNavigateCommand
        {
            get;
            private set;
        }

        public bool CommandCompleted
        {
            get
            {
                return _commandCompleted;
            }

            private set
            {
                SetProperty(ref _commandCompleted, value);
            }
        }

        public bool CommandInProgress
        {
            get
            {
                return _commandInProgress;
            }

            private set
            {
                SetProperty(ref _commandInProgress, value);
            }
        }

        public bool CommandSucceeded
        {
            get
            {
                return _commandSucceeded;
            }

            private set
            {
                SetProperty(ref _commandSucceeded, value);
            }
        }

        public ICommand DeleteOfflineStationCommand
        {
            get;
            private set;
        }

        public Gig Gig
        {
            get
            {
                return _gig;
            }

            private set
            {
                SetProperty(ref _gig, value);
            }
        }

        public ICommand GigDrilldownCommand
        {
            get;
            private set;
        }

        public bool HasImages
        {
            get
            {
                return _hasImages;
            }

            private set
            {
                SetProperty(ref _hasImages, value);
            }
        }

        public bool HasTweet
        {
            get
            {
                return _hasTweet;
            }

            private set
            {
                SetProperty(ref _hasTweet, value);
            }
        }

        public ICommand ImageGalleryNavigateCommand
        {
            get;
            private set;
        }

        public IList<Uri> Images
        {
            get;
            set;
        }

        public IEnumerable<RadioDrilldownViewModelEntry> Mixes
        {
            get
            {
                if (MixesAvailable)
                {
                    // The wrappers are rebuilt when the cache is null or empty. A non-empty cache
                    // is reused, so IsOffline changes made on its entries survive later reads.
                    if (_decoratedMixes == null || !_decoratedMixes.Any())
                    {
                        // ToList materialises the wrappers once. Without it, each enumeration
                        // would create new entries, and the IsOffline flag that OnStationRemoved
                        // sets would be lost.
                        _decoratedMixes = _mixes.Select(
                            mix =>
                            {
                                Mix offlineInstance;
                                var exists = OfflineRadio.Exists(mix, out offlineInstance);
                                return new RadioDrilldownViewModelEntry(ApplicationDispatcher, mix)
                                {
                                    IsOffline = exists,
                                    OfflineInstance = offlineInstance,
                                };
                            }).ToList();
                    }

                    return _decoratedMixes;
                }

                return Enumerable.Empty<RadioDrilldownViewModelEntry>();
            }
        }

        public bool MixesAvailable
        {
            get
            {
                // A null list and an empty list both count as no mixes.
                return _mixes != null && _mixes.Any();
            }
        }

        public bool MixesNoResults
        {
            get
            {
                // Mixes are absent only when there is neither a mix list nor an artist radio mix.
                // For example, a view with zero mixes but create-radio enabled still has
                // ArtistMix, so this is false.
                return !Mixes.Any() && ArtistMix == null;
            }
        }

        public bool NetworkErrorWanted
        {
            get
            {
                // The getter inverts the backing field. Setting NetworkErrorWanted to true hides
                // the error, and setting it to false lets an unavailable network show.
                return IsNetworkUnavailable && !_networkErrorWanted;
            }

            private set
            {
                SetProperty(ref _networkErrorWanted, value);
            }
        }

        public bool NoResults
        {
            get
            {
                // Requires CommandCompleted, so this stays false until Update finishes or
                // Initialise restores the completed state.
                return MixesNoResults && ArtistDetailsNoResults && CommandCompleted;
            }
        }

        public bool ShowMoreInfo
        {
            get
            {
                // Shows the combined view only when both the mix section and the artist details
                // section have content.
                return !MixesNoResults && !ArtistDetailsNoResults;
            }
        }
        public ICommand PinToStartCommand
        {
            get;
            private set;
        }

        public ICommand RefreshOfflineStationCommand
        {
            get;
            private set;
        }

        public bool ServiceErrorWanted
        {
            get
            {
                // Works the same way as NetworkErrorWanted: true in the backing field suppresses
                // the service error.
                return IsServiceUnavailable && !_serviceErrorWanted;
            }

            private set
            {
                SetProperty(ref _serviceErrorWanted, value);
            }
        }

        public IDictionary<string, Uri> Thumbnails
        {
            get;
            set;
        }

        public string TwitterHandle
        {
            get
            {
                return _twitterHandle;
            }

            private set
            {
                SetProperty(ref _twitterHandle, value);
            }
        }

        public string WikipediaUrl
        {
            get
            {
                return _wikipediaUrl;
            }

            private set
            {
                SetProperty(ref _wikipediaUrl, value);
            }
        }

        private bool RequestCanceled
        {
            get
            {
                return NoResults && !CommandCompleted;
            }
        }
        public void Clear()
        {
            // Resets the request flags and every loaded artist field. The two error-suppression
            // fields are left unchanged.
            CommandInProgress = false;
            CommandCompleted = false;
            CommandSucceeded = false;

            ArtistId = null;
            ArtistName = null;
            ArtistTweet = null;
            HasTweet = false;
            Biography = null;
            Gig = null;
            Images.Clear();
            HasImages = false;
            // Dropping _mixes, _artistRadio and the wrapper cache together keeps Mixes and
            // ArtistMix from showing the previous artist's stations.
            _mixes = null;
            _artistRadio = null;
            _decoratedMixes = null;

            _hasInfo = false;

            // Raises change notices for derived properties that have no setter of their own. Their
            // values depend on the fields just cleared.
            RaisePropertyChanged("IsFavouriteIconDisplayed",
                "IsFavourited",
                "ArtistDetailsNoResults",
                "MixesNoResults",
                "NoResults",
                "Images",
                "ArtistMix",
                "Mixes",
                "MixesAvailable",
                "ShowMoreInfo",
                "NoResults");
        }

        public void Initialise(string artistId, string artistName)
        {
            // For the same non-empty artist name, the loaded data is kept rather than fetched
            // again. For example, reopening after a successful fetch gives CommandCompleted and
            // CommandSucceeded both true from _hasInfo.
            if (ArtistName == artistName && !string.IsNullOrEmpty(artistName))
            {
                CommandInProgress = false;

                if (RequestCanceled)
                {
                    CommandCompleted = false;
                    CommandSucceeded = false;
                }
                else
                {
                    // CommandCompleted and CommandSucceeded both take the result of the last
                    // fetch. The error flags are reset so a current network or service problem can
                    // show again.
                    CommandCompleted = CommandSucceeded = _hasInfo;
                    ServiceErrorWanted = false;
                    NetworkErrorWanted = false;
                }
            }
            else
            {
                // For a new or empty name, both errors are suppressed before the old data is
                // cleared. The new id and name are then stored for the next Update.
                NetworkErrorWanted = true;
                ServiceErrorWanted = true;

                Clear();
                ArtistId = artistId;
                ArtistName = artistName;
            }
        }

        public async Task OnAddOfflineStationCommand(RadioDrilldownViewModelEntry entry)
        {
            // The entry is marked offline, and the offline page opened, only when AddStation
            // reports success.
            if (await OfflineRadio.AddStation(entry.Parent))
            {
                entry.IsOffline = true;
                Navigation.NavigateTo("/Pages/Radio/RadioOffline.xaml");
            }
        }

        public void OnPinToStartCommand(RadioDrilldownViewModelEntry radioStationEntry)
        {
            RadioTileModel.Pin(radioStationEntry.Parent);
        }

        public void OnPlayRadioStationCommand(RadioDrilldownViewModelEntry radioStationEntry)
        {
            RadioDebug.WriteLine(DebugPlayState.Standard, GetType());
            // Plays the entry's underlying mix, with history recorded as
            // HistorySettings.RecordAccurately.
            InitiatePlaybackModel.Play(radioStationEntry.Parent, HistorySettings.RecordAccurately);
        }

        public async Task<Response<ArtistsView>> Update()
        {
            // Clears _hasInfo first, so a failed or rejected request leaves it false for
            // Initialise to read later.
            _hasInfo = false;
            CommandInProgress = true;

            var musicApi = MusicApiFactory.Create();

            var artistView = new ArtistsView();
            // Exclusivity and overrides from the store configuration are copied only when a
            // configuration exists. Otherwise the view is sent without them.
            if (StoreSettings.Configuration != null)
            {
                artistView.Exclusivity = StoreSettings.Configuration.Exclusivity;
                artistView.Overrides = StoreSettings.Configuration.Overrides;
            }

            if (!string.IsNullOrWhiteSpace(ArtistId))
            {
                // A non-numeric ArtistId is not sent as an id: the name below is asked for instead.
                int id;
                // Only a numeric id is sent. For example, "123" sets Id to 123, while "abc" leaves
                // Id empty, and the name below is used instead.
                if (int.TryParse(ArtistId, out id))
                {
                    artistView.Id = id;
                }
            }

            // The name is a fallback. It is sent only when no numeric id was parsed, so a request
            // never carries both.
            if (!artistView.Id.HasValue && !string.IsNullOrWhiteSpace(ArtistName))
            {
                artistView.Name = ArtistName;
            }

            // With neither a numeric id nor a non-blank name there is nothing to ask for. The
            // request completes as failed without calling the API, and a failed Response is
            // returned.
            if (!artistView.Id.HasValue && artistView.Name == null)
            {
                Logger.Warning(this, "MoreInfo requested with no artistId or artistName");

                CommandCompleted = true;
                CommandSucceeded = false;
                CommandInProgress = false;

                return new Response<ArtistsView>(null, new ApiCallFailedException(), null, Guid.Empty, null);
            }

            Logger.Info(
                this,
                "Fetching artist view: artistId={0} artistName={1}",
                artistView.Id ?? 0,
                artistView.Name ?? "[null]");
            // The response is applied before CommandCompleted is set. This ensures NoResults and
            // ShowMoreInfo are computed from the populated data when their notices fire below.
            var response = await musicApi.GetViewAsync(artistView);

            ArtistViewCommandCompleted(response);
            CommandCompleted = true;
            CommandInProgress = false;

            RaisePropertyChanged("NoResults");
            RaisePropertyChanged("ShowMoreInfo");

            return response;
        }

        private void ArtistViewCommandCompleted(Response<ArtistsView> response)
        {
            // A failed response leaves every field unchanged and _hasInfo false, so the page keeps
            // whatever Clear left.
            if (response.Succeeded)
            {
                _hasInfo = true;
                if (response.Result != null && response.Result.ArtistDetails != null)
                {
                    // A name passed to Initialise is kept. The name from the details is used only
                    // when none was given. The id, however, is always replaced by the one in the
                    // details.
                    if (ArtistName == null)
                    {
                        ArtistName = response.Result.ArtistDetails.Name;
                    }

                    ArtistId = response.Result.ArtistDetails.Id;
                }

                // PopulateMore runs first. PopulateMixes seeds the artist radio from ArtistName,
                // which the code above may just have filled from the details.
                PopulateMore(response.Result);
                PopulateMixes(response.Result);
            }
        }

        private void OnArtistGigListNavigateCommand()
        {
            // ArtistId and ArtistName are passed as query-string arguments to the gig list page.
            Navigation.NavigateTo(
                "/Pages/GigFinder/GigFinderArtistDrilldown.xaml?artistId={0}&artistName={1}",
                ArtistId,
                ArtistName);
        }

        private void OnArtistTweetsListNavigateCommand()
        {
            Navigation.NavigateTo(
                "/Pages/Store/ArtistTweetsList.xaml?artistId={0}&artistName={1}",
                ArtistId,
                ArtistName);
        }

        private void OnBiographyNavigateCommand()
        {
            StoreArtistNavigation.NavigateToBiography(ArtistName, Biography, WikipediaUrl);
        }

        private void OnDeleteOfflineStationCommand()
        {
            // Navigation is queued on the UI dispatcher, while the delete runs on the calling
            // thread. The station deleted is the player's current station, not a chosen entry.
            ApplicationDispatcher.UiDispatch(() => Navigation.NavigateToAndReplace("/Pages/Radio/RadioOffline.xaml"));
            OfflineRadio.Delete(PlayerModel.CurrentStation);
        }

        private void OnGigDrilldownCommand(Gig item)
        {
            GigSearchNavigation.NavigateTo(item);
        }

        private void OnImageGalleryNavigateCommand()
        {
            StoreArtistNavigation.NavigateToImageGallery(ArtistName, Images);
        }

        private void OnRefreshOfflineStationCommand()
        {
            DeviceNetworkInformation.PerformOnlineOperation(
                () =>
                {
                    // Queues the refresh of the current station to run once, on the thread pool,
                    // after the next navigation completes. This puts it after the page change
                    // requested below.
                    Navigation.OnNavigatedDoOnce(
                        () =>
                        ApplicationDispatcher.ThreadPoolDispatch(
                            async () => await OfflineRadio.RefreshAsync(PlayerModel.CurrentStation)));

                    ApplicationDispatcher.UiDispatch(() =>
                    {
                        // If the offline page is where the user came from, the app goes back to
                        // it. Otherwise the offline page replaces the current one, so it is not
                        // stacked twice.
                        if (Navigation.MostRecentPage == "/Pages/Radio/RadioOffline.xaml" && Navigation.CanGoBack)
                        {
                            Navigation.GoBack(false);
                        }
                        else
                        {
                            Navigation.NavigateToAndReplace("/Pages/Radio/RadioOffline.xaml");
                        }
                    });
                },
                GenericNetworkUnavailableError);
        }

        private void OnStationRemoved(object sender, RadioInstanceEventArgs args)
        {
            var removedStation = args.RadioInstance;
            // Clears the offline mark on the matching cached wrapper. If the cache has not been
            // built yet, nothing happens, and the next build asks the offline store directly.
            if (MixesAvailable)
            {
                if (_decoratedMixes != null)
                {
                    var radioStationViewModelEntryDecorator =
                        _decoratedMixes.FindMatchingEntry(removedStation);
                    if (removedStation != null && radioStationViewModelEntryDecorator != null)
                    {
                        radioStationViewModelEntryDecorator.IsOffline = false;
                    }
                }
            }
        }

        private void PopulateMixes(ArtistsView artistsView)
        {
            // Drops the wrapper cache so the next read of Mixes wraps the new mix list.
            _decoratedMixes = null;

            // When no radio is enabled, this block is skipped. In that case _mixes and
            // _artistRadio keep the values they had, which are null after Clear.
            if (RadioEnabled.AnyRadioEnabled)
            {
                if (artistsView != null && artistsView.IsCreateRadioEnabled)
                {
                    // The artist radio mix is seeded only by the artist name. Its title is the
                    // localised form of a one-name artist list.
                    var seeds = new[] { Seed.FromArtistName(ArtistName) };
                    var artistList = new List<string> { ArtistName };
                    _artistRadio = new Mix
                                       {
                                           Seeds = new SeedCollection(seeds),
                                           Name =
                                               ArtistListToTitleConverter.ArtistListToLocalisedString(
                                                   artistList),
                                           Thumb200Uri = artistsView.ArtistDetails != null
                                                             ? artistsView.ArtistDetails.Thumb200Uri
                                                             : null
                                       };
                }
                else
                {
                    _artistRadio = null;
                }

                _mixes = artistsView.Mixes;
                // When the store configuration turns parental advisory off, the flag is cleared on
                // every returned mix. This changes the mix objects themselves.
                if (_mixes != null && StoreSettings.Configuration != null &&
                    !StoreSettings.Configuration.ParentalAdvisory)
                {
                    foreach (var mix in _mixes)
                    {
                        mix.ParentalAdvisory = false;
                    }
                }

                // These notices let bound views re-read the derived mix properties, which have no
                // setters.
                RaisePropertyChanged("MixesNoResults");
                RaisePropertyChanged("ArtistMix");
                RaisePropertyChanged("Mixes");
                RaisePropertyChanged("MixesAvailable");
            }
        }

        private void PopulateMore(ArtistsView artistView)
        {
            // Info

            var artistDetails = artistView.ArtistDetails;

            // Without artist details, the biography, images, thumbnails and handle keep their
            // current values. Gigs and tweets below are still read.
            if (artistDetails != null)
            {
                if (artistView.Id != null)
                {
                    // A numeric view id replaces ArtistId, written with the invariant culture so
                    // it has no grouping or local digits. For example, 1234 gives "1234".
                    ArtistId = artistView.Id.Value.ToString(CultureInfo.InvariantCulture);
                }

                Biography = artistDetails.Biography;
                WikipediaUrl = artistView.ArtistDetails.WikipediaUrl;

                var imageUris = new List<Uri>();

                var panoImages = artistDetails.PanoramaImageUriList;
                if (panoImages != null &&
                    panoImages.Any())
                {
                    // For example, with 7 panorama images and 2 full images, Images ends up with 5
                    // panorama images followed by 2 full images, 7 in total.
                    imageUris.AddRange(panoImages.Take(MaxPanoImages));
                }

                var fullImages = artistDetails.FullImageUriList;
                if (fullImages != null &&
                    fullImages.Any())
                {
                    imageUris.AddRange(fullImages.Take(MaxFullImages));
                }

                // The existing list instance is refilled rather than replaced, so Images keeps its
                // identity. A notice is raised after the refill.
                Images.ReplaceWith(imageUris);

                RaisePropertyChanged("Images");

                HasImages = Images.Any();

                // A new dictionary replaces the old one, so size keys from a previous artist do
                // not linger. No change notice is raised for Thumbnails.
                Thumbnails = new Dictionary<string, Uri>();

                // Only sizes with a URI get a key. A missing size has no entry, rather than a null
                // value.
                AddThumbnailIfAvailable("50x50", artistDetails.Thumb50Uri);
                AddThumbnailIfAvailable("100x100", artistDetails.Thumb100Uri);
                AddThumbnailIfAvailable("120x120", artistDetails.Thumb200Uri);
                AddThumbnailIfAvailable("200x200", artistDetails.Thumb200Uri);
                AddThumbnailIfAvailable("320x320", artistDetails.Thumb320Uri);

                TwitterHandle = artistDetails.TwitterHandle;
            }

            // Gigs

            var gigs = artistView.Gigs;

            if (gigs != null &&
                gigs.Any())
            {
                // Gigs without a venue are skipped. The earliest start time wins, and ties go to
                // the nearer venue. For example, two gigs on the same date at 5 km and 12 km pick
                // the 5 km one. An empty gigs list leaves Gig unchanged.
                Gig = gigs
                    .Where(g => g.Venue != null)
                    .OrderBy(g => g.StartTime)
                    .ThenBy(g => g.Venue.DistanceInKilometres)
                    .FirstOrDefault();
            }

            // Tweets

            var tweets = artistView.Tweets;

            if (tweets != null &&
                tweets.Any())
            {
                // Only the first tweet in the response is wrapped for display.
                ArtistTweet = new ArtistTweetsListViewEntry
                {
                    Tweet = tweets.First()
                };

                HasTweet = true;
            }
            else
            {
                HasTweet = false;
            }


            // Notifies bound views to re-check the details-empty flag, which reads the images,
            // biography, gig and tweet set above.
            RaisePropertyChanged("ArtistDetailsNoResults");
        }

        private void AddThumbnailIfAvailable(string sizeKey, Uri uri)
        {
            if (uri != null)
            {
                // Uses the indexer, so a repeated key overwrites the earlier URI instead of
                // throwing.
                Thumbnails[sizeKey] = uri;
            }
        }
    }
}
