/*
 * Backs a page where the user types a name, gets artist name suggestions, runs a paged artist
 * search and picks one result. Suggestions come from one request per text, while results live in
 * an ArtistsSearchVirtualisedList whose loading and loaded callbacks drive IsLoading and
 * SelectedSearchNotAvailable. The chosen artist is handed back through the injected
 * ArtistSelectorResultModel, which is cleared on every navigation to the page.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using Microsoft.Phone.Net.NetworkInformation;
using Nokia.Music;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private;
using Nokia.Music.Types;
using Nokia.Utilities.Phone.Input;

namespace Nokia.Media.MusicClient.ViewModels.Inbox
{
    public class ArtistSelectorViewModel : MusicViewModelBase
    {
        private bool _isLoading;
        private ArtistsSearchVirtualisedList _searchResults;
        /// <summary>
        /// Set to true only by the search list's loaded callback, and reset at the start of each
        /// search.
        /// </summary>
        private bool _selectedSearchNotAvailable;

        /// <summary>
        /// The getter is private, so this class only writes SelectedArtist for whoever reads it
        /// after the page goes back.
        /// </summary>
        [Inject]
        public IArtistSelectorResultModel ArtistSelectorResultModel { private get; set; }

        public ArtistSelectorViewModel()
        {
            SearchSuggestions = new OptimisedObservableCollection<string>();
            GetSearchSuggestionsCommand = new DelegateCommand<string>(OnGetSearchSuggestionsCommand);
            GetSearchResultsCommand = new DelegateCommand<string>(OnGetSearchResultsCommand);
            SelectArtistCommand = new DelegateCommand<Artist>(OnSelectArtistCommand);
        }

        public ICommand GetSearchResultsCommand { get; private set; }

        public ICommand GetSearchSuggestionsCommand { get; private set; }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        public ArtistsSearchVirtualisedList SearchResults
        {
            get { return _searchResults; }
            private set { SetProperty(ref _searchResults, value); }
        }

        public OptimisedObservableCollection<string> SearchSuggestions { get; private set; }

        public ICommand SelectArtistCommand { get; private set; }

        public bool SelectedSearchNotAvailable
        {
            get { return _selectedSearchNotAvailable; }
            set { SetProperty(ref _selectedSearchNotAvailable, value); }
        }

        protected override void NavigatedToHook()
        {
            // Offline, stale suggestions, results and the no-results flag are dropped; online, the
            // previous search state is kept.
            if (!DeviceNetworkInformation.IsNetworkAvailable)
            {
                SelectedSearchNotAvailable = false;
                SearchSuggestions.Clear();
                SearchResults = null;
            }
            
            // Always clear selected artist when the page is navigated to.
            ArtistSelectorResultModel.SelectedArtist = null;
        }

        private void OnGetSearchResultsCommand(string searchText)
        {
            SelectedSearchNotAvailable = false;

            // The flag is reset before this check, so a blank search clears it but keeps the
            // previous SearchResults list.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return;
            }

            // Each search gets a fresh list; the loaded callback reads SearchResults, which points
            // at this new list because it is assigned before Initialise is called.
            SearchResults = new ArtistsSearchVirtualisedList(MusicApiFactory, 
                                                             ApplicationDispatcher,
                                                             searchText,
                                                             () => 
                                                             {
                                                                IsLoading = true;
                                                             }, 
                                                             () =>
                                                             {
                                                                 IsLoading = false;
                                                                 RefreshNetworkAvailability();
                                                                 // An offline search also ends with no results, so
                                                                 // requiring the network limits the flag to a search
                                                                 // that found no artists.
                                                                 SelectedSearchNotAvailable =
                                                                     DeviceNetworkInformation.IsNetworkAvailable &&
                                                                     SearchResults.Count == 0;
                                                             });
            SearchResults.Initialise();
        }

        private async void OnGetSearchSuggestionsCommand(string searchText)
        {
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return;
            }

            var musicClient = MusicApiFactory.Create();
            // Each call creates its own client and passes the raw text with 4 as the second
            // argument.
            var result = await musicClient.GetArtistSearchSuggestionsAsync(searchText, 4);
            // On failure the old suggestions stay in place and only a debug message is written.
            if (!result.Succeeded)
            {
                Debug.WriteLine("Failed to search suggestions for: " + searchText);
                return;
            }

            // The swap runs through the dispatcher so the bound collection changes on the UI
            // thread.
            ApplicationDispatcher.UiDispatch(() => SearchSuggestions.ReplaceWith(result));
        }

        private void OnSelectArtistCommand(Artist artist)
        {
            // Set before GoBack so the page returned to can read the choice.
            ArtistSelectorResultModel.SelectedArtist = artist;
            Navigation.GoBack(false);
        }
    }
}
