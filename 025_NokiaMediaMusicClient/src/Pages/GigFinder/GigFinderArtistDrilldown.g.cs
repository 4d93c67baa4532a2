namespace Nokia.Media.MusicClient.Pages.GigFinder {
    
    
    /// <summary>
    /// GigFinderArtistDrilldown
    /// </summary>
    public partial class GigFinderArtistDrilldown : Nokia.Media.MusicClient.Pages.GigFinder.GigFinderArtistDrilldownCore {
        
        internal Nokia.Media.MusicClient.Pages.GigFinder.GigFinderArtistDrilldownCore PageRoot;
        
        internal System.Windows.Controls.Grid GigFinderLayoutRoot;
        
        internal System.Windows.Controls.StackPanel TitlePanel;
        
        internal System.Windows.Controls.TextBlock PageTitle;
        
        internal System.Windows.Controls.Grid ContentPanel;
        
        internal System.Windows.Controls.ListBox GigsList;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/GigFinder/GigFinderArtistDrilldown.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.GigFinder.GigFinderArtistDrilldownCore)(this.FindName("PageRoot")));
            this.GigFinderLayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("GigFinderLayoutRoot")));
            this.TitlePanel = ((System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.PageTitle = ((System.Windows.Controls.TextBlock)(this.FindName("PageTitle")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.GigsList = ((System.Windows.Controls.ListBox)(this.FindName("GigsList")));
        }
    }
}
