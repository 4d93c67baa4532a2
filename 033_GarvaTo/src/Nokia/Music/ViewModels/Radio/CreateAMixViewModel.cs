using System;
using Nokia.Music.Commands;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Types.Dialog;
using Nokia.Music.Features.Types.Radio;
using Nokia.Music.Private.Settings;
using Nokia.Music.Types;
using System.Threading.Tasks;
using System.Collections.Generic;
using Nokia.Music.ViewModels.Mixes;
using Nokia.Music.Features.Search;
using Nokia.Music.Features.UserHistory.Schema;

namespace Nokia.Music.ViewModels.Radio
{
    /// <summary>
    /// View model for creating a mix from artist seeds.
    /// </summary>
    public sealed class CreateAMixViewModel : BaseViewModel
    {
        /// <summary>
        /// Defines the MaxArtistSuggestions
        /// </summary>
        const int MaxArtistSuggestions = 10;

        /// <summary>
        /// Defines the _artistSeedsModel
        /// </summary>
        readonly IArtistSeedsModel _artistSeedsModel;

        /// <summary>
        /// Defines the _suggestionsEngine
        /// </summary>
        readonly ISuggestionsEngine _suggestionsEngine;

        /// <summary>
        /// Defines the _deleteArtistSeedCommand
        /// </summary>
        IMusicCommand _deleteArtistSeedCommand;

        /// <summary>
        /// Defines the _deleteArtistSeedUsingBackCommand
        /// </summary>
        IMusicCommand _deleteArtistSeedUsingBackCommand;

        /// <summary>
        /// Defines the _playArtistMixCommand
        /// </summary>
        IAsyncMusicCommand _playArtistMixCommand;

        /// <summary>
        /// Defines the _showCreateAMixCommand
        /// </summary>
        IMusicCommand _showCreateAMixCommand;

        /// <summary>
        /// Defines the _startSearchCommand
        /// </summary>
        IMusicCommand _startSearchCommand;

        /// <summary>
        /// Defines the _viewState
        /// </summary>
        CreateRadioViewState _viewState;

        /// <summary>
        /// Defines the SearchShown
        /// </summary>
        public event EventHandler SearchShown;

        /// <summary>
        /// Defines the _lastPlayable
        /// </summary>
        IPlayable _lastPlayable;

        /// <summary>
        /// Defines the _errorService
        /// </summary>
        IErrorDisplayer _errorService;

        /// <summary>
        /// Defines the _searchTerm
        /// </summary>
        string _searchTerm;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateAMixViewModel"/> class.
        /// </summary>
        /// <param name="artistSeedsModel">The artistSeedsModel<see cref="IArtistSeedsModel"/></param>
        /// <param name="suggestionsEngine">The suggestionsEngine<see cref="ISuggestionsEngine"/></param>
        /// <param name="errorService">The errorService<see cref="IErrorDisplayer"/></param>
        public CreateAMixViewModel(IArtistSeedsModel artistSeedsModel, ISuggestionsEngine suggestionsEngine,
            IErrorDisplayer errorService)
        {
            _artistSeedsModel = artistSeedsModel;
            _suggestionsEngine = suggestionsEngine;

            // ClearView runs before the event subscriptions below, so the first ViewState change
            // does not reach the PropertyChanged handler. _errorService is assigned only after
            // this call, and ClearView does not use it.
            ClearView();

            // The engine's selection event and the chosen-suggestion command both go to
            // AddArtistSeed, so either path adds a seed in the same way.
            _suggestionsEngine.SelectedSuggestionChanged += AddArtistSeed;
            PropertyChanged += CreateAMixViewModel_PropertyChanged;

            ArtistSuggestionChosenCommand = new Command<Artist>(AddArtistSeed);

            _errorService = errorService;
        }

        #region View Handling

        /// <summary>
        /// The DoStartSearchCommand
        /// </summary>
        void DoStartSearchCommand()
        {
            // The term and selection are reset before search is shown, so a new search starts
            // empty and can select any artist again.
            _suggestionsEngine.SearchTerm = string.Empty;
            _suggestionsEngine.SelectedSuggestion = null;
            ViewState = CreateRadioViewState.SearchResults;
        }

