/*
 * Drives the artist search page for radio seeds: typed text passes through a rate limiter to a
 * suggestions search, and picking an artist adds it, title-cased, to the seed model before
 * navigating. Each completed suggestions search updates network state and records whether a
 * refresh is needed. When the page is shown again with a refresh pending, the last text is sent
 * again on the next dispatcher tick. The completion handler is subscribed in NavigatedToHook and
 * removed in NavigatedFromHook, so the two hooks must run in pairs.
 */
using System;
using System.Net;
using System.Windows.Input;
using Nokia.Music.Types;
using Nokia.Service.Media;
using Nokia.Utilities;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Navigation;
using Nokia.Media.MusicClient.Models.Radio.Artist;
using Nokia.Music;
using Nokia.Media.MusicClient.Models.Search;

namespace Nokia.Media.MusicClient.ViewModels.Radio
{
    public class ArtistSearchViewModel : MusicViewModelBase
    {
        private readonly IApplicationDispatcherService _applicationDispatcherService;
        private string _lastSearchText;
        /// <summary>
        /// Set when the last suggestions response was not OK; cleared when an artist is selected.
        /// </summary>
        private bool _refreshSuggestions = false;

        /// <summary>
        /// Created on first use by SearchSuggestionsLimiter; read it through that property rather
        /// than this field.
        /// </summary>
        private TextInputRateLimiter _searchSuggestionsLimiter;

        private bool _selectedSearchNotAvailable;

        public ArtistSearchViewModel(IApplicationDispatcherService applicationDispatcherService)
            : base()
        {
            if (applicationDispatcherService == null)
            {
                throw new ArgumentNullException("applicationDispatcherService");
            }
            _applicationDispatcherService = applicationDispatcherService;

            GetSuggestionsCommand = new DelegateCommand<string>(OnGetSuggestionsCommand);
            SelectArtistCommand = new DelegateCommand<string>(OnSelectArtistCommand);
        }

        [Inject]
        public IArtistRadioSeedModel ArtistRadioSeedModel { private get; set; }

        [Inject]
        public IArtistSearchSuggestions SearchSuggestions { get; set; }

        /// <summary>
        /// Decides whether selection replaces this page with radio creation or simply goes back.
        /// </summary>
        public bool FirstSearch { get; set; }

        public ICommand GetSuggestionsCommand { get; private set; }

        public bool RefreshSuggestionsRequired
        {
            get
            {
                // True only when the last response failed, there is non-blank text to repeat and
                // the network is up.
                return _refreshSuggestions && !string.IsNullOrWhiteSpace(_lastSearchText) && DeviceNetworkInformation.IsNetworkAvailable;
            }
        }

        public ICommand SelectArtistCommand { get; private set; }

        public bool SelectedSearchNotAvailable
        {
            get
            {
                return _selectedSearchNotAvailable;
            }
            set
            {
                if (value != _selectedSearchNotAvailable)
                {
                    _selectedSearchNotAvailable = value;
                    RaisePropertyChanged("SelectedSearchNotAvailable");
                }
            }
        }

        public Nokia.Music.Features.Utilities.Collections.OptimisedObservableCollection<string> Suggestions
        {
            get
            {
                return SearchSuggestions.Suggestions;
            }
        }

        private TextInputRateLimiter SearchSuggestionsLimiter
        {
            get
            {
                return _searchSuggestionsLimiter ??
                       (_searchSuggestionsLimiter =
                           new TextInputRateLimiter(ApplicationDispatcher, DoSearchSuggestions));
            }
        }

        protected override void NavigatedFromHook()
        {
            SearchSuggestions.SearchCompleted -= OnSearchSuggestionsCommandCompleted;
        }

        protected override void NavigatedToHook()
        {
            if (!DeviceNetworkInformation.IsNetworkAvailable)
            {
                SelectedSearchNotAvailable = false;
            }

            SearchSuggestions.Clear();
            SearchSuggestions.SearchCompleted += OnSearchSuggestionsCommandCompleted;

            // Checked after the suggestions are cleared and the handler is attached, so the
            // repeated search reports back to this page.
            if (RefreshSuggestionsRequired)
            {
                SearchSuggestionsLimiter.ClearInput();

                // The repeat waits for one dispatcher tick; Ticked unsubscribes itself, so it runs
                // once per navigation.
                _applicationDispatcherService.Tick += Ticked;
            }
        }

        private void DoSearchSuggestions(string searchTerm)
        {
            SearchSuggestions.Search(searchTerm);
        }

        private void OnGetSuggestionsCommand(string searchText)
        {
            if (!DeviceNetworkInformation.IsNetworkAvailable)
            {
                return;
            }

            // Remembered so a failed search can be repeated when the page is shown again.
            _lastSearchText = searchText;
            SearchSuggestionsLimiter.Input(searchText);
        }

        private void OnSearchSuggestionsCommandCompleted(object sender, EventArgs eventArgs)
        {
            // The sender is cast directly, so a sender of any other type throws
            // InvalidCastException here.
            var listResponse = (ListResponse<string>)sender;

            HttpStatusCode? status = listResponse.StatusCode;

            // A response without a status code leaves all state unchanged.
            if (status != null)
            {
                SetNetworkAvailabilityFromServiceResponse(status.Value.ToApiCommandStatusCode());

                _refreshSuggestions = status.Value != HttpStatusCode.OK;

                // The notice shows only for an empty result that no outage explains; for example,
                // zero suggestions with neither outage flag set makes it true.
                SelectedSearchNotAvailable = (Suggestions == null || Suggestions.Count <= 0) && (!IsServiceUnavailable && !IsNetworkUnavailable);
            }
        }

        private void OnSelectArtistCommand(string searchText)
        {
            // A blank selection shows the notice unless an outage is already being reported.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                SelectedSearchNotAvailable = !IsServiceUnavailable && !IsNetworkUnavailable;
                return;
            }

            // Clearing the text and the refresh flag stops a later visit to this page from
            // repeating the old search.
            SearchSuggestions.Clear();
            _lastSearchText = null;
            _refreshSuggestions = false;

            ArtistRadioSeedModel.Add(searchText.ToTitleCase());

            if (FirstSearch)
            {
                Navigation.NavigateToAndReplace("/Pages/Radio/ArtistRadioCreation.xaml");
            }
            else
            {
                Navigation.GoBack();
            }
        }

        private void Ticked(object sender, EventArgs e)
        {
            _applicationDispatcherService.Tick -= Ticked;
            // Goes through the command so the network check and the rate limiter apply just as
            // they do for typed text.
            GetSuggestionsCommand.Execute(_lastSearchText);
        }
    }
}
