namespace Nokia.Music.Features.Preferences
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Private.Types.Preferences;
    using Nokia.Music.Types;

    /// <summary>
    /// The content languages of the user's territory and the user's choice among them, kept in
    /// the user's "languages" preference.
    /// </summary>
    public sealed class LanguageSelectionModel : ILanguageSelectionModel
    {
        private const string LanguagesPreference = "languages";

        private readonly IAccount _account;

        private readonly IMusicClient _client;

        private readonly IDispatcher _dispatcher;

        private HashSet<string> _storedSelection;

        public LanguageSelectionModel(IAccount account, IMusicClient client, IDispatcher dispatcher)
        {
            this._account = account;
            this._client = client;
            this._dispatcher = dispatcher;
            this.TerritoryLanguages = Enumerable.Empty<LanguageModel>();
        }

        public bool IsInitialised { get; private set; }

        public IEnumerable<LanguageModel> TerritoryLanguages { get; private set; }

        /// <summary>
        /// Loads the territory's languages and the user's stored choice. An anonymous user has no
        /// preferences, so nothing is loaded and false is returned; a failed request leaves the
        /// list empty but counts as loaded.
        /// </summary>
        public async Task<bool> InitialiseAsync()
        {
            if (this.IsInitialised)
            {
                return true;
            }

            if (this._account.AccountState == AccountState.Anonymous)
            {
                return false;
            }

            Task<ListResponse<Language>> languagesTask = this._client.GetLanguagesAsync();
            Task<Response<AllPreferences>> preferencesTask = this._client.GetAllPreferencesAsync();
            ListResponse<Language> languages = await languagesTask;
            Response<AllPreferences> preferences = await preferencesTask;
            if (languages.Succeeded && preferences.Succeeded)
            {
                this._storedSelection = new HashSet<string>(preferences.Result.Languages ?? new List<string>());
                this.TerritoryLanguages = languages.Result
                    .Select(language => new LanguageModel(this._dispatcher, this._storedSelection.Contains(language.Id)) { Id = language.Id, Label = language.Name })
                    .ToList();
            }

            this.IsInitialised = true;
            return true;
        }

        /// <summary>
        /// Saves the selected languages when they differ from the stored choice (order and
        /// repeats don't count); with nothing stored, only a non-empty selection is saved.
        /// </summary>
        public async Task SubmitLanguageSelection(IEnumerable<LanguageModel> selections)
        {
            string[] selected = selections.Where(s => s.Selected).Select(s => s.Id).ToArray();
            bool changed = this._storedSelection == null ? selected.Length > 0 : !this._storedSelection.SetEquals(selected);
            if (changed)
            {
                Response response = await this._client.UpdateUserPreferenceAsync(LanguagesPreference, null, selected);
                if (response.Succeeded)
                {
                    this._storedSelection = new HashSet<string>(selected);
                }
            }
        }
    }
}
