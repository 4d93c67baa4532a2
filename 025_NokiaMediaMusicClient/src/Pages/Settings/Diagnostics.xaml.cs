namespace Nokia.Media.MusicClient.Pages.Settings
{
    /// <summary>
    /// The Diagnostics page; what it shows and does is its view model's (see DiagnosticsCore).
    /// </summary>
    [CoverageExclude]
    public partial class Diagnostics
    {
        public Diagnostics()
        {
            InitializeComponent();
        }
    }
}
