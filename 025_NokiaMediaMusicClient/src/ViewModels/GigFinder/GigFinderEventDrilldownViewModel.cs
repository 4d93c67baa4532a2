/*
 * Shows the details of one gig. Initialise first tries to restore the gig through GigTileModel. If
 * that yields nothing, it fetches the gig from the music API along this chain: GetGeoLocation,
 * then OnGeoPositionFound, then GetGigData, then OnGetSpecificGigByIdCommandCompleted, which
 * finally assigns CurrentGig. Setting CurrentGig raises change notifications for every property
 * derived from it (address, performers, distance, coordinates, tickets). Initialise, the
 * navigation hooks and GetGigData share one cancellation source, so leaving the page cancels an
 * outstanding request. The commands take a gig or venue from the view and hand it to phone tasks,
 * the maps launcher or page navigation.
 */
using Nokia.Music;
using Nokia.Music.Private.Types.Gigs;
using Nokia.Music.Types;
using Nokia.Media.MusicClient.Models.DeeplinkRedirect;
using Nokia.Media.MusicClient.Models.Gigs;
using Nokia.Media.MusicClient.Models.Navigation;
using Nokia.Media.MusicClient.Models.Share;
using Nokia.Utilities;
using Nokia.Utilities.Phone;
using Nokia.Utilities.Phone.Core.Location;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Location;
using Nokia.Utilities.Phone.Notification;
using Nokia.Utilities.Phone.Tasks;
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Nokia.Media.MusicClient.ViewModels.GigFinder
{
    /// <summary>
    /// Page state lives in the fields below and is exposed as bindable properties; each derived
    /// property is recomputed from CurrentGig on every read.
    /// </summary>
    public sealed class GigFinderEventDrilldownViewModel : MusicViewModelBase
    {
        /// <summary>
        /// Mirrors whether CurrentGig is non-null; only the CurrentGig setter writes it, through
        /// HasValidGig.
        /// </summary>
        private bool _hasValidGig;
        private Gig _currentGig;
        /// <summary>
        /// Set by Initialise and read by GetGigData for every API request.
        /// </summary>
        private string _gigId;
        private bool _locationAvailable;
        /// <summary>
        /// Set on the first pin so repeated taps call GigTileModel.Pin at most once;
        /// NavigatedToHook clears it.
        /// </summary>
        private bool _pinInProgress;
        /// <summary>
        /// Created by Initialise, or by NavigatedToHook when null; NavigatedFromHook cancels,
        /// disposes and nulls it. GetGigData sends no request while it is null.
        /// </summary>
        private CancellationTokenSource _cancelGigRequest;
        /// <summary>
        /// {0} receives the artist id and {1} the artist name in OnShowArtistEventsCommand.
        /// </summary>
        private const string FormatArtistDrilldownNavigation = "/Pages/GigFinder/GigFinderArtistDrilldown.xaml?artistId={0}&artistName={1}";
        // The list of countries for which we should include state information.
        private static readonly string[] CountriesThatUseStates =
            {
                "us",
                "ca",
                "au",
                "mx",
                "br",
                "de",
                "in"
            };

        /// <summary>
        /// Typed commands receive their parameter from the view binding; EventShareNavigateCommand
        /// takes none and uses CurrentGig instead.
        /// </summary>
        public GigFinderEventDrilldownViewModel()
        {
            ProviderLinkNavigateCommand = new DelegateCommand<string>(OnProviderLinkNavigateCommand);
            EventShareNavigateCommand = new DelegateCommand(OnEventShareNavigateCommand);
            CallVenueCommand =
                new DelegateCommand<Venue>(OnCallVenueCommand);
            PinGigToStartCommand = new DelegateCommand<Gig>(OnPinGigToStartCommand);
            ShowEventMapCommand = new DelegateCommand<Gig>(OnShowEventMapCommand);
            ShowVenueGigsCommand = new DelegateCommand<Gig>(OnShowVenueGigsCommand);
            ShowEventDirectionsCommand = new DelegateCommand<Gig>(OnShowEventDirectionsCommand);
            ShowArtistEventsCommand = new DelegateCommand<Gig>(OnShowArtistEventsCommand);
            SaveGigAsAppointmentCommand = new DelegateCommand<Gig>(OnSaveGigAsAppointmentCommand);
        }

        [Inject]
        public IGeoProvider GeoProvider { get; set; }

        [Inject]
        public IGigAppointmentModel GigAppointmentModel { private get; set; }

        [Inject]
        public IGigFinderSearchNavigation GigFinderSearchNavigation { private get; set; }

        [Inject]
        public IGigTileModel GigTileModel { private get; set; }

        [Inject]
        public INokiaAppLauncher NokiaAppLauncher { private get; set; }

        [Inject]
        public IPhoneTasks PhoneTasks { private get; set; }

        [Inject]
        public ISharableNavigation SharableNavigation { private get; set; }

        public ICommand CallVenueCommand { get; private set; }

        /// <summary>
        /// Joins address, city, optional state and postal code with ", ". The country itself is
        /// never included. For a venue whose Country is "us" the state sits between city and postal
        /// code; for "gb" it is left out.
        /// </summary>
        public string CombinedAddress
        {
            get
            {
                var combinedAddress = new StringBuilder();
                if (CurrentGig != null)
                {
                    var venue = CurrentGig.Venue;

                    if (venue != null)
                    {
                        combinedAddress.AppendWithDelimiter(venue.Address, ", ");
                        combinedAddress.AppendWithDelimiter(venue.City, ", ");
                        // Contains uses the default string comparison, so only an exact lowercase
                        // code such as "us" matches; "US" would drop the state.
                        if (!String.IsNullOrEmpty(venue.Country) && CountriesThatUseStates.Contains(venue.Country))
                        {
                            combinedAddress.AppendWithDelimiter(venue.State, ", ");
                        }

                        combinedAddress.AppendWithDelimiter(venue.PostalCode, ", ");
                    }
                }

                return combinedAddress.ToString();
            }
        }

        public Gig CurrentGig
        {
            get
            {
                return _currentGig;
            }

            set
            {
                // Notifications fire only on an actual change. HasValidGig is updated before the
                // derived properties are announced.
                if (_currentGig != value)
                {
                    _currentGig = value;
                    RaisePropertyChanged();
                    HasValidGig = _currentGig != null;
                    RaisePropertyChanged("PerformerNames", "CombinedAddress", "DistanceProvided", "HasGigCoordinates");
                    // HasTickets dereferences CurrentGig without a null check, so its change is
                    // only raised when a gig is present.
                    if (_currentGig != null) RaisePropertyChanged("HasTickets");
                }
            }
        }

        public bool DistanceProvided
        {
            get
            {
                // False whenever the gig or its venue is missing; otherwise it reports the venue's
                // own flag.
                return _currentGig != null && _currentGig.Venue != null && _currentGig.Venue.DistanceProvided;
            }
        }

        public ICommand EventShareNavigateCommand { get; private set; }

        public bool HasGigCoordinates
        {
            get
            {
                // A zero latitude or longitude counts as missing, so a venue exactly on the
                // equator or prime meridian reports no coordinates.
                return _currentGig != null
                    && _currentGig.Venue != null
                    && _currentGig.Venue.Latitude != 0
                    && _currentGig.Venue.Longitude != 0;
            }
        }

        public bool HasTickets
        {
            get
            {
                // Must only be read while CurrentGig is set; a null gig would throw here.
                return CurrentGig.GigProviders != null && CurrentGig.GigProviders.Count > 0;
            }
        }

        public bool HasValidGig
        {
            get
            {
                return _hasValidGig;
            }

            private set
            {
                if (_hasValidGig != value)
                {
                    _hasValidGig = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Written only by OnGeoPositionFound: true for a live device position, false when no
        /// position data exists.
        /// </summary>
        public bool LocationAvailable
        {
            get
            {
                return _locationAvailable;
            }

            private set
            {
                if (_locationAvailable != value)
                {
                    _locationAvailable = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string PerformerNames
        {
            get
            {
                // Performer names are joined with ", " in list order; a null performer list gives
                // an empty string.
                var combinedPerformers = new StringBuilder();
                if (CurrentGig != null)
                {
                    var performers = CurrentGig.Performers;
                    if (performers != null)
                    {
                        foreach (Artist artist in performers)
                        {
                            combinedPerformers.AppendWithDelimiter(artist.Name, ", ");
                        }
                    }
                }

                return combinedPerformers.ToString();
            }
        }

        public ICommand PinGigToStartCommand { get; private set; }

        public ICommand ProviderLinkNavigateCommand { get; private set; }

        public ICommand SaveGigAsAppointmentCommand { get; private set; }

        public ICommand ShowArtistEventsCommand { get; private set; }

        public ICommand ShowEventDirectionsCommand { get; private set; }

        public ICommand ShowEventMapCommand { get; private set; }

        public ICommand ShowVenueGigsCommand { get; private set; }

        /// <summary>
        /// Setting CurrentGig to null also clears HasValidGig and refreshes the derived properties.
        /// </summary>
        public void Clear()
        {
            CurrentGig = null;
        }

        public async Task Initialise(string gig)
        {
            // A new cancellation source is created on every call, so a page left and re-entered
            // gets a fresh, uncancelled token.
            _cancelGigRequest = new CancellationTokenSource();
            _gigId = gig;

            // The progress indicator is ended on every path below: directly, or after the fetch
            // inside OnGeoPositionFound and OnGetSpecificGigByIdCommandCompleted.
            ApplicationScopeProgressIndicator.Start(this);

            // A gig restored from the tile model skips the network and location lookup entirely.
            RestoreGig(_gigId);

            if (CurrentGig == null)
            {
                // Network availability is only checked when nothing was restored; offline, the
                // generic error takes the user back.
                if (DeviceNetworkInformation.IsNetworkAvailable)
                {
                    await GetGeoLocation();
                }
                else
                {
                    GenericNetworkUnavailableErrorGoBack();
                    ApplicationScopeProgressIndicator.End(this);
                }
            }
            else
            {
                ApplicationScopeProgressIndicator.End(this);
            }
        }

        public void RestoreGig(string gigId)
        {
            CurrentGig = GigTileModel.RestoreGig(gigId);
        }

        /// <summary>
        /// Clearing the pin flag lets a pin be attempted again after the page is revisited. The
        /// source is recreated only if NavigatedFromHook disposed it.
        /// </summary>
        protected override void NavigatedToHook()
        {
            _pinInProgress = false;
            _cancelGigRequest = _cancelGigRequest ?? new CancellationTokenSource();
            base.NavigatedToHook();
        }

        protected override void NavigatedFromHook()
        {
            // The field is nulled before cancelling, so GetGigData, which reads the field, never
            // picks up a disposed source.
            CancellationTokenSource cancelToken = _cancelGigRequest;
            if (cancelToken != null)
            {
                _cancelGigRequest = null;
                cancelToken.Cancel(false);
                cancelToken.Dispose();
            }

            base.NavigatedFromHook();
        }

        private async Task GetGeoLocation()
        {
            // Whatever position is returned is passed on; its CoordinateSource decides whether
            // coordinates are sent with the request.
            DeviceGeoPosition currentLocation = await GeoProvider.RequestPositionAsync();

            await OnGeoPositionFound(currentLocation.CoordinateSource, currentLocation.Coordinate);
        }

        private async Task GetGigData(ICoordinate coordinate = null)
        {
            IMusicClient musicClient = MusicApiFactory.Create();
            // A local copy is taken so the source stays usable for this call even if
            // NavigatedFromHook nulls the field meanwhile.
            CancellationTokenSource cancelSource = _cancelGigRequest;
            if (cancelSource != null)
            {
                // Get gig data
                Response<Gig> response;

                // Without a coordinate the request sends latitude and longitude 0, 0.
                if (coordinate == null)
                {
                    // no location has been specified, just ask with the gig id
                    response = await musicClient.GetGigByIdAsync(_gigId, 0d, 0d, cancelSource.Token);
                }
                else
                {
                    response = await musicClient.GetGigByIdAsync(_gigId, coordinate.Latitude, coordinate.Longitude, cancelSource.Token);
                }

                // Cancelled requests, typically from leaving the page, are dropped without showing
                // any error.
                if (!(response.Error is ApiCallCancelledException))
                {
                    OnGetSpecificGigByIdCommandCompleted(response);
                }
            }
        }

        /// <summary>
        /// A null venue throws; otherwise the venue's name and phone number go to the phone
        /// dialler.
        /// </summary>
        private void OnCallVenueCommand(Venue venue)
        {
            if (venue == null)
            {
                throw new ArgumentNullException("venue");
            }

            PhoneTasks.MakePhoneCall(venue.Name, venue.Phone);
        }

        private void OnEventShareNavigateCommand()
        {
            // Shares the current gig rather than a command parameter, so it needs CurrentGig to be
            // set.
            var gigShare = new GigShareable(CurrentGig);
            SharableNavigation.NavigateTo(gigShare);
        }

        private async Task OnGeoPositionFound(CoordinateSource source, ICoordinate coordinate)
        {
            switch (source)
            {
                // Only a live device position is trusted for distance; without one, gigs are
                // fetched without coordinates.
                case CoordinateSource.Live:
                    // Location found from the device's position
                    LocationAvailable = true;
                    await GetGigData(coordinate);
                    break;
                case CoordinateSource.NoData:
                    // Couldn't find the users CDS location using GeoProvider
                    // Get gig data w/o coordinates
                    LocationAvailable = false;
                    await GetGigData();
                    break;
                default:
                    var errorMessage = string.Format("Unknown CoordinateSource {0}", source);
                    // Any source other than Live or NoData throws to the awaiting caller,
                    // Initialise.
                    throw new ArgumentOutOfRangeException(errorMessage);
            }

            ApplicationScopeProgressIndicator.End(this);
        }

        /// <summary>
        /// Three outcomes: success assigns the result, 404 shows a "gig not found" dialog, and any
        /// other failure uses the shared error handling.
        /// </summary>
        private void OnGetSpecificGigByIdCommandCompleted(Response<Gig> gigResponse)
        {
            if (gigResponse.Succeeded)
            {
                // The assignment is queued through ApplicationDispatcher.UiDispatch. A successful
                // response with no result sets CurrentGig to null, so HasValidGig becomes false.
                ApplicationDispatcher.UiDispatch(
                    () =>
                    {
                        if (gigResponse.Result != null)
                        {
                            CurrentGig = gigResponse.Result;
                        }
                        else
                        {
                            CurrentGig = null;
                        }
                    });
            }
            else if (gigResponse.StatusCode != null && gigResponse.StatusCode.Value == HttpStatusCode.NotFound)
            {
                // Gig not found
                MessageBox.BeginShow(Translations.Resource.ApplicationNameTitlecase, Translations.Resource.GigFinderGigNotFound, new[] { Translations.Resource.ServiceErrorBackButton }, 0, OnGenericErrorGoBackClose, null);
            }
            else
            {
                // error handling common to all MusicViewModelBases
                GenericErrorGoBack(gigResponse);
            }

            // Runs after every branch, including when the UI assignment is still queued.
            ApplicationScopeProgressIndicator.End(this);
        }

        private void OnPinGigToStartCommand(Gig gig)
        {
            if (gig == null)
            {
                throw new ArgumentNullException("gig");
            }

            // Guards against duplicate pins until the next NavigatedToHook resets the flag.
            if (!_pinInProgress)
            {
                _pinInProgress = true;
                GigTileModel.Pin(gig);
            }
        }

        private void OnProviderLinkNavigateCommand(string linkUrl)
        {
            // The URL comes straight from the command parameter bound to a ticket provider link.
            PhoneTasks.LaunchWebBrowser(linkUrl);
        }

        private void OnSaveGigAsAppointmentCommand(Gig gig)
        {
            GigAppointmentModel.SaveGig(gig);
        }

        /// <summary>
        /// Only the first performer is used. A null gig or an empty performer list does nothing.
        /// </summary>
        private void OnShowArtistEventsCommand(Gig gig)
        {
            if (gig != null)
            {
                // Take the first Artist and browse to the ArtistDrilldown page
                if (gig.Performers != null && gig.Performers.Any())
                {
                    Artist artist = gig.Performers.First();

                    Navigation.NavigateTo(FormatArtistDrilldownNavigation, artist.Id, artist.Name);
                }
            }
        }

        private void OnShowEventDirectionsCommand(Gig gig)
        {
            if (gig == null)
            {
                throw new ArgumentNullException("gig");
            }

            // A missing venue does nothing. Coordinates are passed as stored, even when zero.
            Venue venue = gig.Venue;
            if (venue != null)
            {
                NokiaAppLauncher.LaunchDrive(venue.Latitude, venue.Longitude);
            }
        }

        private void OnShowEventMapCommand(Gig gig)
        {
            if (gig == null)
            {
                throw new ArgumentNullException("gig");
            }

            // Same venue handling as directions, but opens a map at the venue instead of a drive
            // route.
            Venue venue = gig.Venue;
            if (venue != null)
            {
                NokiaAppLauncher.LaunchMaps(venue.Latitude, venue.Longitude);
            }
        }

        private void OnShowVenueGigsCommand(Gig gig)
        {
            // Opens the venue gig search only when both the gig and its venue are present;
            // otherwise nothing happens.
            if (gig != null && gig.Venue != null)
            {
                GigFinderSearchNavigation.NavigateTo(gig.Venue);
            }
        }
    }
}
