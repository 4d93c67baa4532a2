namespace Nokia.Media.MusicClient.Pages.Settings
{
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
    }
}
