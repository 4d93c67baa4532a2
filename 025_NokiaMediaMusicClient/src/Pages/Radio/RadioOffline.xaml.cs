namespace Nokia.Media.MusicClient.Pages.Radio
{
    /// <summary>
    /// The RadioOffline page; what it shows and does is its view model's (see RadioOfflineCore).
    /// </summary>
    [CoverageExclude]
    public partial class RadioOffline
    {
        public RadioOffline()
        {
            InitializeComponent();
        }
    }
}
