/*
 * Turns a store search result into navigation to the artist or product drilldown page. It also
 * runs text searches and opens the results page only if that page is not already showing. Artists
 * and products are told apart by their runtime type, and any other item type is ignored.
 */
using Nokia.Media.MusicClient.Models.Search;
using Nokia.Media.MusicClient.ViewModels.Store;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Store;
using Nokia.Utilities.Phone.Navigation;

namespace Nokia.Media.MusicClient.Models.Navigation
{
    public class SearchNavigationModel : ISearchNavigation
    {
        [Inject]
        public INavigationModel Navigation { get; set; }

        [Inject]
        public SearchResultsViewModel SearchContext { get; set; }

        public void NavigateTo(SearchListItem item)
        {
            // Null entries, and entries that wrap no item, are ignored.
            if (item == null || item.Item == null)
            {
                return;
            }

            MusicItem musicItem = item.Item;

            if (musicItem is Nokia.Music.Types.Artist)
            {
                // The format arguments come in Id, Name order, so {1} is the name and {0} is the
                // id.
                Navigation.NavigateTo(
                    "/Pages/Store/StoreArtistDrilldown.xaml?artistName={1}&artistId={0}", musicItem.Id, musicItem.Name);
                return;
            }

            var product = musicItem as Product;
            if (product != null)
            {
                // A product with a track count above zero opens as an album, and a null or zero
                // count opens as a track. For example, TrackCount 12 gives Album, and TrackCount
                // null gives Track.
                Navigation.NavigateTo(
                    "/Pages/Store/StoreProductDrilldown.xaml?productId={0}&productName={1}&productType={2}",
                    product.Id,
                    product.Name,
                    product.TrackCount.HasValue && product.TrackCount > 0 ? ProductType.Album : ProductType.Track);
            }
        }

        public void SearchFor(string searchTerm)
        {
            // Any term is handed to the command, null or empty included, and the command runs
            // before the page check.
            SearchContext.TextSearchCommand.Execute(searchTerm);

            // The navigation model names the current page by its path (no query), so a results page
            // open for any search term counts as shown.
            bool searchPageShown =
                Navigation.CurrentPage.StartsWith(string.Format(
                    "/Pages/Store/SearchResults.xaml{0}", string.Empty));

            if (!searchPageShown)
            {
                // The term also goes into the query, so a newly opened page knows what was
                // searched.
                Navigation.NavigateTo(
                    "/Pages/Store/SearchResults.xaml?searchText={0}", searchTerm);
            }
        }
    }
}
