namespace Nokia.Media.MusicClient.UIControls {
    
    
    /// <summary>
    /// ProductViewPurchaseBar
    /// </summary>
    [CoverageExcludeAttribute()]
    public partial class ProductViewPurchaseBar : System.Windows.Controls.UserControl {
        
        internal System.Windows.Media.Animation.Storyboard ShowAnim;
        
        internal System.Windows.Media.Animation.Storyboard HideAnim;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Media.MusicClient;component/UIControls/ProductViewPurchaseBar.xaml", System.UriKind.Relative));
            this.ShowAnim = ((System.Windows.Media.Animation.Storyboard)(this.FindName("ShowAnim")));
            this.HideAnim = ((System.Windows.Media.Animation.Storyboard)(this.FindName("HideAnim")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
        }
    }
}
