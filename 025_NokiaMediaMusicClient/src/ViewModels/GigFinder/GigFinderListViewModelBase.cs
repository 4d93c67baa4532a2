/*
 * Loads a list of gigs for the device's position and exposes the state a view binds to.
 * BeginLoadDataAsync starts the progress indicator, asks the injected geo provider for a position
 * and passes the result to OnGeoPositionFound. With a live fix the subclass's CreateApiCommand
 * runs. With no data or refused permission, ShowGigs either searches with a (0, 0) coordinate or
 * sets the matching location-off flag. OnGigsCommandCompleted takes the service response, ends the
 * indicator, and either fills Gigs on the UI dispatcher or sets one of the two error flags.
 * ResetState clears the list and all status flags; it runs on back navigation and before a retry
 * once the user allows location.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Phone.Net.NetworkInformation;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.Location;
using Nokia.Media.MusicClient.Models.Navigation;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private.Types.Gigs;
using Nokia.Utilities.Phone.Core.Location;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Location;

namespace Nokia.Media.MusicClient.ViewModels.GigFinder
{
    public abstract class GigFinderListViewModelBase : MusicViewModelBase
    {
        private bool _appLocationOff;
        private bool _isServiceError;
        private bool _isNetworkLimited;
        private bool _loadingInitiated;
        private bool _noGeoLocation;
        private bool _phoneLocationOff;
        /// <summary>
        /// Set when a gig request fails. Cleared when a live position is used or the fallback
        /// search starts. It is read only through RefreshRequired.
        /// </summary>
        private bool _refresh;
        private bool _showDistance;
        private bool _showNoGigResults;

        protected GigFinderListViewModelBase()
        {
            Gigs = new OptimisedObservableCollection<Gig>();
            GigDrilldownCommand = new DelegateCommand<Gig>(OnGigDrilldownCommand);
            AllowLocationCommand = new DelegateCommand(OnAllowLocationCommand);
            NokiaPrivacyNavigateCommand = new DelegateCommand(OnNokiaPrivacyNavigateCommand);
            SearchNavigateCommand = new DelegateCommand(OnSearchNavigateCommand);
        }

        /// <summary>
        /// Subclasses start the gig request for this coordinate here. ShowGigs passes (0, 0) when
        /// no usable position exists.
        /// </summary>
        protected abstract Task CreateApiCommand(ICoordinate coordinate);

        [Inject]
        public IGeoProvider GeoProvider { private get; set; }

        [Inject]
        public IGigFinderSearchNavigation GigSearchNavigation { protected get; set; }

        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics { protected get; set; }

        [Inject]
        public ISharedUserLocationPermission SharedUserLocationPermission { protected get; set; }

        [Inject]
        public ITermsOfService TermsOfService { private get; set; }

        public ICommand AllowLocationCommand { get; private set; }

        public bool AppLocationOff
        {
            get { return _appLocationOff; }
            private set
            {
                if (value != _appLocationOff)
                {
                    _appLocationOff = value;
                    RaisePropertyChanged("AppLocationOff");
                }
            }
        }

        public ICommand GigDrilldownCommand { get; private set; }

        public OptimisedObservableCollection<Gig> Gigs { get; private set; }

        public bool GigsServiceError
        {
            get { return _isServiceError; }
            private set { this.SetProperty<bool>(ref _isServiceError, value, "GigsServiceError"); }
        }

        public bool GigsNetworkLimited
        {
            get { return _isNetworkLimited; }
            private set { this.SetProperty<bool>(ref _isNetworkLimited, value, "GigsNetworkLimited"); }
        }

        public bool LoadingInitiated
        {
            get { return _loadingInitiated; }
            private set
            {
                if (value != _loadingInitiated)
                {
                    _loadingInitiated = value;
                    RaisePropertyChanged("LoadingInitiated");
                }
            }
        }

        public bool NoGeoLocation
        {
            get { return _noGeoLocation; }
            private set
            {
                if (value != _noGeoLocation)
                {
                    _noGeoLocation = value;
                    RaisePropertyChanged("NoGeoLocation");
                }
            }
        }

        public ICommand NokiaPrivacyNavigateCommand { get; private set; }

        public bool PhoneLocationOff
        {
            get { return _phoneLocationOff; }
            private set
            {
                if (value != _phoneLocationOff)
                {
                    _phoneLocationOff = value;
                    RaisePropertyChanged("PhoneLocationOff");
                }
            }
        }

        public bool RefreshRequired
        {
            // A refresh is offered only when the last request failed and the network is available
            // again, so no retry is suggested while offline.
            get { return _refresh && DeviceNetworkInformation.IsNetworkAvailable; }
        }

        public ICommand SearchNavigateCommand { get; private set; }

        public bool ShowDistance
        {
            get { return _showDistance; }
            private set
            {
                if (value != _showDistance)
                {
                    _showDistance = value;
                    RaisePropertyChanged("ShowDistance");
                }
            }
        }

        /// <summary>
        /// When true, missing or refused location still leads to a search with a (0, 0) coordinate
        /// instead of showing the location-off states.
        /// </summary>
        public bool ShowGigsWhenLocationOff { get; set; }

        public bool ShowNoGigResults
        {
            get { return _showNoGigResults; }
            private set
            {
                if (value != _showNoGigResults)
                {
                    _showNoGigResults = value;
                    RaisePropertyChanged("ShowNoGigResults");
                }
            }
        }

        /// <summary>
        /// When false, both the GPS-off message and the failure dialog are suppressed.
        /// </summary>
        protected virtual bool AllowDialogs
        {
            get { return true; }
        }

        /// <summary>
        /// Controls whether OnBackNavigation calls ResetState.
        /// </summary>
        protected virtual bool ClearGigsOnBack
        {
            get { return true; }
        }

        protected virtual bool IgnoreGeoLocatorState
        {
            get { return false; }
        }

        public override void OnBackNavigation(CancelEventArgs cancelEventArgs)
        {
            base.OnBackNavigation(cancelEventArgs);
            if (ClearGigsOnBack)
            {
                ResetState();
            }
        }

        /// <summary>
        /// The request path ends the progress indicator in OnGigsCommandCompleted. The paths that
        /// skip the request end it in ShowGigs.
        /// </summary>
        protected async Task BeginLoadDataAsync()
        {
            LoadingInitiated = true;
            ApplicationScopeProgressIndicator.Start(this);
            DeviceGeoPosition position = await GeoProvider.RequestPositionAsync();
            await OnGeoPositionFound(position.CoordinateSource, position.Coordinate);
        }

        protected async Task OnGeoPositionFound(CoordinateSource source, ICoordinate coordinate)
        {
            switch (source)
            {
                // NoGeoLocation is raised only when no fallback search will follow. The message
                // box is marshalled to the UI thread because this may run after an await.
                case CoordinateSource.NoData:
                    NoGeoLocation = !ShowGigsWhenLocationOff;
                    if (!ShowGigsWhenLocationOff && AllowDialogs)
                    {
                        ApplicationDispatcher.UiDispatch(new Action(ShowGpsOffMessage));
                    }
                    ShowDistance = false;
                    await ShowGigs(ShowGigsWhenLocationOff, false, false);
                    break;
                // Distances are shown only for a live fix, and the pending-refresh flag is cleared
                // before the request starts.
                case CoordinateSource.Live:
                    _refresh = false;
                    ShowDistance = true;
                    await CreateApiCommand(coordinate);
                    break;
                // Phone-level and app-level refusal differ only in which flag ShowGigs sets when
                // no fallback search runs.
                case CoordinateSource.PhoneUnauthorised:
                    ShowDistance = false;
                    await ShowGigs(ShowGigsWhenLocationOff, false, true);
                    break;
                case CoordinateSource.AppUnauthorised:
                    ShowDistance = false;
                    await ShowGigs(ShowGigsWhenLocationOff, true, false);
                    break;
                // Any CoordinateSource not handled above throws.
                default:
                    throw new ArgumentOutOfRangeException(string.Format("Unknown CoordinateSource {0}", source));
            }
        }

        protected void OnGigDrilldownCommand(Gig item)
        {
            GigSearchNavigation.NavigateTo(item);
        }

        protected void OnGigsCommandCompleted(ListResponse<Gig> gigResponse)
        {
            // A failure sets _refresh so that RefreshRequired can offer a retry. The indicator
            // ends whether or not the request succeeded.
            SetNetworkAvailabilityFromServiceResponse(gigResponse.Succeeded);
            _refresh = !gigResponse.Succeeded;
            ApplicationScopeProgressIndicator.End(this);

            if (gigResponse.Succeeded && gigResponse.Result != null)
            {
                // Gigs without a venue are dropped because the second sort key reads the venue's
                // distance. Example: two gigs on the same date at 5 km and 2 km are listed 2 km
                // first, and a gig on an earlier date comes before both regardless of distance.
                IOrderedEnumerable<Gig> sortedList = gigResponse.Result
                    .Where(g => g.Venue != null)
                    .OrderBy(g => g.StartTime.Date)
                    .ThenBy(g => g.Venue.DistanceInKilometres);

                // Without a live position the distances mean nothing, so each remaining venue is
                // flagged DistanceProvided = false.
                if (!ShowDistance)
                {
                    sortedList.Where(g => g.Venue != null).ToList().ForEach(g => g.Venue.DistanceProvided = false);
                }

                // The empty-result flag and the collection change on the UI dispatcher. The
                // ordered query is enumerated inside this action.
                ApplicationDispatcher.UiDispatch(new Action(() =>
                {
                    ShowNoGigResults = !sortedList.Any();
                    Gigs.ReplaceWith(sortedList, int.MaxValue);
                }));
                return;
            }

            // A timeout or a NetworkLimitedException counts as limited network. Any other failure,
            // including a successful response with a null Result, counts as a service error, so
            // exactly one of the two flags ends up true.
            LoadingInitiated = false;
            GigsNetworkLimited = gigResponse.RequestTimedOut || gigResponse.Error is NetworkLimitedException;
            GigsServiceError = !GigsNetworkLimited;
            ShowFailureDialog(gigResponse);
            // The list is cleared on the UI dispatcher so that a stale result is not left on
            // screen after an error.
            ApplicationDispatcher.UiDispatch(new Action(() => Gigs.Clear()));
        }

        /// <summary>
        /// Hides the empty-results state and marks loading as not started, leaving the list and the
        /// error flags untouched.
        /// </summary>
        protected void ResetNoGigResults()
        {
            ShowNoGigResults = false;
            LoadingInitiated = false;
        }

        /// <summary>
        /// Clears the list directly rather than through the dispatcher, drops every status flag and
        /// ends the indicator in case a load is still running. _refresh is left as it is.
        /// </summary>
        protected void ResetState()
        {
            ResetNetworkAvailability();
            Gigs.Clear();
            ShowNoGigResults = false;
            NoGeoLocation = false;
            AppLocationOff = false;
            PhoneLocationOff = false;
            LoadingInitiated = false;
            GigsServiceError = false;
            GigsNetworkLimited = false;
            ApplicationScopeProgressIndicator.End(this);
        }

        /// <summary>
        /// Subclasses may override this to present failures differently. The base version defers to
        /// GenericErrorGoBack.
        /// </summary>
        protected virtual void ShowFailureDialog(ListResponse<Gig> gigResponse)
        {
            if (!AllowDialogs)
            {
                return;
            }
            GenericErrorGoBack(gigResponse);
        }

        /// <summary>
        /// Records consent in the shared permission object, then clears the location-off flags
        /// before reloading, so the new result decides which state shows.
        /// </summary>
        private void OnAllowLocationCommand()
        {
            SharedUserLocationPermission.UserPermissionGranted = true;
            ResetState();
            BeginLoadDataAsync();
        }

        private void OnNokiaPrivacyNavigateCommand()
        {
            TermsOfService.LaunchNokiaPrivacyPolicy();
        }

        private void OnSearchNavigateCommand()
        {
            GigSearchNavigation.NavigateToBlankSearch();
        }

        /// <summary>
        /// With showGigs true, the search runs with a (0, 0) coordinate. Otherwise the location-off
        /// flags are set from the arguments and loading stops, ending the indicator that
        /// BeginLoadDataAsync started.
        /// </summary>
        private async Task ShowGigs(bool showGigs, bool appLocationOff = false, bool phoneLocationOff = false)
        {
            if (showGigs)
            {
                _refresh = false;
                await CreateApiCommand(new Coordinate(0f, 0f));
            }
            else
            {
                AppLocationOff = appLocationOff;
                PhoneLocationOff = phoneLocationOff;
                LoadingInitiated = false;
                ApplicationScopeProgressIndicator.End(this);
            }
        }

        /// <summary>
        /// Shows a message box with a single OK button. OnGeoPositionFound calls it through
        /// UiDispatch.
        /// </summary>
        private void ShowGpsOffMessage()
        {
            string[] buttons = new string[] { Resource.MessageBoxOkButton };
            MessageBox.BeginShow(Resource.GigFinderGPSOffTitle, Resource.GigFinderGPSOffBody, buttons);
        }
    }
}
