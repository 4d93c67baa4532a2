using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features.Account.Taste;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Player;
using GarvaTo.Features.Search;
using GarvaTo.Features.Taste;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Models;
using Nokia.Music;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Types;

namespace GarvaTo.ViewModels.FTU
{
    /// <summary>
    /// First-run artist picking: the top artists of the genres chosen on the previous page, mixed
    /// together; choosing an artist adds up to three similar ones beside it, and an artist can be
    /// searched for. Completing likes the chosen artists and creates the taste profile.
    /// </summary>
    public class ArtistSelectionViewModel : BaseViewModel
    {
        private const int NumberOfNewArtists = 3;
        private const int InitialArtistsCount = 30;
        private const int MaxArtistSuggestions = 10;

        private readonly IDeviceDetails _deviceDetails;
        private readonly IMessageBoxDisplayer _errorDisplayer;
        private readonly ISerialiser _serialiser;
        private readonly IMusicClient _client;
        private readonly IFavouritiZer _favouritiZer;
        private readonly ISetTasteProfile _tasteProfile;
        public readonly ISuggestionsEngine SuggestionsEngine;

        private bool _profileCreated;
        private bool _creatingTasteProfile;

        public ArtistSelectionViewModel(ISerialiser serialiser, IMusicClient client, IFavouritiZer favouritiZer,
            ISuggestionsEngine suggestionsEngine, IDeviceDetails deviceDetails, IMessageBoxDisplayer errorDisplayer, ISetTasteProfile tasteProfile)
        {
            _serialiser = serialiser;
            _client = client;
            _favouritiZer = favouritiZer;
            SuggestionsEngine = suggestionsEngine;
            _deviceDetails = deviceDetails;
            _errorDisplayer = errorDisplayer;
            _tasteProfile = tasteProfile;

            Artists = new OptimisedObservableCollection<FtuSelection<Artist>>();

            OnSelectionComplete = new AsyncCommand(SelectionComplete);
            OnContinue = new Command(Continue);
            ItemSelectedCommand = new MvxCommand<FtuSelection<Artist>>(OnItemSelected);
            ArtistSuggestionChosenCommand = new Command<Artist>(AddChosenArtist);
            ArtistSuggestionsRequestedCommand = new Command<SearchBoxSuggestionsRequest>(ArtistSuggestionsRequested);

            IsLoading = true;
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.ArtistSearch; }
        }

        public OptimisedObservableCollection<FtuSelection<Artist>> Artists { get; private set; }

        public bool CreatingTasteProfile
        {
            get { return _creatingTasteProfile; }
            set { SetProperty(ref _creatingTasteProfile, value, "CreatingTasteProfile"); }
        }

        public bool ProfileCreated
        {
            get { return _profileCreated; }
            set { SetProperty(ref _profileCreated, value, "ProfileCreated"); }
        }

        public IMusicCommand<Artist> ArtistSuggestionChosenCommand { get; private set; }

        public IMusicCommand<SearchBoxSuggestionsRequest> ArtistSuggestionsRequestedCommand { get; private set; }

        public IAsyncMusicCommand OnSelectionComplete { get; private set; }

        public IMusicCommand OnContinue { get; private set; }

        public IMvxCommand ItemSelectedCommand { get; private set; }

        /// <summary>
        /// The search box text; the suggestions engine looks it up as it changes.
        /// </summary>
        public string SearchTerm
        {
            get { return SuggestionsEngine.SearchTerm; }
            set
            {
                if (!SuggestionsEngine.SearchTerm.EqualsSafe(value))
                {
                    SuggestionsEngine.SearchTerm = value;
                    RaisePropertyChanged(() => SearchTerm);
                }
            }
        }

        public ObservableCollection<Artist> Suggestions
        {
            get { return SuggestionsEngine.Suggestions; }
        }

        public Artist SelectedSuggestion
        {
            get { return SuggestionsEngine.SelectedSuggestion; }
            set
            {
                if (!SuggestionsEngine.SelectedSuggestion.EqualsSafe(value))
                {
                    SuggestionsEngine.SelectedSuggestion = value;
                    RaisePropertyChanged(() => SelectedSuggestion);
                }
            }
        }

        /// <summary>
        /// How many artists are chosen, the similar ones added on a pick included once chosen.
        /// </summary>
        public int SelectedCount
        {
            get { return Artists.Count(a => a.Selected); }
        }

        private IEnumerable<Artist> JustArtists
        {
            get { return Artists.Select(a => a.Item); }
        }

        private async void ArtistSuggestionsRequested(SearchBoxSuggestionsRequest request)
        {
            if (string.IsNullOrEmpty(request.QueryText))
            {
                request.Suggestions = Enumerable.Empty<object>();
            }
            else
            {
                IList<Artist> suggestions = await SuggestionsEngine.GetArtistSuggestionsAsync(request.QueryText, MaxArtistSuggestions);
                request.Suggestions = suggestions ?? new List<Artist>();
            }

            request.Complete();
        }

        private void OnItemSelected(FtuSelection<Artist> artist)
        {
            artist.Selected = !artist.Selected;
        }

