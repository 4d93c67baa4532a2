namespace Nokia.Media.MusicClient.Pages.Settings
{
    /// <summary>
    /// The Licences page; what it shows and does is its view model's (see LicencesCore).
    /// </summary>
    [CoverageExclude]
    public partial class Licences
    {
        public Licences()
        {
            InitializeComponent();
        }
    }
}
