namespace Nokia.Media.MusicClient.Pages.Settings
{
    /// <summary>
    /// The AudioSettings page; what it shows and does is its view model's (see AudioSettingsCore).
    /// </summary>
    [CoverageExclude]
    public partial class AudioSettings
    {
        public AudioSettings()
        {
            InitializeComponent();
        }
    }
}