        /// <summary>
        /// Puts the chosen suggestion first in the list, selected (which brings its similar
        /// artists), and clears the search.
        /// </summary>
        private void AddChosenArtist(Artist artist)
        {
            if (artist == null)
            {
                return;
            }

            // Detached while it runs: setting SelectedSuggestion raises the event again.
            SuggestionsEngine.SelectedSuggestionChanged -= AddChosenArtist;
            SuggestionsEngine.SelectedSuggestion = artist;
            SearchTerm = string.Empty;
            Dispatcher.ToUi(() => Suggestions.IfNotNull(s => s.Clear()));

            artist.Thumb200Uri = _client.GetArtistImageUriById(artist.Id, 200, 200);
            Artists.Insert(0, new FtuSelection<Artist>(Dispatcher, artist, ArtistSelected));
            Artists[0].Selected = true;

            SuggestionsEngine.SelectedSuggestionChanged += AddChosenArtist;
        }

        /// <summary>
        /// A newly chosen artist brings up to three similar artists not yet listed, placed right
        /// after it; unchoosing only updates the count.
        /// </summary>
        private async Task ArtistSelected(FtuSelection<Artist> artistSelection)
        {
            RaisePropertyChanged(() => SelectedCount);
            if (!artistSelection.Selected || artistSelection.Item == null)
            {
                return;
            }

            FtuSelection<Artist> first = Artists.First(a => a.Item.NullOrValue(i => i.Equals(artistSelection.Item)));
            int index = Artists.IndexOf(first);
            var newItems = new FtuSelection<Artist>[NumberOfNewArtists];

            // Placeholders go in first, so the similar artists land next to the chosen one.
            for (var i = 0; i < NumberOfNewArtists; i++)
            {
                newItems[i] = new FtuSelection<Artist>(Dispatcher, null, ArtistSelected);
                index++;
                Artists.Insert(index, newItems[i]);
            }

            var similarArtistsResponse = await _client.GetSimilarArtistsAsync(artistSelection.Item.Id, 0, MaxArtistSuggestions);
            if (similarArtistsResponse.Succeeded && similarArtistsResponse.Result != null)
            {
                var filteredArtists = similarArtistsResponse.Result.Except(JustArtists).Take(NumberOfNewArtists).ToList();
                for (int i = 0; i < filteredArtists.Count; i++)
                {
                    newItems[i].Item = filteredArtists[i];
                }
            }

            foreach (var unused in newItems.Where(t => t.Item == null))
            {
                Artists.Remove(unused);
            }
        }

        /// <summary>
        /// Likes the chosen artists and creates the taste profile; needs a network, without one
        /// only the error is shown.
        /// </summary>
        private async Task SelectionComplete()
        {
            if (!_deviceDetails.IsNetworkAvailable)
            {
                _errorDisplayer.ShowGarvaToError(ErrorState.NotConnected, "ASVM1", result => { });
                return;
            }

            CreatingTasteProfile = true;
            var chosenItems = Artists.Where(a => a.Selected && a.Item != null).Select(a => a.Item).ToList();

            _favouritiZer.SetArtistLikeState(chosenItems, ArtistLikeState.Like);
            await _client.LikeArtistsAsync(chosenItems.Select(x => x.Id).ToList());

            // The genres of the previous page are dropped only once the likes are sent.
            await _serialiser.DeleteAsync(GenreSelectionViewModel.SelectedGenrePath, false);

            _tasteProfile.ProfileCreated();
            ProfileCreated = true;
            CreatingTasteProfile = false;
        }

        private void Continue()
        {
            ShowViewModel<PlayMeViewModel>();
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            IsLoading = true;
            SuggestionsEngine.SelectedSuggestionChanged -= AddChosenArtist;
            SuggestionsEngine.SelectedSuggestionChanged += AddChosenArtist;

            if (Artists.Count == 0)
            {
                var genres = await _serialiser.LoadAsync<Genre[]>(GenreSelectionViewModel.SelectedGenrePath);
                await InitializeFromGenresAsync(genres ?? new Genre[0]);
            }

            await base.ResumeHookAsync(suppressNavigation);
            IsLoading = false;
        }

        public override void PauseHook()
        {
            // A suggestion chosen while the page is away adds no artist.
            SuggestionsEngine.SelectedSuggestionChanged -= AddChosenArtist;
            base.PauseHook();
        }

        /// <summary>
        /// Each genre's top artists not yet listed are mixed into random places of the list.
        /// </summary>
        private async Task InitializeFromGenresAsync(Genre[] genres)
        {
            foreach (Genre genre in genres)
            {
                ListResponse<Artist> response = await _client.GetTopArtistsForGenreAsync(genre.Id, 0, InitialArtistsCount);
                if (response.Succeeded && response.Result != null)
                {
                    var filteredArtists = response.Result.Except(JustArtists).Select(artist => new FtuSelection<Artist>(Dispatcher, artist, ArtistSelected)).ToList();
                    Dispatcher.ToUi(() => Artists.AddRangeRandomly(filteredArtists, int.MaxValue));
                }
            }
        }
    }
}
