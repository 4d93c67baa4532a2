namespace Nokia.Media.MusicClient.Pages.Store {
    
    
    /// <summary>
    /// StoreGenreDrilldownMain
    /// </summary>
    public partial class StoreGenreDrilldownMain : Nokia.Media.MusicClient.Pages.Store.StoreGenreDrilldownMainCore {
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Store/StoreGenreDrilldown.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
        }
    }
}
