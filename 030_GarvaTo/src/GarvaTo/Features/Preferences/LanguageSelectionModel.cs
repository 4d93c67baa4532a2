/*
 * Loads the territory's languages and the signed-in user's chosen ones, exposing each language as
 * a LanguageModel marked selected or not, and sends changed selections back. InitialiseAsync
 * returns false for an anonymous account and stays uninitialised, so a later call can try again.
 * Otherwise it becomes initialised even when a request fails, leaving TerritoryLanguages empty.
 * SubmitLanguageSelection compares the selected ids with the loaded set and only calls the service
 * when they differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Utilities;
using Nokia.Music.Types;
using Nokia.Music.Private.Types.Preferences;
using Nokia.Music;

namespace GarvaTo.Features.Preferences
{
    public class LanguageSelectionModel : ILanguageSelectionModel
    {
        private readonly IAccount _account;
        private readonly IMusicClient _client;
        private readonly IDispatcher _dispatcher;
        private HashSet<string> _existingLanguageSelections;

        public LanguageSelectionModel(IAccount account, IMusicClient client, IDispatcher dispatcher)
        {
            _account = account;
            _client = client;
            _dispatcher = dispatcher;
            TerritoryLanguages = Enumerable.Empty<LanguageModel>();
        }

        public bool IsInitialised { get; private set; }

        public async Task<bool> InitialiseAsync()
        {
            if (!IsInitialised)
            {
                if (_account.AccountState == AccountState.Anon) // On AnonState so we're not signed in
                {
                    return false;
                }

                // Both requests start before either is awaited, so they run at the same time.
                Task<ListResponse<Language>> languageTask = _client.GetLanguagesAsync();
                Task<Response<AllPreferences>> prefTask = _client.GetAllPreferencesAsync();

                var languages = await languageTask;
                var preferences = await prefTask;

                if (languages.Succeeded && preferences.Succeeded)
                {
                    // A null language list from preferences becomes an empty set.
                    _existingLanguageSelections = new HashSet<string>(preferences.Result.Languages ?? Enumerable.Empty<string>());
                    TerritoryLanguages = languages.Result.Select(language => new LanguageModel(_dispatcher, _existingLanguageSelections.Contains(language.Id))
                                                                          {
                                                                              Id = language.Id,
                                                                              Label = language.Name
                                                                          }).ToList();
                }

                IsInitialised = true;
            }

            return IsInitialised;
        }

        public IEnumerable<LanguageModel> TerritoryLanguages { get; private set; }

        public async Task SubmitLanguageSelection(IEnumerable<LanguageModel> selections)
        {
            var selectionArray = selections.Where(s => s.Selected).Select(s => s.Id).ToArray();

            // If preferences never loaded, an update is sent only when something is selected.
            // SetEquals ignores order and duplicates. Example: a loaded set of en and fi with
            // selection fi and en sends nothing, while selecting only en sends an update.
            if ((_existingLanguageSelections == null && selectionArray.AnySafe())
                || (_existingLanguageSelections != null && _existingLanguageSelections.SetEquals(selectionArray) == false))
            {
                await _client.UpdateUserPreferenceAsync("languages", null, selectionArray);
            }
        }
    }
}
