namespace Nokia.Media.MusicClient.Pages.Radio {
    
    
    /// <summary>
    /// RadioMixes
    /// </summary>
    public partial class RadioMixes : Nokia.Media.MusicClient.Pages.Radio.RadioMixesCore {
        
        internal Nokia.Media.MusicClient.Pages.Radio.RadioMixesCore PageRoot;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Microsoft.Phone.Controls.Pivot MixesPivot;
        
        internal Microsoft.Phone.Controls.PivotItem FeaturedPivotItem;
        
        internal System.Windows.Controls.ItemsControl FeaturedMixesList;
        
        internal Microsoft.Phone.Controls.PivotItem CategoriesPivotItem;
        
        internal System.Windows.Controls.ItemsControl CategoriesList;
        
        internal Microsoft.Phone.Controls.PivotItem GenresPivotItem;
        
        internal System.Windows.Controls.ItemsControl GenresList;
        
        internal System.Windows.Controls.TextBlock LoadingText;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/Pages/Radio/RadioMixes.xaml", System.UriKind.Relative));
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Radio.RadioMixesCore)(this.FindName("PageRoot")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.MixesPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("MixesPivot")));
            this.FeaturedPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("FeaturedPivotItem")));
            this.FeaturedMixesList = ((System.Windows.Controls.ItemsControl)(this.FindName("FeaturedMixesList")));
            this.CategoriesPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("CategoriesPivotItem")));
            this.CategoriesList = ((System.Windows.Controls.ItemsControl)(this.FindName("CategoriesList")));
            this.GenresPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("GenresPivotItem")));
            this.GenresList = ((System.Windows.Controls.ItemsControl)(this.FindName("GenresList")));
            this.LoadingText = ((System.Windows.Controls.TextBlock)(this.FindName("LoadingText")));
            this.NetworkErrorText = ((System.Windows.Controls.TextBlock)(this.FindName("NetworkErrorText")));
        }
    }
}
