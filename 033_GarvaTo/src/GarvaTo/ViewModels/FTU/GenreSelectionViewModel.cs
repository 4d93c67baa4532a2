/*
 * Drives a first-run screen where the user picks favourite genres. ResumeHookAsync loads the genre
 * list and starts a background fetch of stored preferences. It also pre-selects the genres the
 * server already marks as favourites. OnNext merges the chosen genres' languages with the stored
 * ones, saves the selection locally and to the service, and moves on to artist selection. OnNext
 * awaits the task that ResumeHookAsync starts, so a resume must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features.Account;
using GarvaTo.Features.Player;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.Preferences;
using Nokia.Music.Private.Types.Relationships;
using Nokia.Music.Types;
using Nokia.Music;

namespace GarvaTo.ViewModels.FTU
{
    public class GenreSelectionViewModel : BaseViewModel
    {
        /// <summary>
        /// Key under which the selected genres are saved through the serialiser.
        /// </summary>
        public const string SelectedGenrePath = "playme.ftu.genres";
        public const string ShowSkipButtonParamKey = "ShowSkipButton";

        private readonly IMusicClient _client;
        private readonly IAccount _account;
        private readonly ISerialiser _serialiser;
        /// <summary>
        /// Started in ResumeHookAsync and awaited in OnGenreSelectionComplete to get the user's
        /// existing language preferences.
        /// </summary>
        private Task<Response<AllPreferences>> _prefsTask;
        private bool _canProceed;

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.FTUGenreSelection; }
        }

        public bool CanProceed
        {
            get
            {
                return _canProceed;
            }

            set
            {
                SetProperty(ref _canProceed, value, "CanProceed");
            }
        }

        /// <summary>
        /// Boolean set to true if the user has seen the Skip button on the Genre Selection screen.
        /// </summary>
        public bool SeenFTUGenreSelectionSkipButton { get; set; }

        public GenreSelectionViewModel(IMusicClient client, ISerialiser serialiser, IAccount account)
        {
            _client = client;
            _serialiser = serialiser;
            _account = account;

            Genres = new OptimisedObservableCollection<FtuSelection<Genre>> ();
            OnNext = new AsyncCommand(OnGenreSelectionComplete);
            ItemSelectedCommand = new MvxCommand<FtuSelection<Genre>>(OnItemSelected);
            
            SeenFTUGenreSelectionSkipButton = true;
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            // The flag is false whenever the navigation bundle carries the ShowSkipButton key,
            // whatever its value. ResumeHookAsync sets it back to true when it finishes.
            SeenFTUGenreSelectionSkipButton = !parameters.Data.ContainsKey (ShowSkipButtonParamKey);
        }

        private void OnItemSelected(FtuSelection<Genre> genre)
        {
            // Toggles rather than sets the selection. PopulateGenres uses it on freshly created,
            // unselected items to mark favourites.
            genre.Selected = !genre.Selected;
            CanProceed = Genres.Any(g => g.Selected);
        }

        private async Task OnGenreSelectionComplete()
        {
            IsLoading = true;
            CanProceed = false;

            var selectedGenres = Genres.Where(g => g.Selected).Select(g => g.Item).ToArray();

            var prefs = await _prefsTask;
            // A failed preferences request is treated as having no stored languages.
            var languages = prefs.Succeeded ? prefs.Result.Languages : new List<string>();

            // Genre languages come first, then stored ones, with duplicates dropped in first-seen
            // order: genres with en and fr plus stored fr and de give en, fr, de.
            var selectedLanguages = selectedGenres.SelectMany(g => g.Languages).Concat(languages ?? Enumerable.Empty<string>()).Distinct().ToArray();
            
            // Saves locally, then updates the languages preference, then records each selected
            // genre as a Favourite relationship, one await after another, before navigating.
            await _serialiser.SaveAsync(SelectedGenrePath, selectedGenres);
            await _client.UpdateUserPreferenceAsync("languages", null, selectedLanguages);
            await _client.UpdateGenreRelationshipsAsync(
                    selectedGenres.Select(g => new GenreRelationship {GenreId = g.Id, RelationshipType = GenreRelationshipType.Favourite})
                );

            ShowViewModel<ArtistSelectionViewModel> ();
        }

        public OptimisedObservableCollection<FtuSelection<Genre>> Genres { get; private set; }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await base.ResumeHookAsync(suppressNavigation);

            RaisePropertyChanged(() => SelectedCount);
            IsLoading = true;

            var genres = await _client.GetGenresAsync(GlobalCancellationToken);

            // Runs in the background while the genre result is handled. The account is brought to
            // the anonymous requirement before preferences are requested.
            _prefsTask = Task.Run(async () =>
            {
                await _account.ToStateAsync(AccountStateRequirement.Anonymous);
                return await _client.GetAllPreferencesAsync();
            });

            if (genres.Succeeded)
            {
                // Genres are only loaded into an empty collection, so later resumes keep the
                // user's current selection.
                if (Genres.Count == 0)
                {
                    var genreRelationships = await _client.GetGenreRelationshipsAsync(GlobalCancellationToken);
                    // Population goes through the UI dispatcher because it replaces the bound
                    // collection and toggles selections.
                    Dispatcher.ToUi(() => PopulateGenres(genres, genreRelationships.Result));
                }
            }
            else
            {
                Logger.Error(this, "Unexpected response when fetching genre list");

                // Only timeouts and network-limited or network-unavailable errors show a
                // connection message. Other failures are just logged.
                if (genres.RequestTimedOut || genres.Error is NetworkLimitedException || genres.Error is NetworkUnavailableException)
                {
                    MessageBoxService.ShowGarvaToError(ErrorState.ConnectionFailed, "GS1");
                }
            }

            IsLoading = false;
            SeenFTUGenreSelectionSkipButton = true;
        }

        void PopulateGenres(IEnumerable<Genre> genres, IEnumerable<GenreRelationship> genreRelationships)
        {
            // Each genre is wrapped with SelectionChanged passed as its callback.
            Genres.ReplaceWith(genres.Select(g => new FtuSelection<Genre>(Dispatcher, g, SelectionChanged)), int.MaxValue);
            if (genreRelationships != null)
            {
                foreach (var genreRelationship in genreRelationships)
                {
                    foreach (var genre in Genres)
                    {
                        // Ids match case-insensitively. At most one item is acted on per
                        // relationship, and non-Favourite relationships leave the genre untouched.
                        if (string.Equals(genre.Item.Id, genreRelationship.GenreId, StringComparison.OrdinalIgnoreCase))
                        {
                            if (genreRelationship.RelationshipType != GenreRelationshipType.Favourite)
                            {
                                break;
                            }
                            ItemSelectedCommand.Execute(genre);
                            break;
                        }
                    }
                }
            }
        }

        Task SelectionChanged(FtuSelection<Genre> selection)
        {
            RaisePropertyChanged(() => SelectedCount);
            return Task.FromResult(0);
        }

        public int SelectedCount
        {
            get
            {
                // Reading the count also updates CanProceed, so raising SelectedCount refreshes
                // both.
                int count = Genres.Count(g => g.Selected);
                CanProceed = count > 0;
                return count;
            }
        }

        public IAsyncMusicCommand OnNext { get; private set; }

        public IMvxCommand ItemSelectedCommand { get; private set; }
    }
}
