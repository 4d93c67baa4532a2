/*
 * Fills a system search suggestions request for a query string; artistsOnly defaults to false.
 */
using System.Threading.Tasks;
using Windows.ApplicationModel.Search;

namespace Nokia.Entertainment.Music.Client.Models.Search
{
    internal interface IApplicationSearch
    {
        Task GetSearchSuggestions(SearchSuggestionsRequest searchSuggestionsRequest, string queryString, bool artistsOnly = false);
    }
}
