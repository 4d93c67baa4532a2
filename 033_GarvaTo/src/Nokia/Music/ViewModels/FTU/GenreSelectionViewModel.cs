namespace Nokia.Music.ViewModels.FTU
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Cirrious.MvvmCross.ViewModels;
    using Nokia.Music.Commands;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.UserHistory.Schema;
    using Nokia.Music.Features.Utilities.Collections;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.Private.Serialisation;
    using Nokia.Music.Private.Types.Preferences;
    using Nokia.Music.Types;

    /// <summary>
    /// First-time use: the user picks the genres they like. The picks are saved, their languages
    /// are added to the user's language preference, and the flow goes on to artist selection.
    /// </summary>
    public class GenreSelectionViewModel : BaseViewModel
    {
        /// <summary>
        /// Where the picked genres are saved.
        /// </summary>
        public const string SelectedGenrePath = "playme.ftu.genres";

        private readonly IMusicClient _client;

        private readonly ISerialiser _serialiser;

        private readonly IAccount _account;

        private Task<Response<AllPreferences>> _preferencesTask;

        private bool _canProceed;

        public GenreSelectionViewModel(IMusicClient client, ISerialiser serialiser, IAccount account)
        {
            this._client = client;
            this._serialiser = serialiser;
            this._account = account;
            this.Genres = new OptimisedObservableCollection<FtuSelection<Genre>>();
            this.OnNext = new AsyncCommand(this.OnGenreSelectionCompleteAsync);
            this.ItemSelectedCommand = new MvxCommand<FtuSelection<Genre>>(genre => genre.Selected = !genre.Selected);
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.FTUArtist; }
        }

        public OptimisedObservableCollection<FtuSelection<Genre>> Genres { get; private set; }

        /// <summary>
        /// Gets a value indicating whether at least one genre is picked.
        /// </summary>
        public bool CanProceed
        {
            get { return this._canProceed; }
            private set { this.SetProperty(ref this._canProceed, value, "CanProceed"); }
        }

        public int SelectedCount
        {
            get { return this.Genres.Count(g => g.Selected); }
        }

        public IAsyncMusicCommand OnNext { get; private set; }

        public IMvxCommand ItemSelectedCommand { get; private set; }

        /// <summary>
        /// Loads the genres once (a later resume keeps the user's picks) and starts fetching the
        /// user's preferences, which the confirmation needs.
        /// </summary>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await base.ResumeHookAsync(suppressNavigation);
            this._preferencesTask = Task.Run(async () =>
            {
                await this._account.ToStateAsync(AccountStateRequirement.Anonymous);
                return await this._client.GetAllPreferencesAsync();
            });

            if (this.Genres.Count > 0)
            {
                return;
            }

            this.IsLoading = true;
            ListResponse<Genre> genres = await this._client.GetGenresAsync(this.GlobalCancellationToken);
            if (genres.Succeeded)
            {
                this.Genres.ReplaceWith(genres.Result.Select(g => new FtuSelection<Genre>(this.Dispatcher, g, this.OnSelectionChanged)));
            }
            else
            {
                Logger.Error(this, "Unexpected response when fetching genre list");
                if (genres.RequestTimedOut || genres.Error is NetworkLimitedException)
                {
                    this.ErrorService.ShowGarvaToError(ErrorState.LimitedConnectivity, "GS1");
                }
                else if (genres.Error is NetworkUnavailableException)
                {
                    this.ErrorService.ShowGarvaToError(ErrorState.NotConnected, "GS1");
                }
            }

            this.IsLoading = false;
        }

        private Task OnSelectionChanged(FtuSelection<Genre> genre)
        {
            this.CanProceed = this.Genres.Any(g => g.Selected);
            this.RaisePropertyChanged("SelectedCount");
            return Task.FromResult(0);
        }

        /// <summary>
        /// Saves the picks, adds their languages to the user's (keeping the existing ones, without
        /// repeats) and goes on to artist selection.
        /// </summary>
        private async Task OnGenreSelectionCompleteAsync()
        {
            this.IsLoading = true;
            this.CanProceed = false;
            Genre[] selected = this.Genres.Where(g => g.Selected).Select(g => g.Item).ToArray();

            Response<AllPreferences> preferences = this._preferencesTask == null ? null : await this._preferencesTask;
            IEnumerable<string> existing = preferences != null && preferences.Succeeded && preferences.Result.Languages != null
                ? preferences.Result.Languages
                : Enumerable.Empty<string>();
            string[] languages = selected.SelectMany(g => g.Languages ?? new string[0]).Concat(existing).Distinct().ToArray();

            await this._serialiser.SaveAsync(SelectedGenrePath, selected);
            await this._client.UpdateUserPreferenceAsync("languages", null, languages);
            this.IsLoading = false;
            this.ShowViewModel<ArtistSelectionViewModel>();
        }
    }
}
