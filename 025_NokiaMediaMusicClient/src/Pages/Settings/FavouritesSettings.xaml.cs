namespace Nokia.Media.MusicClient.Pages.Settings
{
    using System.Windows.Navigation;

    /// <summary>
    /// The FavouritesSettings page; what it shows and does is its view model's (see FavouritesSettingsCore).
    /// </summary>
    [CoverageExclude]
    public partial class FavouritesSettings
    {
        public FavouritesSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the user's favourite preferences from the service each time the page is opened.
        /// </summary>
        protected override async void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            if (e.NavigationMode == NavigationMode.New)
            {
                await ViewModel.Initialise();
            }
        }
    }
}
