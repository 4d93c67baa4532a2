/*
 * Returns a list of suggestion strings for a query, asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.Models.Search
{
    internal interface ISearchSuggestionsBase
    {
        Task<IList<string>> GetSuggestions(string query);
    }
}
