/*
 * Backs the phone page that drills into one store genre. The core class gets its view model from
 * the ViewModelLocator. On navigation the page reads genreId and genreName from the query string
 * and passes them to the view model once. Switching pivot items binds the matching list to the
 * view model's collection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.ViewModels.Store;
namespace Nokia.Media.MusicClient.Pages.Store
{
    [CoverageExcludeAttribute]
    public class StoreGenreDrilldownMainCore : MusicPageBase<StoreGenreDrilldownViewModel>
    {
        protected override StoreGenreDrilldownViewModel GetViewModel()
        {
            return ViewModelLocator.StoreGenreDrilldownViewModel;
        }

    }

    [CoverageExcludeAttribute]
    public partial class StoreGenreDrilldownMain : StoreGenreDrilldownMainCore
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public StoreGenreDrilldownMain()
        {
            InitializeComponent();  
            GenreDrilldownPivot.SelectionChanged += GenreDrilldownPivotSelectionChanged;
        }

        /// <summary>
        /// Page Navigated To
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Initialisation runs only while the view model says it is not initialised, so later
            // arrivals, such as returning with back, keep the data already loaded.
            if (!ViewModel.IsInitialised)
            {
                string genreId;
                // If the key is missing, TryGetValue leaves genreId null, and that null is passed
                // to Initialise.
                NavigationContext.QueryString.TryGetValue("genreId", out genreId);

                string genreName;
                NavigationContext.QueryString.TryGetValue("genreName", out genreName);
                
                
                ViewModel.Initialise(genreId, genreName);
            }
        }

        /// <summary>
        /// Hookup TopSongs and TopAlbums datasources
        /// </summary>
        private void GenreDrilldownPivotSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 binds songs and index 1 binds albums; any other index changes nothing. The
            // source is reassigned on every selection of that tab.
            switch(GenreDrilldownPivot.SelectedIndex)
            {
                case 0:
                    SongsListBox.ItemsSource = ViewModel.TopSongs;
                    break;
                case 1:
                    AlbumsListBox.ItemsSource = ViewModel.TopAlbums;
                    break;
            }
        }
    }
}
