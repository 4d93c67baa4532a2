namespace Nokia.Media.MusicClient.Pages.Share {
    
    
    /// <summary>
    /// Share
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class Share : Nokia.Media.MusicClient.Pages.Share.ShareCore {
        
        internal Nokia.Media.MusicClient.Pages.Share.ShareCore PageRoot;
        
        internal System.Windows.Controls.StackPanel LayoutRoot;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Share/Share.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Share.ShareCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.StackPanel)(this.FindName("LayoutRoot")));
        }
    }
}
