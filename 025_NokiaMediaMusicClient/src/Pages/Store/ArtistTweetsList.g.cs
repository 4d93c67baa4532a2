namespace Nokia.Media.MusicClient.Pages.Store {
    
    
    /// <summary>
    /// ArtistTweetsList
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class ArtistTweetsList : Nokia.Media.MusicClient.Pages.Store.ArtistTweetsListCore {
        
        internal Nokia.Media.MusicClient.Pages.Store.ArtistTweetsListCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Store/ArtistTweetsList.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Store.ArtistTweetsListCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
        }
    }
}
