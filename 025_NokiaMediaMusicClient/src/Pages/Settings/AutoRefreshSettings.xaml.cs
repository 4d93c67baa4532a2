namespace Nokia.Media.MusicClient.Pages.Settings
{
    /// <summary>
    /// The AutoRefreshSettings page; what it shows and does is its view model's (see AutoRefreshSettingsCore).
    /// </summary>
    [CoverageExclude]
    public partial class AutoRefreshSettings
    {
        public AutoRefreshSettings()
        {
            InitializeComponent();
        }
    }
}
