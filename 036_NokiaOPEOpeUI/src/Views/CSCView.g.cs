namespace Nokia.OPE.OpeUI.Views {
    
    
    /// <summary>
    /// CSCView
    /// </summary>
    public partial class CSCView : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock PageContent1Text;
        
        internal System.Windows.Controls.TextBlock PageContent2Text;
        
        internal System.Windows.Controls.TextBlock PageContent3Text;
        
        internal System.Windows.Controls.TextBox CSCTextBox;
        
        internal System.Windows.Controls.TextBlock CSCHintText;
        
        internal System.Windows.Controls.TextBlock CSCErrorText;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.OPE.OpeUI;component/Views/CSCView.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.PageContent1Text = ((System.Windows.Controls.TextBlock)(this.FindName("PageContent1Text")));
            this.PageContent2Text = ((System.Windows.Controls.TextBlock)(this.FindName("PageContent2Text")));
            this.PageContent3Text = ((System.Windows.Controls.TextBlock)(this.FindName("PageContent3Text")));
            this.CSCTextBox = ((System.Windows.Controls.TextBox)(this.FindName("CSCTextBox")));
            this.CSCHintText = ((System.Windows.Controls.TextBlock)(this.FindName("CSCHintText")));
            this.CSCErrorText = ((System.Windows.Controls.TextBlock)(this.FindName("CSCErrorText")));
        }
    }
}
