/*
 * Looks up search suggestions from the music client and keeps the artist list the UI binds to.
 * Each lookup stores a new Guid in _latestRequestId, and a reply is dropped once a newer lookup or
 * CancelSearch has replaced it, so only the latest reply counts. Artist results go through
 * UpdateSuggestions, which skips identical lists and changes the collection on the UI thread.
 * Picking a suggestion raises SelectedSuggestionChanged, then clears SearchTerm and NoResults.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Progress;
using GarvaTo.Features.Search;
using GarvaTo.Features.Utilities.Collections;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using Nokia.Music.Types;
using Nokia.Music;

namespace GarvaTo.Features.Search
{
    public sealed class SuggestionsEngine : MvxNotifyPropertyChanged, ISuggestionsEngine
    {
        public event Action<Artist> SelectedSuggestionChanged;

        private readonly OptimisedObservableCollection<Artist> _suggestions = new OptimisedObservableCollection<Artist>();
        private readonly IMusicClient _musicClient;
        private readonly IMessageBoxDisplayer _messageBoxService;
        private readonly IDispatcher _dispatcher;
        /// <summary>
        /// Shared by both lookup methods, so a string lookup also makes a pending artist lookup
        /// stale; CancelSearch sets Guid.Empty, which matches no new request.
        /// </summary>
        private Guid _latestRequestId;
        private string _searchTerm;
        private Artist _selectedSuggestion;
        private bool _noResults;
        private bool _isLoading;


        public SuggestionsEngine(IMusicClient musicClient, IMessageBoxDisplayer messageBoxService, IDispatcher dispatcher)
        {
            _musicClient = musicClient;
            _messageBoxService = messageBoxService;
            _dispatcher = dispatcher;
            // Starting at empty rather than null keeps NoResults false before any term is typed,
            // because null != string.Empty would be true.
            SearchTerm = string.Empty;
        }

        public ObservableCollection<Artist> Suggestions
        {
            get { return _suggestions; }
        }

        public string SearchTerm
        {
            get
            {
                return _searchTerm;
            }
            set
            {
                if (_searchTerm != value)
                {
                    _searchTerm = value;
                    RaisePropertyChanged(() => SearchTerm);
                }
            }
        }

        public Artist SelectedSuggestion
        {
            get
            {
                return _selectedSuggestion;
            }
            set
            {
                // No equality check here, so reassigning the same artist fires the event again.
                // The event fires before SearchTerm is cleared.
                _selectedSuggestion = value;
                if (SelectedSuggestionChanged != null)
                {
                    SelectedSuggestionChanged(value);
                }
                SearchTerm = string.Empty;
                NoResults = false;
            }
        }

        public bool NoResults
        {
            get { return _noResults; }
            set
            {
                if (!Equals(_noResults, value))
                {
                    _noResults = value;
                    RaisePropertyChanged(() => NoResults);
                }
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (!Equals(_isLoading, value))
                {
                    _isLoading = value;
                    RaisePropertyChanged(()=>IsLoading);
                }
            }
        }

        public async Task<IList<Artist>> GetArtistSuggestionsAsync(string searchTerm, int maxResults = 10)
        {

            if (string.IsNullOrEmpty(searchTerm))
            {
                return null;
            }

            var requestId = Guid.NewGuid();
            _latestRequestId = requestId;


            var artistSuggestions = await _musicClient.GetMusicArtistSuggestionsAsync(searchTerm, maxResults);

            // The local requestId was captured before the await; if another lookup ran meanwhile,
            // the field differs and the reply is discarded without touching Suggestions.
            if (_latestRequestId != requestId || !artistSuggestions.Succeeded)
            {
                return null;
            }

            UpdateSuggestions(artistSuggestions.Result);

            return artistSuggestions.Result;
        }

        /// <inheritdoc />
        public async Task<IList<string>> GetSuggestionsAsync(string searchTerm, int maxResults = 10)
        {
            if (string.IsNullOrEmpty(searchTerm))
            {
                return null;
            }

            var uniqueRequestId = Guid.NewGuid();
            _latestRequestId = uniqueRequestId;

            // This variant sends the id with the request, reads it back from RequestId, and
            // returns strings without updating Suggestions.
            var suggestions = await _musicClient.GetSearchSuggestionsAsync(searchTerm, maxResults, requestId: uniqueRequestId);

            if (suggestions == null || _latestRequestId != suggestions.RequestId || !suggestions.Succeeded)
            {
                return null;
            }
            return suggestions.Result;
        }

        public void ClearResults()
        {
            InvokeOnMainThread(() =>
            {
                Suggestions.Clear();
            });            
            // NoResults is set here, outside the main-thread call that clears the list; any
            // non-empty term, such as "ab", makes it true.
            NoResults = SearchTerm != string.Empty;   
        }

        public void CancelSearch()
        {
            _latestRequestId = Guid.Empty;
        }

        private void UpdateSuggestions(IList<Artist> suggestions)
        {
            // Skips a needless reset when the non-empty reply equals the current list item by
            // item, in order: [A,B] over [A,B] does nothing, while [B,A] is applied.
            if (suggestions != null && suggestions.Count > 0 && Suggestions.Count == suggestions.Count &&
              !Suggestions.Where((s, i) => !Equals(suggestions[i], s)).Any())
            {
                return;
            }

            if (suggestions != null && suggestions.Count > 0)
            {
                NoResults = false;
                _dispatcher.ToUi(() =>
                {
                    _suggestions.ReplaceWith(suggestions);
                });
            }
            else
            {
                InvokeOnMainThread(() =>
                {
                    Suggestions.Clear();
                });
                NoResults = SearchTerm != string.Empty;
            }
        }
    }
}
