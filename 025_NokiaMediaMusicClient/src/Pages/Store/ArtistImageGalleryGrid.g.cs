namespace Nokia.Media.MusicClient.Pages.Store {
    
    
    /// <summary>
    /// ArtistImageGalleryGrid
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class ArtistImageGalleryGrid : Nokia.Media.MusicClient.Pages.Store.ArtistImageGalleryGridCore {
        
        internal Nokia.Media.MusicClient.Pages.Store.ArtistImageGalleryGridCore PageRoot;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Store/ArtistImageGalleryGrid.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Store.ArtistImageGalleryGridCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
        }
    }
}
