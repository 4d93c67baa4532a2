namespace Nokia.Media.MusicClient.Pages.PlayerHistory {
    
    
    /// <summary>
    /// PlayerHistory
    /// </summary>
    public partial class PlayerHistory : Nokia.Media.MusicClient.Pages.PlayerHistory.PlayerHistoryCore {
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/PlayerHistory/PlayerHistory.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
        }
    }
}
