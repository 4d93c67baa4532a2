/*
 * Declares search navigation: a shared navigation model, opening a chosen search result item, and
 * running a search for a term.
 */
using Microsoft.Phone.Controls;
using Nokia.Media.MusicClient.Models.Search;
using Nokia.Utilities.Phone.Navigation;

namespace Nokia.Media.MusicClient.Models.Navigation
{
    public interface ISearchNavigation
    {
        INavigationModel Navigation
        {
            get;
        }

        void NavigateTo(SearchListItem item);

        void SearchFor(string searchTerm);
    }
}
