/*
 * Asks the injected music client for at most 10 artist suggestions per query; the base class
 * handles caching and error handling.
 */
#region Using Directives

using System.Threading.Tasks;

using Nokia.Music;
using Nokia.Music.Types;

#endregion

namespace Nokia.Entertainment.Music.Client.Models.Search
{
    internal sealed class ArtistSearchSuggestions : SearchSuggestionsBase, IArtistSearchSuggestions
    {
        protected override Task<ListResponse<string>> MakeServiceCall(string query)
        {
            return MusicClient.GetArtistSearchSuggestionsAsync(query, 10);
        }
    }
}
