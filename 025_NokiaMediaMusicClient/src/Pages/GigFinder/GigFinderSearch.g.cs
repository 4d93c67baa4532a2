namespace Nokia.Media.MusicClient.Pages.GigFinder {
    
    
    /// <summary>
    /// GigFinderSearch
    /// </summary>
    public partial class GigFinderSearch : Nokia.Media.MusicClient.Pages.GigFinder.GigFinderSearchCore {
        
        internal Nokia.Media.MusicClient.Pages.GigFinder.GigFinderSearchCore PageRoot;
        
        internal System.Windows.Media.Animation.Storyboard InitSearchAnim;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Nokia.Media.MusicClient.UIControls.KeyInvokableTextBox SearchBox;
        
        internal System.Windows.Controls.Button FocusHolder;
        
        internal Microsoft.Phone.Controls.Pivot SearchPivot;
        
        internal Microsoft.Phone.Controls.PivotItem ResultsPivotItem;
        
        internal System.Windows.Controls.ListBox SearchResultsList;
        
        internal Microsoft.Phone.Controls.PivotItem HistoryPivotItem;
        
        internal System.Windows.Controls.ListBox SearchHistoryList;
        
        internal System.Windows.Controls.TextBlock NetworkErrorText;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/GigFinder/GigFinderSearch.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.GigFinder.GigFinderSearchCore)(this.FindName("PageRoot")));
            this.InitSearchAnim = ((System.Windows.Media.Animation.Storyboard)(this.FindName("InitSearchAnim")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.SearchBox = ((Nokia.Media.MusicClient.UIControls.KeyInvokableTextBox)(this.FindName("SearchBox")));
            this.FocusHolder = ((System.Windows.Controls.Button)(this.FindName("FocusHolder")));
            this.SearchPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("SearchPivot")));
            this.ResultsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("ResultsPivotItem")));
            this.SearchResultsList = ((System.Windows.Controls.ListBox)(this.FindName("SearchResultsList")));
            this.HistoryPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("HistoryPivotItem")));
            this.SearchHistoryList = ((System.Windows.Controls.ListBox)(this.FindName("SearchHistoryList")));
            this.NetworkErrorText = ((System.Windows.Controls.TextBlock)(this.FindName("NetworkErrorText")));
        }
    }
}
