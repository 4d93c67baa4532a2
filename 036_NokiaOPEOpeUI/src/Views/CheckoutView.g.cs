namespace Nokia.OPE.OpeUI.Views {
    
    
    /// <summary>
    /// CheckoutView
    /// </summary>
    public partial class CheckoutView : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock PageTitleText;
        
        internal System.Windows.Controls.TextBlock ProductText;
        
        internal System.Windows.Controls.TextBlock LoadingText;
        
        internal System.Windows.Controls.ListBox InstrumentList;
        
        internal System.Windows.Controls.Button PayButton;
        
        internal System.Windows.Controls.Button AddCardButton;
        
        internal System.Windows.Controls.TextBlock ErrorTitleText;
        
        internal System.Windows.Controls.TextBlock ErrorTextText;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.OPE.OpeUI;component/Views/CheckoutView.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.PageTitleText = ((System.Windows.Controls.TextBlock)(this.FindName("PageTitleText")));
            this.ProductText = ((System.Windows.Controls.TextBlock)(this.FindName("ProductText")));
            this.LoadingText = ((System.Windows.Controls.TextBlock)(this.FindName("LoadingText")));
            this.InstrumentList = ((System.Windows.Controls.ListBox)(this.FindName("InstrumentList")));
            this.PayButton = ((System.Windows.Controls.Button)(this.FindName("PayButton")));
            this.AddCardButton = ((System.Windows.Controls.Button)(this.FindName("AddCardButton")));
            this.ErrorTitleText = ((System.Windows.Controls.TextBlock)(this.FindName("ErrorTitleText")));
            this.ErrorTextText = ((System.Windows.Controls.TextBlock)(this.FindName("ErrorTextText")));
        }
    }
}
