namespace Nokia.Media.MusicClient.Pages.Store {
    
    
    /// <summary>
    /// StoreProductDrilldown
    /// </summary>
    public partial class StoreProductDrilldown : Nokia.Media.MusicClient.Pages.Store.StoreProductDrilldownCore {
        
        internal Nokia.Media.MusicClient.Pages.Store.StoreProductDrilldownCore PageRoot;
        
        internal System.Windows.Media.Animation.Storyboard BindingDelay;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.MediaElement ClipPlayer;
        
        internal Microsoft.Phone.Controls.Pivot ProductDrilldownPivot;
        
        internal Microsoft.Phone.Controls.PivotItem ProductPivotItem;
        
        internal System.Windows.Controls.TextBlock ProductTitle;
        
        internal System.Windows.Controls.TextBlock ProductArtist;
        
        internal System.Windows.Controls.TextBlock ProductPrice;
        
        internal System.Windows.Controls.Button BuyButton;
        
        internal System.Windows.Controls.Button PlayClipButton;
        
        internal System.Windows.Controls.ListBox SongsListBox;
        
        internal Nokia.Media.MusicClient.UIControls.ProductViewPurchaseBar PurchaseBar;
        
        internal Microsoft.Phone.Controls.PivotItem CollaboratorsPivotItem;
        
        internal System.Windows.Controls.ListBox CollaboratorsListBox;
        
        internal Microsoft.Phone.Controls.PivotItem RecommendationsPivotItem;
        
        internal System.Windows.Controls.ListBox RecommendedAlbumsListBox;
        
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
            this.PageRoot = ((Nokia.Media.MusicClient.Pages.Store.StoreProductDrilldownCore)(this.FindName("PageRoot")));
            this.BindingDelay = ((System.Windows.Media.Animation.Storyboard)(this.FindName("BindingDelay")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.ClipPlayer = ((System.Windows.Controls.MediaElement)(this.FindName("ClipPlayer")));
            this.ProductDrilldownPivot = ((Microsoft.Phone.Controls.Pivot)(this.FindName("ProductDrilldownPivot")));
            this.ProductPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("ProductPivotItem")));
            this.ProductTitle = ((System.Windows.Controls.TextBlock)(this.FindName("ProductTitle")));
            this.ProductArtist = ((System.Windows.Controls.TextBlock)(this.FindName("ProductArtist")));
            this.ProductPrice = ((System.Windows.Controls.TextBlock)(this.FindName("ProductPrice")));
            this.BuyButton = ((System.Windows.Controls.Button)(this.FindName("BuyButton")));
            this.PlayClipButton = ((System.Windows.Controls.Button)(this.FindName("PlayClipButton")));
            this.SongsListBox = ((System.Windows.Controls.ListBox)(this.FindName("SongsListBox")));
            this.PurchaseBar = ((Nokia.Media.MusicClient.UIControls.ProductViewPurchaseBar)(this.FindName("PurchaseBar")));
            this.CollaboratorsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("CollaboratorsPivotItem")));
            this.CollaboratorsListBox = ((System.Windows.Controls.ListBox)(this.FindName("CollaboratorsListBox")));
            this.RecommendationsPivotItem = ((Microsoft.Phone.Controls.PivotItem)(this.FindName("RecommendationsPivotItem")));
            this.RecommendedAlbumsListBox = ((System.Windows.Controls.ListBox)(this.FindName("RecommendedAlbumsListBox")));
        }
    }
}
