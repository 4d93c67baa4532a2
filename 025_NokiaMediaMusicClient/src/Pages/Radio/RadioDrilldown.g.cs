namespace Nokia.Media.MusicClient.Pages.Radio {
    
    
    /// <summary>
    /// RadioDrilldown
    /// </summary>
    public partial class RadioDrilldown : Nokia.Media.MusicClient.Pages.Radio.RadioDrilldownCore {
        
        internal Nokia.Media.MusicClient.Pages.Radio.RadioDrilldownCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock GroupName;
        
        internal System.Windows.Controls.TextBlock LoadingText;
        
        internal System.Windows.Controls.ItemsControl MixesList;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Radio/RadioDrilldown.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Radio.RadioDrilldownCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.GroupName = ((System.Windows.Controls.TextBlock)(this.FindName("GroupName")));
            this.LoadingText = ((System.Windows.Controls.TextBlock)(this.FindName("LoadingText")));
            this.MixesList = ((System.Windows.Controls.ItemsControl)(this.FindName("MixesList")));
        }
    }
}
