namespace Nokia.Media.MusicClient.Pages.GigFinder {
    
    
    /// <summary>
    /// GigFinderEventDrilldown
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class GigFinderEventDrilldown : Nokia.Media.MusicClient.Pages.GigFinder.GigFinderEventDrilldownCore {
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/GigFinder/GigFinderEventDrilldown.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
        }
    }
}
