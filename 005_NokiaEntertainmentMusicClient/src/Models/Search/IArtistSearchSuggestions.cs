using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Search
{
    internal interface IArtistSearchSuggestions : ISearchSuggestionsBase
    {

    }
}
