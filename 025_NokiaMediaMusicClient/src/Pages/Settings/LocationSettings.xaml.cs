namespace Nokia.Media.MusicClient.Pages.Settings
{
    /// <summary>
    /// The LocationSettings page; what it shows and does is its view model's (see LocationSettingsCore).
    /// </summary>
    [CoverageExclude]
    public partial class LocationSettings
    {
        public LocationSettings()
        {
            InitializeComponent();
        }
    }
}
