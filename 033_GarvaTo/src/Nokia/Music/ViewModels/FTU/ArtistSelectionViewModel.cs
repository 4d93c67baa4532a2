/*
 * Drives a first-run screen where the user picks artists they like. On resume it loads genres
 * saved under "playme.ftu.genres", fetches top artists for each genre and scatters them into
 * Artists. Tapping a row toggles its selection. Selecting an artist inserts placeholder rows after
 * it and fills them with similar artists not already listed. Typing a search term starts a
 * suggestion fetch whose task the search box awaits, and choosing a suggestion adds that artist to
 * the top, selected. Completing the selection likes the chosen artists locally and on the server,
 * deletes the saved genres and flags the profile as created.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Commands;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Search;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Account.Taste;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Taste;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Models;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Types;
using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Features.Types.Dialog;

namespace Nokia.Music.ViewModels.FTU
{
    public class ArtistSelectionViewModel : BaseViewModel
    {
        /// <summary>
        /// Number of placeholder rows inserted after a newly selected artist, and so the most
        /// similar artists that can be added per selection.
        /// </summary>
        private const int NumberOfNewArtists = 3;
        /// <summary>
        /// Page size requested from each genre's top-artist list.
        /// </summary>
        private const int InitialArtistsCount = 30;
        private const int DelayBetweenRecommendedArtistInsertions = 400;
        /// <summary>
        /// Used both as the suggestion fetch limit and as the count of similar artists requested.
        /// </summary>
        private const int MaxArtistSuggestions = 10;

        private readonly IDeviceDetails _deviceDetails;
        private readonly IErrorDisplayer _errorDisplayer;
        private readonly ISerialiser _serialiser;
        private readonly IMusicClient _client;
        private readonly IFavouritiZer _favouritiZer;
        private readonly ISetTasteProfile _tasteProfile;
        public readonly ISuggestionsEngine SuggestionsEngine;
        public override NavigationPage NavigationPageName { get { return NavigationPage.ArtistsPage; } }

        public OptimisedObservableCollection<FtuSelection<Artist>> Artists { get; private set; }
        /// <summary>
        /// Placeholder rows contribute null items here; the projection is lazy, so each use
        /// reflects the current Artists contents.
        /// </summary>
        private IEnumerable<Artist> JustArtists
        {
            get
            {
                return (from a in Artists select a.Item);
            }
        }

        private bool _profileCreated;
        private bool _creatingTasteProfile;

        public bool CreatingTasteProfile
        {
            get
            {
                return _creatingTasteProfile;
            }
            set
            {
                _creatingTasteProfile = value;
                this.RaisePropertyChanged("CreatingTasteProfile");
            }
        }

        public bool ProfileCreated
        {
            get
            {
                return _profileCreated;
            }
            set
            {
                _profileCreated = value;
                this.RaisePropertyChanged("ProfileCreated");
            }
        }

        public IMusicCommand<Artist> ArtistSuggestionChosenCommand { get; private set; }
        public IMusicCommand<SearchBoxSuggestionsRequest> ArtistSuggestionsRequestedCommand { get; private set; }
        public IAsyncMusicCommand OnSelectionComplete { get; private set; }
        public IMusicCommand OnContinue { get; private set; }
        public IMvxCommand ItemSelectedCommand { get; private set; }

        public ArtistSelectionViewModel(ISerialiser serialiser, IMusicClient client, IFavouritiZer favouritiZer,
            ISuggestionsEngine suggestionsEngine, IDeviceDetails deviceDetails, IErrorDisplayer errorDisplayer, ISetTasteProfile tasteProfile)
        {
            _serialiser = serialiser;
            _client = client;
            _favouritiZer = favouritiZer;
            SuggestionsEngine = suggestionsEngine;
            _deviceDetails = deviceDetails;
            _errorDisplayer = errorDisplayer;
            _tasteProfile = tasteProfile;

            SuggestionsEngine.SelectedSuggestionChanged += AddChosenArtist;

            Artists = new OptimisedObservableCollection<FtuSelection<Artist>>();

            OnSelectionComplete = new AsyncCommand(SelectionComplete);
            OnContinue = new Command(Continue);
            ItemSelectedCommand = new MvxCommand<FtuSelection<Artist>>(OnItemSelected);
            ArtistSuggestionChosenCommand = new Command<Artist>(AddChosenArtist);
            ArtistSuggestionsRequestedCommand = new Command<SearchBoxSuggestionsRequest>(ArtistSuggestionsRequested);

            IsLoading = true;
        }

        /// <summary>
        /// Captures _fetchTask before awaiting so that _fetchTask is cleared only if no newer fetch
        /// replaced it meanwhile. An empty query or no pending fetch yields empty suggestions. Both
        /// branches end with request.Complete.
        /// </summary>
        private async void ArtistSuggestionsRequested(SearchBoxSuggestionsRequest request)
        {
            Task searchTask = _fetchTask;
            if (!string.IsNullOrEmpty(request.QueryText)
                && searchTask != null)
            {
                await searchTask;

                if (_fetchTask == searchTask)
                {
                    _fetchTask = null;
                }

                request.Suggestions = SuggestionsEngine.Suggestions;
            }
            else
            {
                request.Suggestions = Enumerable.Empty<object>();
            }

            request.Complete();
        }

        /// <summary>
        /// Only flips the flag; follow-up work runs through the ArtistSelected callback each
        /// FtuSelection is built with.
        /// </summary>
        private void OnItemSelected(FtuSelection<Artist> artist)
        {
            artist.Selected = !artist.Selected;
        }

        private string _searchTerm;
        public string SearchTerm
        {
            get
            {
                return _searchTerm;
            }
            set
            {
                // Only a changed value raises the notification and starts a new fetch, whose task
                // is kept in _fetchTask for ArtistSuggestionsRequested to await.
                if (!_searchTerm.EqualsSafe(value))
                {
                    _searchTerm = value;
                    this.RaisePropertyChanged(() => SearchTerm);

                    value.IfNotNull(v => _fetchTask = SuggestionsEngine.FetchSuggestionsAsync(v, MaxArtistSuggestions));
                }
            }
        }

        private Task _fetchTask = null;

        public ObservableCollection<Artist> Suggestions
        {
            get
            {
                return SuggestionsEngine.Suggestions;
            }
        }

        public Artist SelectedSuggestion
        {
            get
            {
                return SuggestionsEngine.SelectedSuggestion;
            }
            set
            {
                if (!SuggestionsEngine.SelectedSuggestion.EqualsSafe(value))
                {
                    SuggestionsEngine.SelectedSuggestion = value;
                    this.RaisePropertyChanged(() => SelectedSuggestion);
                }
            }
        }

        /// <summary>
        /// Unsubscribes first so that a SelectedSuggestionChanged raised while setting
        /// SelectedSuggestion cannot call back into this method, then resubscribes at the end.
        /// </summary>
        private void AddChosenArtist(Artist artist)
        {
            SuggestionsEngine.SelectedSuggestionChanged -= AddChosenArtist;

            SuggestionsEngine.SelectedSuggestion = artist;

            SearchTerm = string.Empty;

            // Clearing the suggestions collection is marshalled to the UI thread because views
            // bind to it.
            Dispatcher.ToUi(
                () => Suggestions.IfNotNull(
                    s => s.Clear()
                    )
                );

            AddFoundArtist(artist);

            SuggestionsEngine.SelectedSuggestionChanged += AddChosenArtist;
        }

        /// <summary>
        /// The image URI is set on the artist before the row is created, so the row shows a 200 by
        /// 200 thumbnail. The new row goes to index 0 and is marked selected.
        /// </summary>
        private void AddFoundArtist(Artist newArtist)
        {
            newArtist.Thumb200Uri = _client.GetArtistImageUriById(
                newArtist.Id, 200, 200);

            Artists.Insert(0, new FtuSelection<Artist>(Dispatcher, newArtist, ArtistSelected));
            Artists[0].Selected = true;
        }

        /// <summary>
        /// SelectedCount is refreshed on every toggle, but only a selection adds rows. For example,
        /// selecting the artist at index 4 inserts three empty rows at 5, 6 and 7. If the
        /// similar-artists call returns two artists not already listed, they fill rows 5 and 6 and
        /// row 7 is removed. On a failed call all three rows are removed.
        /// </summary>
        private async Task ArtistSelected(FtuSelection<Artist> artistSelection)
        {
            RaisePropertyChanged(() => SelectedCount);

            if (artistSelection.Selected)
            {
                // Add some incase the user wants extra
                FtuSelection<Artist> first = Artists.First(a => a.Item.NullOrValue(i => i.Equals(artistSelection.Item)));

                int index = Artists.IndexOf(first);
                var newItems = new FtuSelection<Artist>[NumberOfNewArtists];

                for (var i = 0; i < NumberOfNewArtists; i++)
                {
                    newItems[i] = new FtuSelection<Artist>(Dispatcher, null, ArtistSelected);
                    index++;
                    Artists.Insert(index, newItems[i]);
                }
                var similarArtistsResponse = await _client.GetSimilarArtistsAsync(artistSelection.Item.Id, 0, MaxArtistSuggestions);

                if (similarArtistsResponse.Succeeded)
                {
                    // Except removes artists already in the list, and Take caps the fill at the
                    // number of placeholders. The Select index maps each result onto the
                    // placeholder in the same position.
                    var filteredArtists = (similarArtistsResponse.Result.Except(JustArtists)).Take(NumberOfNewArtists);
                    foreach (var newItem in filteredArtists.Select((artist, position) => new { artist, index = position }))
                    {
                        newItems[newItem.index].Item = newItem.artist;
                    }
                }
                // newItems is an array, so removal does not modify the collection being
                // enumerated.
                var unusedItems = newItems.Where(t => t.Item == null);

                foreach (var item in unusedItems)
                {
                    Artists.Remove(item);
                }
            }
        }

        /// <summary>
        /// Recomputed by scanning Artists on each read; ArtistSelected raises the change
        /// notification.
        /// </summary>
        public int SelectedCount
        {
            get
            {
               return Artists.Count(a => a.Selected);
            }
        }

        /// <summary>
        /// Without a network, only an error is shown, with code "ASVM1" and a callback that ignores
        /// the result. Otherwise the selected artists are liked locally, then sent to the server.
        /// After that the saved genres are deleted, the taste profile is marked created and
        /// ProfileCreated is raised.
        /// </summary>
        private async Task SelectionComplete()
        {
            if (_deviceDetails.IsNetworkAvailable)
            {
                CreatingTasteProfile = true;

                // Selected rows are expected to hold a real artist, since Id is read from each
                // item next.
                var chosenItems = Artists.Where(a => a.Selected).Select(
                    a => a.Item).ToList();

                var chosenIds = chosenItems.Select(x => x.Id).ToList();

                _favouritiZer.SetArtistLikeState(chosenItems, ArtistLikeState.Like);

                await _client.LikeArtistsAsync(chosenIds);

                await _serialiser.DeleteAsync("playme.ftu.genres", false);

                _tasteProfile.ProfileCreated();

                ProfileCreated = true;
            }
            else
            {
                _errorDisplayer.ShowGarvaToError(
                ErrorState.NotConnected,
                "ASVM1",
                (result) => { });
            }
        }

        private void Continue()
        {
            ShowViewModel<PlayMeViewModel>();
        }

        /// <summary>
        /// Removing before adding keeps exactly one subscription when resume runs repeatedly.
        /// IsLoading stays true until the genre artists are loaded and the base resume has
        /// finished.
        /// </summary>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            SuggestionsEngine.SelectedSuggestionChanged -= AddChosenArtist;
            SuggestionsEngine.SelectedSuggestionChanged += AddChosenArtist;

            IsLoading = true;
            var genres = await _serialiser.LoadAsync<Genre[]>("playme.ftu.genres");
            await InitializeFromGenresAsync(genres);

            await base.ResumeHookAsync(suppressNavigation);

            IsLoading = false;
        }

        /// <summary>
        /// Detaches the handler so suggestion changes are ignored while paused.
        /// </summary>
        public override void PauseHook()
        {
            SuggestionsEngine.SelectedSuggestionChanged -= AddChosenArtist;

            base.PauseHook();
        }

        /// <summary>
        /// Genres are processed one after another, each awaiting its own request. A failed response
        /// skips that genre without any error shown.
        /// </summary>
        private async Task InitializeFromGenresAsync(Genre[] genres)
        {
            foreach (Genre genre in genres)
            {
                ListResponse<Artist> response = await _client.GetTopArtistsForGenreAsync(genre.Id, 0, InitialArtistsCount);

                if (response.Succeeded)
                {
                    // Artists already listed are dropped, so a row from an earlier genre is not
                    // duplicated. The additions are made on the UI thread and placed at random
                    // positions.
                    var filteredArtists = response.Except(JustArtists).Select(
                            artist => new FtuSelection<Artist>(Dispatcher, artist, ArtistSelected));
                    Dispatcher.ToUi(() => Artists.AddRangeRandomly(filteredArtists, Int32.MaxValue));
                }
            }
        }
    }
}
