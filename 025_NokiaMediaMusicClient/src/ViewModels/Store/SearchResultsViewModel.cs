using Microsoft.Phone.Controls;
using Nokia.Music.Features.Extensions;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.MusicClient.Models;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory;
using Nokia.Media.MusicClient.Models.Gigs;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Navigation;
using Nokia.Media.MusicClient.Models.Radio.LiveTile;
using Nokia.Media.MusicClient.Models.Radio.Offline;
using Nokia.Media.MusicClient.Models.Search;
using Nokia.Media.MusicClient.ViewModels.GigFinder;
using Nokia.Music;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Features.Utilities.Collections;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.ViewModels.Store
{
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Input;
  using Nokia.Media.AudioAgent.Core.Debugging;
  using Nokia.Media.MusicClient.ViewModels.Radio;
  using Nokia.Media.MusicClient.ViewModels.Settings;
  using Nokia.Music.Private.Types.Gigs;
  using Nokia.Music.Types;
  using Nokia.Utilities.Phone;
  using Nokia.Utilities.Phone.Application;
  using Nokia.Utilities.Phone.Input;
  using Nokia.Utilities.Phone.Location;

  /// <summary>
  /// Represents the store search results view model.
  /// </summary>
  public sealed class SearchResultsViewModel : GigFinderListViewModelBase
  {
    /// <summary>
    /// Holds the recent searches.
    /// </summary>
    private readonly IRecentSearches _recentSearches;

    /// <summary>
    /// The search result client error property backer
    /// </summary>
    private bool _musicSearchSericeError;

    /// <summary>
    /// The curated mix result client error property backer 
    /// </summary>
    private bool _curatedMixSericeError;

    /// <summary>
    /// The search result network limited backing store
    /// </summary>
    private bool _musicSearchNetworkLimited;

    /// <summary>
    /// The curated mix results network limited
    /// </summary>
    private bool _curatedMixNetworkLimited;

    /// <summary>
    /// Holds the text input rate limiter for search suggestions.
    /// </summary>
    private TextInputRateLimiter _searchSuggestionsLimiter;

    /// <summary>
    /// Holds the latest search text.
    /// </summary>
    private string _searchText;

    /// <summary>
    /// Holds the search in progress flag.
    /// </summary>
    private bool _storeSearchInProgress;

    /// <summary>
    /// The mix search in progress flag
    /// </summary>
    private bool _mixSearchInProgress;

    /// <summary>
    /// The offline radio instance
    /// </summary>
    private IOfflineRadio _offlineRadio;

    /// <summary>
    /// Gets or sets the music client analytics model.
    /// </summary>
    [Inject]
    public IMusicClientAnalytics MusicClientAnalytics { private get; set; }

    /// <summary>
    /// Gets or sets the search navigation model.
    /// </summary>
    [Inject]
    public ISearchNavigation SearchNavigation { private get; set; }

    /// <summary>
    /// Gets or sets the search suggestions model.
    /// </summary>
    [Inject]
    public IStoreSearchSuggestions SearchSuggestions { get; set; }

    /// <summary>
    /// Gets or sets the radio tile model.
    /// </summary>
    [Inject]
    public IRadioTileModel RadioTileModel { private get; set; }

    /// <summary>
    /// Write-once setter: the first non-null injected instance is kept and any later assignment is
    /// ignored, so the offline stations checked against mix results always come from the same
    /// instance.
    /// </summary>
    [Inject]
    public IOfflineRadio OfflineRadio
    {
      private get
      {
        return _offlineRadio;
      }

      set
      {
        // A null assignment leaves the field null, so a later non-null value can still be taken.
        if (_offlineRadio == null)
        {
          _offlineRadio = value;
        }
      }
    }

    /// <summary>
    /// Gets or sets hooking with user history navigating service
    /// </summary>
    [Inject]
    public IUserHistoryNavigating UserHistoryNavigating { private get; set; }

    /// <summary>
    /// Gets or sets InitiatePlaybackModel.
    /// </summary>
    [Inject]
    public IInitiatePlaybackModel InitiatePlaybackModel { protected get; set; }

    /// <summary>
    /// Gets a value indicating whether gigs are enabled.
    /// </summary>
    public IGigsEnabledModel GigEnabledModel { get; private set; }

    /// <summary>
    /// Gets the command used by the ViewModel to send GetSuggestions to the Model.
    /// </summary>
    public ICommand GetSuggestionsCommand { get; private set; }

    /// <summary>
    /// Gets or sets a value indicating whether we are loading additional music results
    /// </summary>
    public bool IsMusicResultsPaging { get; set; }

    /// <summary>
    /// Gets the latest search text.
    /// </summary>
    public string LatestSearch { get; private set; }

    /// <summary>
    /// Gets the search music results
    /// </summary>
    public SearchVirtualisedList MusicResults { get; private set; }

    /// <summary>
    /// Gets the search curated mix results
    /// </summary>
    public SearchVirtualisedList CuratedMixResults { get; private set; }

    /// <summary>
    /// Gets or sets a value indicating whether music results had Client Error
    /// </summary>
    public bool MusicSearchServiceError
    {
      get
      {
        return _musicSearchSericeError;
      }

      private set
      {
        SetProperty(ref _musicSearchSericeError, value, () => MusicSearchServiceError);
      }
    }

    /// <summary>
    /// Gets a value indicating whether the device network capabilities are runtime limited.
    /// </summary>
    public bool MusicSearchNetworkLimited
    {
      get
      {
        return _musicSearchNetworkLimited;
      }

      private set
      {
        SetProperty(ref _musicSearchNetworkLimited, value, () => MusicSearchNetworkLimited);
      }
    }

    /// <summary>
    /// Gets a value indicating whether there are any results.
    /// </summary>
    public bool NoMusicResults
    {
      get
      {
        // True only when nothing else explains an empty list: no network outage, no service error,
        // no limited network and no search still running. A null list counts as empty, so before
        // any search this can be true.
        return !IsNetworkUnavailable && !MusicSearchServiceError && !MusicSearchNetworkLimited
                        && !StoreSearchInProgress
                        && (MusicResults == null || 0 == MusicResults.Count);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether mix had Client Error
    /// </summary>
    public bool CuratedMixServiceError
    {
      get
      {
        return _curatedMixSericeError;
      }

      private set
      {
        SetProperty(ref _curatedMixSericeError, value, () => CuratedMixServiceError);
      }
    }

    /// <summary>
    /// Gets a value indicating whether the device network capabilities are runtime limited.
    /// </summary>
    public bool CuratedMixNetworkLimited
    {
      get
      {
        return _curatedMixNetworkLimited;
      }

      private set
      {
        SetProperty(ref _curatedMixNetworkLimited, value, () => CuratedMixNetworkLimited);
      }
    }

    /// <summary>
    /// Gets a value indicating whether there are any mix results.
    /// </summary>
    public bool NoCuratedMixResults
    {
      get
      {
        // Mirrors NoMusicResults for the mix list, so each list can show its own empty state apart
        // from its own error states.
        return !IsNetworkUnavailable && !CuratedMixServiceError && !CuratedMixNetworkLimited
                                     && !MixSearchInProgress
                                     && (CuratedMixResults == null || 0 == CuratedMixResults.Count);
      }
    }

    /// <summary>
    /// Gets the search history.
    /// </summary>
    public OptimisedObservableCollection<string> SearchHistory
    {
      get
      {
        return _recentSearches.Searches;
      }
    }

    /// <summary>
    /// Gets the search item selected command.
    /// </summary>
    public ICommand SearchItemSelected { get; private set; }

    /// <summary>
    /// Gets the search submit command.
    /// </summary>
    public ICommand SearchSubmitCommand { get; private set; }

    /// <summary>
    /// Gets AddOfflineStationCommand.
    /// </summary>
    public ICommand AddOfflineStationCommand { get; private set; }

    /// <summary>
    /// Pin to start
    /// </summary>
    public ICommand PinToStartCommand { get; private set; }

    /// <summary>
    /// Gets an object that indicates whether a store search is in progress.
    /// </summary>
    public bool StoreSearchInProgress
    {
      get
      {
        return _storeSearchInProgress;
      }
      private set
      {
        SetProperty(ref _storeSearchInProgress, value, () => StoreSearchInProgress);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [mix search in progress].
    /// </summary>
    public bool MixSearchInProgress
    {
      get
      {
        return _mixSearchInProgress;
      }

      private set
      {
        SetProperty(ref _mixSearchInProgress, value, () => MixSearchInProgress);
      }
    }

    /// <summary>
    /// Gets the recent search suggestions.
    /// </summary>
    public OptimisedObservableCollection<string> Suggestions
    {
      get
      {
        return SearchSuggestions.Suggestions;
      }
    }

    /// <summary>
    /// Gets the text search command.
    /// </summary>
    public ICommand TextSearchCommand { get; private set; }

    /// <summary>
    /// Gets a value indicating whether to allow retry and cancel dialog boxes after an
    /// error has been encountered.
    /// </summary>
    protected override bool AllowDialogs
    {
      get
      {
        // Errors on this screen are reported through the error flags bound by the page instead of
        // retry and cancel dialogs.
        return false;
      }
    }

    /// <summary>
    /// Gets the search suggestions limiter.
    /// </summary>
    private TextInputRateLimiter SearchSuggestionsLimiter
    {
      get
      {
        // Created lazily on first suggestion input because it needs ApplicationDispatcher.
        // Suggestion requests go through it instead of firing on every keystroke.
        return _searchSuggestionsLimiter ?? (_searchSuggestionsLimiter = new TextInputRateLimiter(ApplicationDispatcher, DoSearchSuggestions));
      }
    }

    /// <summary>
    /// Initializes a new instance of the SearchResultsViewModel class.
    /// </summary>
    /// <param name="recentSearchFactory">
    /// The recent search factory.
    /// </param>
    /// <param name="gigsEnabledModel">
    /// GigsEnabledModel.</param>
    public SearchResultsViewModel(IRecentSearchFactory recentSearchFactory, IGigsEnabledModel gigsEnabledModel)
    {
      if (recentSearchFactory == null)
      {
        throw new ArgumentNullException("recentSearchFactory");
      }

      if (gigsEnabledModel == null)
      {
        throw new ArgumentNullException("gigsEnabledModel");
      }

      // gigs enableds model
      this.GigEnabledModel = gigsEnabledModel;
      // The key names the stored recent search list, so changing it starts a fresh history.
      _recentSearches = recentSearchFactory.Create("RecentSearches");

      TextSearchCommand = new DelegateCommand<string>(OnTextSearchCommand);
      SearchItemSelected = new DelegateCommand<SearchListItem>(OnSearchItemSelected);
      GetSuggestionsCommand = new DelegateCommand<string>(OnGetSuggestionsCommand);
      SearchSubmitCommand = new DelegateCommand<string>(OnSearchSubmitCommand);
      AddOfflineStationCommand = new DelegateCommandAsync<SearchListItem>(OnAddOfflineStationCommand);
      PinToStartCommand = new DelegateCommand<SearchListItem>(OnPinToStartCommand);

      // Gigs are still listed when location is turned off.
      ShowGigsWhenLocationOff = true;
    }

    /// <summary>
    /// Clears the model.
    /// </summary>
    public void Clear()
    {
      if (CuratedMixResults != null)
      {
        CuratedMixResults.Clear();
      }

      if (MusicResults != null)
      {
        MusicResults.Clear();
      }

      if (Gigs != null)
      {
        Gigs.Clear();
      }

      // State is reset before the flags are cleared and before the property change notices are
      // raised, so bound views never see cleared lists with stale progress or error flags.
      ResetState();

      StoreSearchInProgress = false;
      MixSearchInProgress = false;
      LatestSearch = null;

      RaisePropertyChanged(() => CuratedMixResults);
      RaisePropertyChanged(() => MusicResults);
      RaisePropertyChanged(() => Gigs);
    }

    /// <summary>
    /// Creates the gigs api command.
    /// </summary>
    /// <param name="coordinate">
    /// The coordinate.
    /// </param>
    /// <returns>
    /// A task.
    /// </returns>
    protected override async Task CreateApiCommand(ICoordinate coordinate)
    {
      // Up to 100 gigs matching the last search text are requested near the coordinate. A null
      // result leaves the gig list as it was.
      var musicClient = MusicApiFactory.Create();
      var result = await musicClient.GetGigsAsync(
                      coordinate.Latitude,
                      coordinate.Longitude,
                      _searchText,
                      100,
                      false);

      if (result != null)
      {
        OnGigsCommandCompleted(result);
      }
    }

    /// <summary>
    /// The NavigatedTo hook.
    /// </summary>
    protected override void NavigatedToHook()
    {
      base.NavigatedToHook();

      //  We do this here to make sure the CommandBar doesn't temporarily display the 'Generic Service Unavailable'
      //  condition on small music result sets - which is what happens if we let this be handled in LoadError
      if (MusicResults != null && MusicResults.Any())
      {
        // Resetting the network state here, instead of leaving it to load error handling, keeps a
        // short result list from briefly showing the service unavailable state.
        ResetNetworkAvailability();
      }

      // check if network is available
      if (!DeviceNetworkInformation.IsNetworkAvailable)
      {
        // Without a network the page cannot refresh, so it reports the error and goes back.
        GenericNetworkUnavailableErrorGoBack();
      }

      RaisePropertyChanged(() => NoMusicResults);
      RaisePropertyChanged(() => NoCuratedMixResults);
    }

    /// <summary>
    /// Hook on NavigatedTo event
    /// </summary>
    protected override void NavigatedFromHook()
    {
      base.NavigatedFromHook();

      if (this.CuratedMixResults != null)
      {
        // Handlers come off when the page is left, so a page that finishes loading later no longer
        // changes this view model. OnSearchCommand attaches them again to the new lists.
        this.CuratedMixResults.PageLoaded -= this.CuratedMixResultsPageLoaded;
      }

      if (this.MusicResults != null)
      {
        this.MusicResults.PageLoaded -= this.OnSearchPageLoaded;
      }
    }

    /// <summary>
    /// Does the search suggestions.
    /// </summary>
    /// <param name="searchTerm">
    /// The search term.
    /// </param>
    private void DoSearchSuggestions(string searchTerm)
    {
      SearchSuggestions.Search(searchTerm);
    }

    /// <summary>
    /// Handles the get suggestions command.
    /// </summary>
    /// <param name="searchText">
    /// The search text.
    /// </param>
    private void OnGetSuggestionsCommand(string searchText)
    {
      SearchSuggestionsLimiter.Input(searchText);
    }

    /// <summary>
    /// Handles the search command.
    /// </summary>
    /// <param name="searchText">
    /// The search text.
    /// </param>
    private void OnSearchCommand(string searchText)
    {
      // Blank or whitespace text starts no search and keeps the current results and flags.
      if (string.IsNullOrWhiteSpace(searchText))
      {
        return;
      }

      // make sure the network is enabled
      ResetNetworkAvailability();

      // not loading
      IsMusicResultsPaging = false;
      // Both progress flags are set before the lists are replaced, so NoMusicResults and
      // NoCuratedMixResults stay false until the first page arrives.
      StoreSearchInProgress = true;
      MixSearchInProgress = true;

      // Each search builds new lists instead of reusing the old ones. 1000 is passed to both
      // lists, and the mix list is limited to the curated mix category.
      MusicResults = new SearchVirtualisedList(MusicApiFactory.Create(), ApplicationDispatcher, searchText, 1000);
      CuratedMixResults = new SearchVirtualisedList(MusicApiFactory.Create(), ApplicationDispatcher, searchText, 1000, Category.CuratedMix);

      MusicResults.PageLoaded += OnSearchPageLoaded;
      CuratedMixResults.PageLoaded += CuratedMixResultsPageLoaded;

      RaisePropertyChanged(() => CuratedMixResults);
      RaisePropertyChanged(() => MusicResults);
      RaisePropertyChanged(() => Gigs);
      RaisePropertyChanged(() => NoMusicResults);
      RaisePropertyChanged(() => NoCuratedMixResults);

      // Without a network the lists are built but never loaded, so both progress flags stay true.
      if (DeviceNetworkInformation.IsNetworkAvailable)
      {
        MusicResults.Initialise();
        CuratedMixResults.Initialise();

        // Call for Gigs too
        if (GigEnabledModel.GigsEnabled)
        {
          // The gig search runs on a worker thread and records the search text first, because
          // CreateApiCommand reads the text from the field.
          Task.Run(async () =>
          {
            this._searchText = searchText;
            if (!string.IsNullOrEmpty(searchText))
            {
              await this.BeginLoadDataAsync();
            }
          });
        }
      }
    }

    /// <summary>
    /// Pages the curated results loaded 
    /// </summary>
    /// <param name="sender">object that invoked the event</param>
    /// <param name="e">paging details</param>
    private void CuratedMixResultsPageLoaded(object sender, PageLoadedEventArgs e)
    {
      // Any loaded page, first or later, ends the mix search progress state.
      this.MixSearchInProgress = false;

      // Errors are worked out only from the first page and only when it came back empty. A failing
      // later page leaves the results already shown in place.
      if (e.Page == 0)
      {
        this.RaisePropertyChanged("ScrollToTopOfMixResults");

        if (this.CuratedMixResults.Count == 0)
        {
          // A timeout or a network limited exception counts as a limited network. Any other
          // failure counts as a service error, so the two flags are never both true.
          this.CuratedMixNetworkLimited = !e.RequestSuccessful && (e.ErrorResponse.RequestTimedOut || e.ErrorResponse.Error is Nokia.Music.NetworkLimitedException);
          this.CuratedMixServiceError = !CuratedMixNetworkLimited && (!e.RequestSuccessful);

          RaisePropertyChanged(() => NoCuratedMixResults);
        }
      }

      // Fetched mixes are marked as offline when their id matches a saved offline station, so
      // already saved mixes show that state.
      var currentResult = this.CuratedMixResults.GetFetchedItems();

      foreach (var mix in currentResult)
      {
        if (mix != null && mix.Item != null &&
         this.OfflineRadio.OfflineStations.AnySafe(x => x.Station.Id == (mix.Item as Mix).Id))
        {
          mix.IsOffline = true;
        }
      }

      RaisePropertyChanged(() => CuratedMixResults);
    }

    /// <summary>
    /// Handles the search item selected command.
    /// </summary>
    /// <param name="item">
    /// The selected item.
    /// </param>
    private void OnSearchItemSelected(SearchListItem item)
    {
      if (item == null || item.Item == null)
      {
        return;
      }

      if (item.Item is Mix)
      {
        // Playback starts only when the device is online. Otherwise the generic network
        // unavailable error is logged and raised.
        DeviceNetworkInformation.PerformOnlineOperation(() =>
        {
          RadioDebug.WriteLine(DebugPlayState.SearchNavigation, GetType());
          this.InitiatePlaybackModel.Play(item.Item as Mix, HistorySettings.RecordAccurately);

          if (UserHistoryNavigating != null)
          {
            UserHistoryNavigating.RaiseNavigating(new NavigationFields()
            {
              NavigateUri = "/Pages/Player/Player.xaml",
              SourceUri = "/Pages/Store/SearchResults.xaml?searchText={0}",
              NavigatePage = NavigationPage.Storeproduct
            });
          }
        }, LogAndRaiseGenericNetworkUnavailableError);

        return;
      }

      // Items other than mixes go to their own detail pages through search navigation.
      SearchNavigation.NavigateTo(item);
    }

    /// <summary>
    /// Handles the page completed event for a search list view model.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The <see cref="PageLoadedEventArgs"/> instance containing the event data.
    /// </param>
    private void OnSearchPageLoaded(object sender, PageLoadedEventArgs e)
    {
      StoreSearchInProgress = false;

      RaisePropertyChanged(() => MusicResults);
      RaisePropertyChanged(() => NoMusicResults);

      if (e.Page == 0)
      {
        // After the first page, later loads are treated as paging.
        this.IsMusicResultsPaging = true;

        if (MusicResults.Count == 0)
        {
          // Uses the same split between limited network and service error as the mix list, checked
          // only when page 0 comes back empty.
          MusicSearchNetworkLimited = !e.RequestSuccessful && (e.ErrorResponse.RequestTimedOut || e.ErrorResponse.Error is Nokia.Music.NetworkLimitedException);
          MusicSearchServiceError = !MusicSearchNetworkLimited && (!e.RequestSuccessful);

          RaisePropertyChanged(() => NoMusicResults);
        }
      }
    }

    /// <summary>
    /// Handles the search command.
    /// </summary>
    /// <param name="searchText">
    /// The search text.
    /// </param>
    private void OnSearchSubmitCommand(string searchText)
    {
      if (string.IsNullOrWhiteSpace(searchText))
      {
        return;
      }

      // The old results are cleared before navigating, so the new search never shows the previous
      // lists.
      Clear();

      // Recent searches change a bound collection, so the update runs on the UI dispatcher.
      ApplicationDispatcher.UiDispatch(() => _recentSearches.Search(searchText));

      SearchSuggestions.Clear();
      SearchNavigation.SearchFor(searchText);
    }

    /// <summary>
    /// Handles the text search command.
    /// </summary>
    /// <param name="searchTerm">
    /// The search term.
    /// </param>
    private void OnTextSearchCommand(string searchTerm)
    {
      // Service errors are cleared before the search starts, so an error from the last term does
      // not hide the new results. The network limited flags are left as they are.
      MusicSearchServiceError = false;
      CuratedMixServiceError = false;
      // LatestSearch is set even for blank terms, which OnSearchCommand then ignores.
      LatestSearch = searchTerm;

      OnSearchCommand(searchTerm);

      if (MusicClientAnalytics != null)
      {
        var analyticEvent = new Nokia.Service.Analytics.AnalyticsLogEvent
        {
          LogLevel = Nokia.Service.Analytics.LogLevel.Secondary,
          ViewName = "SearchResults",
          EventName = "search"
        };
        // The raw search term is sent as the analytics event parameter.
        analyticEvent.CustomProperties.Add("params", searchTerm);
        MusicClientAnalytics.LogEvent(analyticEvent);
      }
    }

    /// <summary>
    /// Handles the Pin to Start tile command.
    /// </summary>
    /// <param name="searchListItem">
    /// The Search list item.
    /// </param>
    private void OnPinToStartCommand(SearchListItem searchListItem)
    {
      // Only mixes can be pinned. Other items and null are ignored.
      if (searchListItem != null && searchListItem.Item is Mix)
      {
        RadioTileModel.Pin(searchListItem.Item as Mix);
      }
    }

    /// <summary>
    /// Handles the add offline station command.
    /// </summary>
    /// <param name="searchListItem">
    /// The search list item.
    /// </param>
    private async Task OnAddOfflineStationCommand(SearchListItem searchListItem)
    {
      if (searchListItem != null && searchListItem.Item is Mix)
      {
        var mix = searchListItem.Item as Mix;
        // The page flag and the navigation happen only when the station was added.
        bool wasAdded = await OfflineRadio.AddStation(mix);

        if (wasAdded)
        {
          // Compares each list entry's Item with the selected list item itself, not with its Item.
          var selectedItem = this.CuratedMixResults.FirstOrDefault(x => x.Item == searchListItem);

          if (selectedItem != null)
          {
            // The flag is set on the UI dispatcher because the await may resume off the UI thread
            // and the property is bound.
            ApplicationDispatcher.UiDispatch(() => selectedItem.Item.IsOffline = true);
          }

          //// Navigate to offline radio page 
          Navigation.NavigateTo("/Pages/Radio/RadioOffline.xaml");
        }
      }
    }
  }
}
