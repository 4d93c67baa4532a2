namespace Nokia.Media.MusicClient.Pages.Settings
{
    /// <summary>
    /// The PrivacySettings page; what it shows and does is its view model's (see PrivacySettingsCore).
    /// </summary>
    [CoverageExclude]
    public partial class PrivacySettings
    {
        public PrivacySettings()
        {
            InitializeComponent();
        }
    }
}
