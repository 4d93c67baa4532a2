namespace Nokia.OPE.OpeUI.Views {
    
    
    /// <summary>
    /// OBCheckoutView
    /// </summary>
    public partial class OBCheckoutView : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock PageTitleText;
        
        internal System.Windows.Controls.TextBlock ProductText;
        
        internal System.Windows.Controls.TextBlock LoadingText;
        
        internal System.Windows.Controls.Button PayButton;
        
        internal System.Windows.Controls.TextBlock ErrorTitleText;
        
        internal System.Windows.Controls.TextBlock ErrorTextText;
        
        internal System.Windows.Controls.Button TryAgainButton;
        
        internal System.Windows.Controls.Button CloseButton;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.OPE.OpeUI;component/Views/OBCheckoutView.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.PageTitleText = ((System.Windows.Controls.TextBlock)(this.FindName("PageTitleText")));
            this.ProductText = ((System.Windows.Controls.TextBlock)(this.FindName("ProductText")));
            this.LoadingText = ((System.Windows.Controls.TextBlock)(this.FindName("LoadingText")));
            this.PayButton = ((System.Windows.Controls.Button)(this.FindName("PayButton")));
            this.ErrorTitleText = ((System.Windows.Controls.TextBlock)(this.FindName("ErrorTitleText")));
            this.ErrorTextText = ((System.Windows.Controls.TextBlock)(this.FindName("ErrorTextText")));
            this.TryAgainButton = ((System.Windows.Controls.Button)(this.FindName("TryAgainButton")));
            this.CloseButton = ((System.Windows.Controls.Button)(this.FindName("CloseButton")));
        }
    }
}