        /// <summary>
        /// The DoDeleteArtistSeedCommand
        /// </summary>
        void DoDeleteArtistSeedCommand()
        {
            int numberOfArtists = ArtistSeedsModel.Artists.Count;

            // If in search mode (i.e. display artist suggestions), hitting back will return you to
            // display previously selected artist seeds.
            if (ViewState == CreateRadioViewState.SearchResults && numberOfArtists > 0)
            {
                // The first back press from search only switches views; no seed is removed until
                // the seeds view is showing. With no seeds, back from search falls through both
                // branches and leaves the state unchanged.
                ViewState = CreateRadioViewState.ArtistSeeds;
                return;
            }

            // If you hit back whilst seeing artist seeds and have seed artists, this will remove the artist.
            if (ViewState == CreateRadioViewState.ArtistSeeds && numberOfArtists > 0)
            {
                // Always removes the most recently added seed, i.e. the last entry in Artists.
                // numberOfArtists was read before the removal, so a value of 1 here means the list
                // is now empty.
                _artistSeedsModel.Remove(_artistSeedsModel.Artists[ArtistSeedsModel.Artists.Count - 1]);
                RaisePropertyChanged("IsArtistBoxEnabled");
                if (numberOfArtists == 1)
                {
                    // With the last seed gone there is nothing left to show in the seeds view, so
                    // the screen drops back to search results instead of showing an empty seed
                    // list.
                    ViewState = CreateRadioViewState.SearchResults;
                }
            }
        }

        /// <summary>
        /// The ClearView
        /// </summary>
        public void ClearView()
        {
            // Clear view clears the artist seeds model and then sets the view state to recent mixes.
            _artistSeedsModel.Clear();
            ViewState = CreateRadioViewState.RecentMixes;
        }

