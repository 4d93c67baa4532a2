namespace Nokia.Media.MusicClient.Pages.Store {
    
    
    /// <summary>
    /// StoreProductDrilldown
    /// </summary>
    public partial class StoreProductDrilldown : Nokia.Media.MusicClient.Pages.Store.StoreProductDrilldownCore {
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Store/StoreProductDrilldown.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
        }
    }
}
