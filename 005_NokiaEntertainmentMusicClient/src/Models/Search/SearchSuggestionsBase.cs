/*
 * Returns search suggestions for a query and only calls the subclass's service call when no cached
 * result exists. Successful results stay in a per-instance dictionary keyed by the exact query
 * text. Failures and exceptions return null and are not cached, so the same query is tried again
 * on the next call.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Music;

#endregion

namespace Nokia.Entertainment.Music.Client.Models.Search
{
    internal abstract class SearchSuggestionsBase : ISearchSuggestionsBase
    {
        private readonly Dictionary<string, IList<string>> _queryResultCache;

        protected SearchSuggestionsBase()
        {
            _queryResultCache = new Dictionary<string, IList<string>>();
        }

        [Inject]
        public IMusicClient MusicClient { protected get; set; }

        public async Task<IList<string>> GetSuggestions(string query)
        {
            if (string.IsNullOrWhiteSpace(query))
            {
                return null;
            }

            // The lock is released before the await, so two concurrent calls for the same uncached
            // query both reach the service, and the later one overwrites the entry.
            lock (_queryResultCache)
            {
                if (_queryResultCache.ContainsKey(query))
                {
                    return _queryResultCache[query];
                }
            }

            try
            {
                var response = await MakeServiceCall(query);

                if (response.Succeeded)
                {
                    lock (_queryResultCache)
                    {
                        _queryResultCache[query] = response.Result;
                    }

                    return response.Result;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex.Message);
            }

            return null;
        }

        protected abstract Task<ListResponse<string>> MakeServiceCall(string query);
    }
}
