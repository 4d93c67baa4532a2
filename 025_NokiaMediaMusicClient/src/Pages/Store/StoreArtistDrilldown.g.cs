namespace Nokia.Media.MusicClient.Pages.Store {
    
    
    /// <summary>
    /// StoreArtistDrilldown
    /// </summary>
    public partial class StoreArtistDrilldown : Nokia.Media.MusicClient.Pages.Store.StoreArtistDrilldownCore {
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Store/StoreArtistDrilldown.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
        }
    }
}
