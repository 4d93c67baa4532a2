namespace Nokia.Media.MusicClient.Pages.FTU
{
    /// <summary>
    /// Pick up to three favourite artists and play a mix of them (the taste profile); reached from the first-time use
    /// and from play-me when the user has no taste profile yet (query isFirstTimeUse).
    /// </summary>
    [CoverageExclude]
    public partial class SelectArtistsFTU
    {
        public SelectArtistsFTU()
        {
            InitializeComponent();
        }

        protected override void DoNavigateToViewModel()
        {
            string isFirstTimeUse;
            NavigationContext.QueryString.TryGetValue("isFirstTimeUse", out isFirstTimeUse);
            ViewModel.Initialise(isFirstTimeUse);
            base.DoNavigateToViewModel();
        }
    }
}
