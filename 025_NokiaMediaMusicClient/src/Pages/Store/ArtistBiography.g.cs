namespace Nokia.Media.MusicClient.Pages.Store {
    
    
    /// <summary>
    /// ArtistBiography
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class ArtistBiography : Nokia.Media.MusicClient.Pages.Store.ArtistBiographyCore {
        
        internal Nokia.Media.MusicClient.Pages.Store.ArtistBiographyCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Grid ContentPanel;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Store/ArtistBiography.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Store.ArtistBiographyCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
        }
    }
}
