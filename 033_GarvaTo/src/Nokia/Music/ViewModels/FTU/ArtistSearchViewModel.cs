/*
 * Drives an artist search page where the user picks up to three seed artists. The injected
 * suggestions engine holds the search term, the suggestion list and the selected suggestion that
 * the properties here read and write. Choosing an artist, through ArtistSuggestionChosenCommand or
 * through the engine's SelectedSuggestionChanged event, reaches AddArtistSeedAsync. That method
 * fetches the full artist from the music client and either adds it to ArtistSeedsModel or shows an
 * error. IsArtistBoxEnabled is re-announced after each attempt so the input box follows the
 * loading state and seed count.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Commands;
using Nokia.Music.Features.Search;
using Nokia.Music.Types;
using Nokia.Music.ViewModels.Mixes;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.Player;

namespace Nokia.Music.ViewModels.FTU
{
    public sealed class ArtistSearchViewModel : BaseViewModel
    {
        private readonly ISuggestionsEngine _suggestions;
        private Command<Artist> _artistSuggestionChosenCommand;

        public ArtistSearchViewModel(ISuggestionsEngine suggestions, IArtistSeedsModel seeds)
        {
            _suggestions = suggestions;
            ArtistSeedsModel = seeds;

            // A selection made directly on the engine also adds a seed.
            _suggestions.SelectedSuggestionChanged += this.AddArtistSeed;
        }

        public override Features.UserHistory.Schema.NavigationPage NavigationPageName
        {
            get
            {
                return Features.UserHistory.Schema.NavigationPage.FTUArtist;
            }
        }

        public IArtistSeedsModel ArtistSeedsModel { get; set;}

        public ISuggestionsEngine SuggestionsEngine { get { return _suggestions; } }

        public bool SupressNavToFtu { get; set; }

        public Nokia.Music.Commands.IMusicCommand<Artist> ArtistSuggestionChosenCommand 
        { 
            get 
            {
                // Created on first read and reused afterwards; passes null as the second argument.
                _artistSuggestionChosenCommand = _artistSuggestionChosenCommand ?? new Command<Nokia.Music.Types.Artist>(AddChosenArtist, null);
                return _artistSuggestionChosenCommand; 
            } 
        }

        public bool IsArtistBoxEnabled
        {
            get
            {
                // Two seeds and not loading gives true; three seeds, or a fetch in progress, gives
                // false.
                return !IsLoading && ArtistSeedsModel.Artists.Count < 3;
            }
        }

        public async Task<List<string>> GetSuggestionsForQueryTextAsync(string queryText)
        {
            // Waits for the engine to refresh its Suggestions, then maps them to their names.
            await _suggestions.FetchSuggestionsAsync(queryText, 3);
            return _suggestions.Suggestions.SelectSafe(x => x.Name).ToList();
        }

        private void AddChosenArtist(Artist artist)
        {
            // Detached while assigning, so any SelectedSuggestionChanged raised by the assignment
            // does not add the seed; it is then added once by the direct call below.
            _suggestions.SelectedSuggestionChanged -= AddArtistSeed;
            _suggestions.SelectedSuggestion = artist;
            _suggestions.SelectedSuggestionChanged += AddArtistSeed;
            AddArtistSeed(artist);
        }

        private void AddArtistSeed(Artist artist)
        {
            // The async work runs through the dispatcher, since the event handler itself is
            // synchronous.
            this.Dispatcher.Wrap(async () =>
                {
                    await AddArtistSeedAsync();
                });
        }

        private async Task AddArtistSeedAsync()
        {
            // With no selection, nothing happens, not even a property change.
            if(this._suggestions.SelectedSuggestion != null)
            {
                // Setting IsLoading makes IsArtistBoxEnabled false while the fetch runs.
                this.IsLoading = true;
                SearchTerm = this._suggestions.SelectedSuggestion.Name;

                Response<Artist> response = await this.MusicClient.GetArtistAsync(this._suggestions.SelectedSuggestion.Id);
                IsLoading = false;

                if (response != null && response.Succeeded)
                {
                    this.ArtistSeedsModel.Add(response.Result);
                }
                else
                {
                    Logger.Error(this, "Unexpected response when fetching artist details, artistId:{0}, response:{1}",
                        this._suggestions.SelectedSuggestion.Id,
                        response == null ? "[null]" : response.StatusCode.ToString());

                    // Checked in order: no response means not connected, then timeout or limited
                    // network, then a status code appended to the dialog context; a failure
                    // matching none is only logged.
                    if (response == null)
                    {
                        this.ErrorService.ShowGarvaToError(ErrorState.NotConnected, ErroDialogContext.ArtistSeedSeach);
                    }
                    else if (response.RequestTimedOut || response.Error is NetworkLimitedException)
                    {
                        this.ErrorService.ShowGarvaToError(ErrorState.LimitedConnectivity, ErroDialogContext.ArtistSeedSeachNetworkLimited);
                    }
                    else if (response.StatusCode.HasValue)
                    {
                        this.ErrorService.ShowGarvaToError(ErrorState.ServiceIssue, ErroDialogContext.ArtistSeedSearchCode + response.StatusCode.Value);
                    }
                }

                NavIfEnabled();
                // Raised on success and failure alike, since both IsLoading and possibly the seed
                // count have changed.
                this.RaisePropertyChanged(() => this.IsArtistBoxEnabled);
            }
        }

        private void NavIfEnabled()
        {
        }

        #region Properties

        public string SearchTerm
        {
            get
            {
                return _suggestions.SearchTerm;
            }
            set
            {
                // Writes through to the engine and notifies only when the term differs.
                if (!_suggestions.SearchTerm.EqualsSafe(value))
                {
                    _suggestions.SearchTerm = value;
                    RaisePropertyChanged(() => SearchTerm);
                }
            }
        }

        public ObservableCollection<Artist> Suggestions
        {
            get { return _suggestions.Suggestions; }
        }

        public Artist SelectedSuggestion
        {
            get
            {
                return _suggestions.SelectedSuggestion;
            }
            set
            {
                // Writes through to the engine only when the value differs.
                if (!_suggestions.SelectedSuggestion.EqualsSafe(value))
                {
                    _suggestions.SelectedSuggestion = value;
                    RaisePropertyChanged(() => SelectedSuggestion);
                }
            }
        }

        #endregion

        public void AbandonSearch()
        {
            NavIfEnabled();
        }

        public void Reset()
        {
            // Lets the view re-read IsArtistBoxEnabled, for example after the seed list changed
            // elsewhere.
            RaisePropertyChanged(() => this.IsArtistBoxEnabled);
        }
    }
}
