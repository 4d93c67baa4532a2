namespace Nokia.Media.MusicClient.Pages.NotificationInbox {
    
    
    /// <summary>
    /// ArtistSelector
    /// </summary>
    public partial class ArtistSelector : Nokia.Media.MusicClient.Pages.NotificationInbox.ArtistSelectorCore {
        
        internal Nokia.Media.MusicClient.Pages.NotificationInbox.ArtistSelectorCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock TitleText;
        
        internal Nokia.Media.MusicClient.UIControls.KeyInvokableTextBox SearchBox;
        
        internal System.Windows.Controls.ItemsControl SuggestionsList;
        
        internal System.Windows.Controls.TextBlock LoadingText;
        
        internal System.Windows.Controls.TextBlock NotAvailableText;
        
        internal System.Windows.Controls.ItemsControl ResultsList;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/NotificationInbox/ArtistSelector.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.NotificationInbox.ArtistSelectorCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitleText = ((System.Windows.Controls.TextBlock)(this.FindName("TitleText")));
            this.SearchBox = ((Nokia.Media.MusicClient.UIControls.KeyInvokableTextBox)(this.FindName("SearchBox")));
            this.SuggestionsList = ((System.Windows.Controls.ItemsControl)(this.FindName("SuggestionsList")));
            this.LoadingText = ((System.Windows.Controls.TextBlock)(this.FindName("LoadingText")));
            this.NotAvailableText = ((System.Windows.Controls.TextBlock)(this.FindName("NotAvailableText")));
            this.ResultsList = ((System.Windows.Controls.ItemsControl)(this.FindName("ResultsList")));
        }
    }
}
