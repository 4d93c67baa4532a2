namespace Nokia.Media.MusicClient.Pages.FTU {
    
    
    /// <summary>
    /// FTUSelectMix
    /// </summary>
    public partial class FTUSelectMix : Nokia.Media.MusicClient.Pages.FTU.FTUSelectMixCore {
        
        internal Nokia.Media.MusicClient.Pages.FTU.FTUSelectMixCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock TitleText;
        
        internal System.Windows.Controls.TextBlock LoadingText;
        
        internal System.Windows.Controls.ItemsControl MixesList;
        
        internal System.Windows.Controls.Button LaterButton;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/FTU/FTUSelectMix.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.FTU.FTUSelectMixCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitleText = ((System.Windows.Controls.TextBlock)(this.FindName("TitleText")));
            this.LoadingText = ((System.Windows.Controls.TextBlock)(this.FindName("LoadingText")));
            this.MixesList = ((System.Windows.Controls.ItemsControl)(this.FindName("MixesList")));
            this.LaterButton = ((System.Windows.Controls.Button)(this.FindName("LaterButton")));
        }
    }
}
