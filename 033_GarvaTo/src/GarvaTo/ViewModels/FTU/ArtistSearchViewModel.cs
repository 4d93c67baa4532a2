using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Player;
using GarvaTo.Features.Search;
using GarvaTo.Features.UserHistory;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Settings;
using GarvaTo.ViewModels.Mixes;
using Nokia.Music.Types;
using Nokia.Music;

namespace GarvaTo.ViewModels.FTU
{
    /// <summary>
    /// First-run screen that searches for artists and adds up to three as seeds.
    /// </summary>
    public sealed class ArtistSearchViewModel : BaseViewModel
    {
        /// <summary>
        /// Creates an instance of ArtistSearchViewModel
        /// </summary>
        /// <param name="suggestions">Suggestions engine</param>
        /// <param name="seeds">Artist seeds model</param>
        public ArtistSearchViewModel(ISuggestionsEngine suggestions, IArtistSeedsModel seeds)
        {
            _suggestions = suggestions;
            ArtistSeedsModel = seeds;
            // Subscribed for the lifetime of the view model; AddChosenArtist unsubscribes before
            // setting the selection so the same artist is not added twice.
            _suggestions.SelectedSuggestionChanged += AddArtistSeed;
        }

        /// <summary>
        /// Name of view model for history and analytic tracking
        /// </summary>
        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.ArtistSearch; }
        }

        /// <summary>
        /// Artist seeds that control adding and removing artists
        /// </summary>
        public IArtistSeedsModel ArtistSeedsModel { get; set; }

        /// <summary>
        /// Provides access to the ISuggestionsEngine
        /// </summary>
        public ISuggestionsEngine SuggestionsEngine
        {
            get { return _suggestions; }
        }

        /// <summary>
        /// Gets or sets the flag to per-empt ftu
        /// </summary>
        public bool SupressNavToFtu { get; set; }

        /// <summary>
        /// Gets command fired when an artist is chosen
        /// </summary>
        public IMusicCommand<Artist> ArtistSuggestionChosenCommand
        {
            get
            {
                // Created once and cached, unlike the advert commands, so bindings always get the
                // same instance.
                _artistSuggestionChosenCommand = _artistSuggestionChosenCommand ?? new Command<Artist>(AddChosenArtist);
                return _artistSuggestionChosenCommand;
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the
        /// artist box should be enabled or not
        /// </summary>
        public bool IsArtistBoxEnabled
        {
            // The limit of three seeds is enforced only by disabling the box here;
            // ArtistSeedsModel.Add itself is not checked.
            get { return !IsLoading && ArtistSeedsModel.Artists.Count < 3; }
        }

        /// <summary>
        /// Gets the suggestions for text
        /// </summary>
        /// <param name="queryText">Text to search for</param>
        /// <returns>List of suggestions</returns>
        public async Task<List<string>> GetSuggestionsForQueryTextAsync(string queryText)
        {
            // Asks for at most three suggestions; SelectSafe is used so a null list does not
            // throw.
            IList<Artist> suggestions = await _suggestions.GetArtistSuggestionsAsync(queryText, 3);
            return suggestions.SelectSafe(x => x.Name).ToList();
        }


        private Command<Artist> _artistSuggestionChosenCommand;


        /// <summary>
        /// Called when a user chooses an artist
        /// </summary>
        /// <param name="artist">Chosen artist</param>
        private void AddChosenArtist(Artist artist)
        {
            // Setting SelectedSuggestion would raise SelectedSuggestionChanged and call
            // AddArtistSeed again, so the handler is removed first and the add done directly once.
            _suggestions.SelectedSuggestionChanged -= AddArtistSeed;
            _suggestions.SelectedSuggestion = artist;
            _suggestions.SelectedSuggestionChanged += AddArtistSeed;
            AddArtistSeed(artist);
        }

        #region Suggestions Engine Properties

        /// <summary>
        /// Callback invoked when an item in the suggestion engine is chosen
        /// </summary>
        private void AddArtistSeed(Artist artist)
        {
            // Marshals onto the dispatcher because the engine's event may be raised off the UI
            // thread while this updates bound properties.
            Dispatcher.Wrap(async () => { await AddArtistSeedAsync(); });
        }

        /// <summary>
        /// Adds the selected artist to the seeds model
        /// </summary>
        private async Task AddArtistSeedAsync()
        {
            if (_suggestions.SelectedSuggestion != null)
            {
                // IsLoading disables the artist box while the artist lookup is in flight,
                // preventing a second selection mid-request.
                IsLoading = true;
                // The search box is set to the chosen name so the user sees what was picked.
                SearchTerm = _suggestions.SelectedSuggestion.Name;

                var response = await MusicClient.GetArtistAsync(_suggestions.SelectedSuggestion.Id);
                // Cleared before checking the result so the box re-enables on failure as well as
                // success.
                IsLoading = false;
                if (response != null && response.Succeeded)
                {
                    ArtistSeedsModel.Add(response.Result);
                }
                else
                {
                    Logger.Error(this, "Unexpected response when fetching artist details, artistId:{0}, response:{1}", _suggestions.SelectedSuggestion.Id,
                        response == null ? "[null]" : response.StatusCode.ToString());

                    if (response == null)
                    {
                        MessageBoxService.ShowGarvaToError(ErrorState.NoResultsForSelectedSeed, "AS1");
                    }
                    else if (response.RequestTimedOut || response.Error is NetworkLimitedException)
                    {
                        MessageBoxService.ShowGarvaToError(ErrorState.ServerNotResponding, "AS2");
                    }
                    else if (response.StatusCode != null)
                    {
                        // The numeric status code is appended to the error tag, for example 404
                        // gives "AS3_404".
                        MessageBoxService.ShowGarvaToError(ErrorState.NoResultsForSelectedSeed, "AS3_" + (int)response.StatusCode.Value);
                    }
                    return;
                }

                NavIfEnabled();
                // Raised after a successful add so the box disables once the third artist is
                // seeded.
                RaisePropertyChanged("IsArtistBoxEnabled");
            }
        }

        private void NavIfEnabled()
        {
        }

        /// <summary>
        /// Gets or sets the search term
        /// </summary>
        public string SearchTerm
        {
            get { return _suggestions.SearchTerm; }
            set
            {
                // EqualsSafe avoids a throw when the current term is null and skips redundant
                // change notifications.
                if (!_suggestions.SearchTerm.EqualsSafe(value))
                {
                    _suggestions.SearchTerm = value;
                    RaisePropertyChanged("SearchTerm");
                }
            }
        }

        /// <summary>
        /// A list of suggestions based on search term
        /// </summary>
        public ObservableCollection<Artist> Suggestions
        {
            get { return _suggestions.Suggestions; }
        }

        /// <summary>
        /// Gets or sets the selected suggestion
        /// </summary>
        public Artist SelectedSuggestion
        {
            get { return _suggestions.SelectedSuggestion; }
            set {
                if (!_suggestions.SelectedSuggestion
                    .EqualsSafe(value))
                {
                    _suggestions.SelectedSuggestion = value;
                    RaisePropertyChanged("SelectedSuggestion");
                }
            }
        }

        #endregion



        /// <summary>
        /// Aborts the search
        /// </summary>
        public void AbandonSearch()
        {
            NavIfEnabled();
        }

        /// <summary>
        /// Reset the view model
        /// </summary>
        public void Reset()
        {
            // Notify UI of any updates to the view
            RaisePropertyChanged("IsArtistBoxEnabled");
        }

        #region Private Fields

        private readonly ISuggestionsEngine _suggestions;

        #endregion
    }
}
