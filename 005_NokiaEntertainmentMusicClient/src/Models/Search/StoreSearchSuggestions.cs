/*
 * Fetches store search suggestions for a query from the music service, asking for at most ten, as
 * the service call that this search suggestions base class subclass overrides.
 */
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Search
{
    internal sealed class StoreSearchSuggestions : SearchSuggestionsBase, IStoreSearchSuggestions
    {
        protected override Task<ListResponse<string>> MakeServiceCall(string query)
        {
            return MusicClient.GetSearchSuggestionsAsync(query, 10);
        }
    }
}
