/*
 * Drives the create-a-mix page: the user searches for artists through the suggestions engine,
 * picks up to three as seeds in the artist seeds model, then plays a mix built from them.
 * ViewState moves between RecentMixes, SearchResults and ArtistSeeds. Adding a seed switches to
 * ArtistSeeds, and deleting walks back one step. The view model's own PropertyChanged handler
 * clears the engine's selected suggestion whenever ArtistSeeds is entered. Picks arrive either
 * through the engine's SelectedSuggestionChanged event or through ArtistSuggestionChosenCommand,
 * and both go to AddArtistSeed. IsArtistBoxEnabled is not recomputed on its own, so each path that
 * changes the seed list raises its name explicitly.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GarvaTo.Commands;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Player;
using GarvaTo.Features.Search;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.Types.Radio;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Models;
using Nokia.Music.Types;
using GarvaTo.ViewModels.Mixes;

namespace GarvaTo.ViewModels.Radio
{
    public sealed class CreateAMixViewModel : BaseViewModel
    {
        private readonly IArtistSeedsModel _artistSeedsModel;
        private readonly ISuggestionsEngine _suggestionsEngine;
        private IMusicCommand _deleteArtistSeedCommand;
        private IMusicCommand _deleteArtistSeedUsingBackCommand;
        private IAsyncMusicCommand _playArtistMixCommand;
        private IMusicCommand _showCreateAMixCommand;
        private IMusicCommand _startSearchCommand;
        private CreateRadioViewState _viewState;
        private IPlayable _lastPlayable;
        private IMessageBoxDisplayer _messageBoxService;
        /// <summary>
        /// Backing field for SearchTerm; it starts null until the first assignment.
        /// </summary>
        private string _searchTerm;        

        /// <summary>   Maximum artist suggestions. </summary>
        private const int MaxArtistSuggestions = 10;

        public event EventHandler LastArtistDeleted;

        ///<summary>
        /// Occurs when show CreateAMix Search is called.
        /// </summary>
        public event EventHandler SearchShown;

        public CreateAMixViewModel(IArtistSeedsModel artistSeedsModel, ISuggestionsEngine suggestionsEngine, IMessageBoxDisplayer messageBoxService)
        {
            _artistSeedsModel = artistSeedsModel;
            _suggestionsEngine = suggestionsEngine;

            // The seeds model must already be assigned because ClearView clears it. ClearView runs
            // before this view model subscribes to its own PropertyChanged, so the initial switch
            // to RecentMixes never reaches that handler.
            ClearView(); // set initial view state
            _suggestionsEngine.SelectedSuggestionChanged += AddArtistSeed;

            this.PropertyChanged += CreateAMixViewModel_PropertyChanged;

            ArtistSuggestionChosenCommand = new Command<Artist>(AddArtistSeed);
            ArtistSuggestionsRequestedCommand = new Command<SearchBoxSuggestionsRequest>(ArtistSuggestionsRequested);

            // Stored last; it is only read later, when DoShowSearch finds no network.
            _messageBoxService = messageBoxService;
        }

        public string SearchTerm
        {
            get { return _searchTerm; }
            set
            {
                if (!_searchTerm.EqualsSafe(value))
                {
                    _searchTerm = value;

                    this.RaisePropertyChanged(() => SearchTerm);

                    // Each new non-null term starts an artist lookup capped at
                    // MaxArtistSuggestions, and the setter does not wait for it. A null term
                    // updates the property and raises the notification but starts no lookup.
                    value.IfNotNull(v => { _suggestionsEngine.GetArtistSuggestionsAsync(v, MaxArtistSuggestions).ConfigureAwait(false); });
                }
            }
        }

        /// <summary>
        ///  Gets API for artist seeds
        /// </summary>
        public IArtistSeedsModel ArtistSeedsModel
        {
            get { return _artistSeedsModel; }
        }

        /// <summary>
        /// Callback to invoke when an artist is chosen in the search box suggestions
        /// </summary>
        public IMusicCommand<Artist> ArtistSuggestionChosenCommand { get; private set; }

        /// <summary>
        /// Callback to invoke when search box suggestions are requested
        /// </summary>
        public IMusicCommand<SearchBoxSuggestionsRequest> ArtistSuggestionsRequestedCommand { get; private set; }

        public IMusicCommand DeleteArtistSeedCommand
        {
            // Created once on first read and reused. It logs the on-screen delete button in
            // navigation analytics and then runs the shared delete logic, so the two delete
            // commands differ only in the control they log.
            get { return _deleteArtistSeedCommand = _deleteArtistSeedCommand ?? new Command(() => {
                NavigationAnalyticsCollector.RegisterControl(NavigationControl.ArtistMixDeleteArtistButton);
                DoDeleteArtistSeedCommand(); }); }
        }

        public IMusicCommand DeleteArtistSeedUsingBackCommand
        {
            // Same delete logic as DeleteArtistSeedCommand, logged as the hardware back button.
            get { return _deleteArtistSeedUsingBackCommand = _deleteArtistSeedUsingBackCommand ?? new Command(() => {
                NavigationAnalyticsCollector.RegisterControl(NavigationControl.ArtistMixHardwareBackButton);                
                DoDeleteArtistSeedCommand(); }); }
        }

        public IAsyncMusicCommand PlayArtistMixCommand
        {
            get { return _playArtistMixCommand = _playArtistMixCommand ?? new AsyncCommand(DoPlayArtistMixCommandAsync); }
        }

        public IMusicCommand ShowSearchCommand
        {
            get { return _showCreateAMixCommand = _showCreateAMixCommand ?? new Command(DoShowSearch); }
        }

        public IMusicCommand StartSearchCommand
        {
            get { return _startSearchCommand = _startSearchCommand ?? new Command(DoStartSearchCommand); }
        }

        public ISuggestionsEngine SuggestionsEngine
        {
            get { return _suggestionsEngine; }
        }

        public ObservableCollection<Artist> Suggestions
        {
            // Returns the engine's own collection object, so the view sees the engine's updates
            // without this view model copying anything.
            get { return SuggestionsEngine.Suggestions; }
        }

        /// <summary>
        /// Gets or sets the current view state of the CreateAMix page
        /// </summary>
        public CreateRadioViewState ViewState
        {
            get { return _viewState; }
            set
            {
                // Setting the same state raises no notification, which also keeps the
                // PropertyChanged handler from running again on repeated assignments.
                if (_viewState != value)
                {
                    _viewState = value;
                    RaisePropertyChanged("ViewState");
                }
            }
        }

        /// <summary>
        /// Controls whether the artist entry box is enabled. We only allow entry of 3 artists.
        /// </summary>
        public bool IsArtistBoxEnabled
        {
            // Example: with two seeds and no load in progress this is true; a third seed, or a
            // load in progress, disables the box.
            get { return !IsLoading && _artistSeedsModel.Artists.Count < 3; }
        }

        public override void PauseHook()
        {
            // Stops any pending suggestion search before the base pause logic runs.
            _suggestionsEngine.CancelSearch();
            base.PauseHook();
        }

        /// <summary>
        /// Prepares the view state for the create a mix page
        /// </summary>
        public void ClearView()
        {
            // Drops every seed and returns to the recent-mixes state; the constructor also calls
            // this to set the initial state.
            _artistSeedsModel.Clear();
            ViewState = CreateRadioViewState.RecentMixes;
        }

        /// <summary>
        /// The create an artist mix page
        /// </summary>
        public override NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.CreateMixPage;
            }
        }

        protected override bool SupportsMiniPlayer
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Delete last artist seed if there are any
        /// </summary>
        /// <returns>True if there was an artist to delete, false otherwise</returns>
        public bool TryDeleteLastArtist()
        {
            bool result;

            if (_artistSeedsModel.Artists.Count > 0)
            {
                // Going through the command property also logs the delete-button control in
                // analytics. With seeds present, the delete may only leave search results without
                // removing a seed, yet this still returns true.
                DeleteArtistSeedCommand.Execute();
                RaisePropertyChanged("IsArtistBoxEnabled");
                result = true;
            }
            else
            {
                // With no seeds left, backing out returns the page to recent mixes, and false
                // tells the caller that nothing was deleted.
                ViewState = CreateRadioViewState.RecentMixes;
                result = false;
            }

            return result;
        }

        #region Command Execute Handlers

        public void AddArtistSeed(Artist artist)
        {
            // A null artist adds nothing but still switches the view to the seed list and raises
            // IsArtistBoxEnabled.
            if (artist != null)
            {
                _artistSeedsModel.Add(artist);
            }

            // Go back to artists page
            ViewState = CreateRadioViewState.ArtistSeeds;
            RaisePropertyChanged("IsArtistBoxEnabled");
        }

        private void CreateAMixViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ViewState":
                    // Entering the seeds view clears the engine's selection. If that raises
                    // SelectedSuggestionChanged, AddArtistSeed receives null and ViewState is
                    // already ArtistSeeds, so no further notification follows.
                    if (ViewState == CreateRadioViewState.ArtistSeeds)
                    {
                        _suggestionsEngine.SelectedSuggestion = null;
                    }
                    break;
            }
        }

        private void DoDeleteArtistSeedCommand()
        {
            // The count is taken before any removal, so the count == 1 check below means the list
            // has just become empty.
            int count = _artistSeedsModel.Artists.Count;

            // From search results with seeds present, delete only returns to the seed list and
            // removes no seed.
            if (this.ViewState == CreateRadioViewState.SearchResults && count > 0)
            {
                this.ViewState = CreateRadioViewState.ArtistSeeds;
            }
            else if (this.ViewState == CreateRadioViewState.ArtistSeeds && count > 0)
            {
                // Removes the seed at the end of Artists. Example: with seeds A and B in
                // ArtistSeeds, B is removed and the view stays. Deleting A then empties the list,
                // switches to SearchResults and raises LastArtistDeleted. In any other state, or
                // with no seeds, nothing happens.
                this._artistSeedsModel.Remove(this._artistSeedsModel.Artists[this._artistSeedsModel.Artists.Count - 1]);
                RaisePropertyChanged("IsArtistBoxEnabled");

                if (count == 1)
                {
                    this.ViewState = CreateRadioViewState.SearchResults;
                }

                if (this._artistSeedsModel.Artists.Count == 0)
                {
                    LastArtistDeleted?.Invoke(this, new EventArgs());
                }
            }
        }

        private async Task DoPlayArtistMixCommandAsync()
        {
            // Closes this page before awaiting playback of the current seeds.
            this.Close(this);
            await _artistSeedsModel.Play();
        }

        private void DoShowSearch()
        {
            // Search needs the network. When offline, an error dialog tagged CAMVM1 is shown and
            // the view state is left unchanged.
            if (DeviceDetails.IsNetworkAvailable)
            {
                ViewState = CreateRadioViewState.SearchResults;

                if (SearchShown != null)
                {
                    SearchShown(this, new EventArgs());
                }
            }
            else
            {
                _messageBoxService.ShowGarvaToError(ErrorState.NetworkOffline, "CAMVM1");
            }
        }

        private void DoStartSearchCommand()
        {
            // Resets the engine's search term, not this view model's SearchTerm, and clears any
            // earlier selection before showing search results.
            _suggestionsEngine.SearchTerm = string.Empty;           

            if (_suggestionsEngine.SelectedSuggestion != null)
            {
                _suggestionsEngine.SelectedSuggestion = null;
            }

            ViewState = CreateRadioViewState.SearchResults;
        }

        /// <summary>
        /// Answers a search box request. An empty query or a caught exception leaves
        /// request.Suggestions unset, but Complete is still reached in both cases. Because of
        /// ConfigureAwait(false), the code after the lookup may run off the calling thread.
        /// </summary>
        private async void ArtistSuggestionsRequested(SearchBoxSuggestionsRequest request)
        {
            try
            {
                if (!string.IsNullOrEmpty(request.QueryText))
                {
                    request.Suggestions = await SuggestionsEngine.GetArtistSuggestionsAsync(request.QueryText, MaxArtistSuggestions).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
                // Suggestions are left unset when the lookup does not succeed.
            }

            request.Complete();
        }

        #endregion Command Execute Handlers
    }
}