        /// <summary>
        /// Gets or sets the SearchTerm
        /// </summary>
        public string SearchTerm
        {
            get
            {
                return _searchTerm;
            }
            set
            {
                // EqualsSafe is used because _searchTerm starts out null, and this check prevents
                // a second fetch for an unchanged term.
                if (!_searchTerm.EqualsSafe(value))
                {
                    _searchTerm = value;
                    RaisePropertyChanged(() => SearchTerm);

                    // The fetch is started and not awaited, so results come back through the
                    // suggestions engine later. A null term skips the fetch.
                    value.IfNotNull(v => SuggestionsEngine.FetchSuggestionsAsync(v, MaxArtistSuggestions));

                    // An empty string still starts a fetch above; the results are then cleared
                    // here, so an empty box shows no suggestions. A null term reaches this branch
                    // as well.
                    if (string.IsNullOrEmpty(value))
                    {
                        SuggestionsEngine.ClearResults();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the ViewState
        /// </summary>
        public CreateRadioViewState ViewState
        {
            get { return _viewState; }
            set
            {
                if (_viewState != value)
                {
                    _viewState = value;
                    RaisePropertyChanged("ViewState");
                }
            }
        }

        /// <summary>
        /// The CreateAMixViewModel_PropertyChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="System.ComponentModel.PropertyChangedEventArgs"/></param>
        void CreateAMixViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ViewState":
                {
                    // Clear the selected suggestion to enable pinning the same artist for results to
                    // be delivered.
                    if (ViewState == CreateRadioViewState.ArtistSeeds)
                    {
                        // This runs whenever ViewState changes to ArtistSeeds, including the
                        // change made by AddArtistSeed. Because the selection is reset to null,
                        // picking the same artist again is still a change and raises
                        // SelectedSuggestionChanged.
                        _suggestionsEngine.SelectedSuggestion = null;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Gets the ArtistSeedsModel
        /// </summary>
        public IArtistSeedsModel ArtistSeedsModel
        {
            get
            {
                return _artistSeedsModel;
            }
        }

        /// <summary>
        /// Gets the SuggestionsEngine
        /// </summary>
        public ISuggestionsEngine SuggestionsEngine
        {
            get
            {
                return _suggestionsEngine;
            }
        }

        /// <summary>
        /// Gets the DeleteArtistSeedCommand
        /// </summary>
        public IMusicCommand DeleteArtistSeedCommand
        {
            get
            {
                _deleteArtistSeedCommand = _deleteArtistSeedCommand ?? new Command(() =>
                {
                     NavigationAnalyticsCollector.RegisterControl(NavigationControl.CreateAMixDeleteSeedsArtistButton);
                     DoDeleteArtistSeedCommand();
                }, null);

                return _deleteArtistSeedCommand;
            }
        }

        /// <summary>
        /// Gets the DeleteArtistSeedUsingBackCommand
        /// </summary>
        public IMusicCommand DeleteArtistSeedUsingBackCommand
        {
            get
            {
                _deleteArtistSeedUsingBackCommand = _deleteArtistSeedUsingBackCommand ?? new Command(() =>
                {
                    NavigationAnalyticsCollector.RegisterControl(NavigationControl.CreateAMixDeleteSeedsArtistButtonBackButton);
                    DoDeleteArtistSeedCommand();
                }, null);

                return _deleteArtistSeedUsingBackCommand;
            }
        }

        /// <summary>
        /// Gets the PlayArtistMixCommand
        /// </summary>
        public IAsyncMusicCommand PlayArtistMixCommand
        {
            get
            {
                // This is created once on first access and reused on every later get, the same
                // pattern the other commands use.
                _playArtistMixCommand = _playArtistMixCommand ?? new AsyncCommand(DoPlayArtistMixCommandAsync, null, true);

                return _playArtistMixCommand;
            }
        }

        /// <summary>
        /// The DoPlayArtistMixCommand
        /// </summary>
        async Task DoPlayArtistMixCommandAsync()
        {
            await _artistSeedsModel.Play();
        }

        /// <summary>
        /// Gets a value indicating whether IsArtistBoxEnabled
        /// </summary>
        public bool IsArtistBoxEnabled
        {
            // The artist box closes once three seeds are held, which enforces the three-seed
            // limit. With 2 seeds it stays enabled; with 3 it is disabled. It is also disabled
            // while loading.
            get { return !IsLoading && _artistSeedsModel.Artists.Count < 3; }
        }

        /// <summary>
        /// Gets the ShowSearchCommand
        /// </summary>
        public IMusicCommand ShowSearchCommand
        {
            get
            {
                _showCreateAMixCommand = _showCreateAMixCommand ?? new Command(DoShowSearch);
                return _showCreateAMixCommand;
            }
        }

        /// <summary>
        /// The DoShowSearch
        /// </summary>
        void DoShowSearch()
        {
            // When offline, search is never opened and SearchShown is not raised. Instead an error
            // is shown.
            if (DeviceDetails.IsNetworkAvailable)
            {
                ViewState = CreateRadioViewState.SearchResults;

                EventHandler handler = SearchShown;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }
            else
            {
                _errorService.ShowGarvaToError(
                    ErrorState.NotConnected,
                    "CAMVM1");
            }
        }

        /// <summary>
        /// Gets the StartSearchCommand
        /// </summary>
        public IMusicCommand StartSearchCommand
        {
            get
            {
                _startSearchCommand = _startSearchCommand ?? new Command(DoStartSearchCommand);
                return _startSearchCommand;
            }
        }

        /// <summary>
        /// Gets the ArtistSuggestionChosenCommand
        /// </summary>
        public IMusicCommand<Artist> ArtistSuggestionChosenCommand { get; private set; }

        /// <summary>
        /// Gets the NavigationPageName
        /// </summary>
        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.CreateAMixPage; }
        }

        /// <summary>
        /// The AddArtistSeed
        /// </summary>
        /// <param name="artist">The artist<see cref="Artist"/></param>
        public void AddArtistSeed(Artist artist)
        {
            if (artist != null)
            {
                _artistSeedsModel.Add(artist);
            }

            // The view moves to the seeds state even when artist is null, so a cleared selection
            // also returns the screen to the seed list.
            ViewState = CreateRadioViewState.ArtistSeeds;
            // IsArtistBoxEnabled is computed from the seed count and has no backing field, so a
            // change notification has to be raised by hand each time the count changes.
            RaisePropertyChanged("IsArtistBoxEnabled");
        }

        /// <summary>
        /// The TryDeleteLastArtist
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public bool TryDeleteLastArtist()
        {
            if (ArtistSeedsModel.Artists.Count > 0)
            {
                // This goes through the command, not DoDeleteArtistSeedCommand directly, so the
                // analytics for the delete button are recorded. In search mode the command only
                // returns to the seeds view, yet this method still returns true.
                DeleteArtistSeedCommand.Execute();
                RaisePropertyChanged("IsArtistBoxEnabled");
                return true;
            }
            // With no seeds, back leaves the create flow for the recent mixes view, and returning
            // false tells the caller the press was not consumed.
            ViewState = CreateRadioViewState.RecentMixes;
            return false;
        }

        #endregion
    }
}
