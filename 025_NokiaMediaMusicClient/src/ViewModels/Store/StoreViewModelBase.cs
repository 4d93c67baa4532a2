/*
 * Base for store view models that turns user selections into page navigation. The constructor
 * wires each public command to a private handler; most handlers drop a null or incomplete
 * argument, then pass a page path with numbered query placeholders and their values to
 * Navigation.NavigateTo. IsProductCommandInProgress is a bindable flag that derived view models
 * set and that raises change notification only on a real change.
 */
using System.Linq;
using Nokia.Music.Features.Extensions;
using System.Windows.Input;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Store;
using Nokia.Utilities.Phone.Input;

namespace Nokia.Media.MusicClient.ViewModels.Store
{
    public abstract class StoreViewModelBase : MusicViewModelBase
    {
        private bool _isProductCommandInProgress;

        /// <summary>
        /// Commands are created once here and exposed through private setters, so bindings keep the
        /// same instances for the view model's lifetime.
        /// </summary>
        protected StoreViewModelBase()
        {
            ProductDrilldownNavigateCommand = new DelegateCommand<IStoreDownloadableItem>(OnProductDrilldownNavigateCommand);
            ProductDrilldownNavigateCommandTemp = new DelegateCommand<Product>(OnProductDrilldownNavigateCommandTemp);
            ArtistNavigateCommand = new DelegateCommand<Product>(OnArtistNavigateCommand);
            GenreNavigateCommand = new DelegateCommand<Product>(OnGenreNavigateCommand);
            TakenFromDrilldownNavigateCommand = new DelegateCommand<Product>(OnTakenFromDrilldownNavigateCommand);
            GenreDrilldownNavigateCommand = new DelegateCommand<Genre>(OnGenreDrilldownNavigateCommand);
            ArtistDrilldownNavigateCommand = new DelegateCommand<Artist>(OnArtistDrilldownNavigateCommand);
            SearchNavigateCommand = new DelegateCommand(OnSearchNavigateCommand);
        }

        public ICommand ArtistDrilldownNavigateCommand { get; private set; }

        public ICommand ArtistNavigateCommand { get; private set; }

        public bool IsProductCommandInProgress
        {
            get
            {
                return _isProductCommandInProgress;
            }
            protected set
            {
                // Guards the notification: setting false while already false raises nothing, so
                // listeners only react to actual transitions.
                if (value != _isProductCommandInProgress)
                {
                    _isProductCommandInProgress = value;
                    RaisePropertyChanged("IsProductCommandInProgress");
                }
            }
        }

        public ICommand ProductDrilldownNavigateCommand { get; private set; }

        public ICommand ProductDrilldownNavigateCommandTemp { get; private set; }

        public ICommand SearchNavigateCommand { get; private set; }

        public ICommand GenreNavigateCommand { get; private set; }

        public ICommand TakenFromDrilldownNavigateCommand { get; private set; }

        public ICommand GenreDrilldownNavigateCommand { get; private set; }

        private void OnArtistDrilldownNavigateCommand(Artist artist)
        {
            if (artist == null)
            {
                return;
            }

            // Placeholders are numbered, not ordered: {0} receives artist.Id and {1} receives
            // artist.Name, even though artistName appears first in the query string.
            Navigation.NavigateTo("/Pages/Store/StoreArtistDrilldown.xaml?artistName={1}&artistId={0}", artist.Id, artist.Name);
        }

        private void OnArtistNavigateCommand(Product item)
        {
            // Returning when there is no performer ensures Performers[0] below has at least one
            // element.
            if (item == null || !item.Performers.AnySafe())
            {
                return;
            }

            // The artist id comes from the first performer, while the displayed name comes from
            // the product's own ArtistName rather than that performer.
            Navigation.NavigateTo("/Pages/Store/StoreArtistDrilldown.xaml?artistName={1}&artistId={0}", item.Performers[0].Id, item.ArtistName);
        }

        private void OnGenreNavigateCommand(Product item)
        {
            if (item == null || !item.Genres.AnySafe())
            {
                return;
            }

            // Only the first genre is used; a product tagged with several genres navigates to the
            // first one listed.
            var firstGenre = item.Genres.First();
            Navigation.NavigateTo("/Pages/Store/StoreGenreDrilldown.xaml?genreId={0}&genreName={1}", firstGenre.Id, firstGenre.Name);
        }

        private void OnGenreDrilldownNavigateCommand(Genre genre)
        {
            if (genre == null)
            {
                return;
            }

            Navigation.NavigateTo("/Pages/Store/StoreGenreDrilldown.xaml?genreId={0}&genreName={1}", genre.Id, genre.Name);
        }

        private void OnProductDrilldownNavigateCommand(IStoreDownloadableItem item)
        {
            // The item is classified by interface, album first; a null item or one that is neither
            // album nor song matches no branch and causes no navigation.
            var storeAlbum = item as IStoreAlbum;

            if (storeAlbum != null)
            {
                Navigation.NavigateTo(
                    "/Pages/Store/StoreProductDrilldown.xaml?productId={0}&productName={1}&productType={2}",
                    storeAlbum.Id,
                    storeAlbum.Name,
                    ProductType.Album);
            }
            else
            {
                var storeSong = item as IStoreSong;

                if (storeSong != null)
                {
                    Navigation.NavigateTo(
                        "/Pages/Store/StoreProductDrilldown.xaml?productId={0}&productName={1}&productType={2}",
                        storeSong.Id,
                        storeSong.Name,
                        ProductType.Song);
                }
            }
        }

        private void OnProductDrilldownNavigateCommandTemp(Product item)
        {
            // The product type is derived from Category: Album maps to ProductType.Album and every
            // other category, for example a single track, maps to ProductType.Song.
            Navigation.NavigateTo(
                    "/Pages/Store/StoreProductDrilldown.xaml?productId={0}&productName={1}&productType={2}",
                    item.Id,
                    item.Name,
                    item.Category == Nokia.Music.Types.Category.Album ? ProductType.Album : ProductType.Song);
        }

        private void OnSearchNavigateCommand()
        {
            // The shared search results view model is cleared before navigating with empty search
            // text, so the results page opens with no earlier results.
            ViewModelLocator.SearchResultsViewModel.Clear();
            Navigation.NavigateTo("/Pages/Store/SearchResults.xaml?searchText={0}", string.Empty);
        }

        private void OnTakenFromDrilldownNavigateCommand(Product item)
        {
            if (item == null)
            {
                return;
            }

            // The product type is always Album here, whatever the product's own category, because
            // the target is the release a track was taken from.
            Navigation.NavigateTo(
                    "/Pages/Store/StoreProductDrilldown.xaml?productId={0}&productName={1}&productType={2}",
                    item.Id,
                    item.Name, 
                    ProductType.Album);
        }
    }
}
