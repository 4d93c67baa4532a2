namespace Nokia.OPE.OpeUI.Views {
    
    
    /// <summary>
    /// AddCardView
    /// </summary>
    public partial class AddCardView : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock AcceptedCardsText;
        
        internal System.Windows.Controls.TextBox CardNumberTextBox;
        
        internal System.Windows.Controls.TextBox CardHolderNameTextBox;
        
        internal System.Windows.Controls.TextBox ExpiryTextBox;
        
        internal System.Windows.Controls.TextBox StartDateTextBox;
        
        internal System.Windows.Controls.TextBox IssueCodeTextBox;
        
        internal System.Windows.Controls.TextBox CscTextBox;
        
        internal System.Windows.Controls.Button CscHelpButton;
        
        internal System.Windows.Controls.TextBox NicknameTextBox;
        
        internal System.Windows.Controls.Button NicknameHelpButton;
        
        internal System.Windows.Controls.RadioButton USAddressInvBtn;
        
        internal System.Windows.Controls.TextBox USZipCodeTxtBox;
        
        internal System.Windows.Controls.TextBox USStreetTextBox;
        
        internal System.Windows.Controls.TextBox USCityTextBox;
        
        internal System.Windows.Controls.TextBox USStateTextBox;
        
        internal System.Windows.Controls.TextBox BrazilCpfTextBox;
        
        internal System.Windows.Controls.Button BrazilEditCpfButton;
        
        internal System.Windows.Controls.TextBox BrazilZipCodeTextBox;
        
        internal System.Windows.Controls.TextBox BrazilStreetTextBox;
        
        internal System.Windows.Controls.Button BrazilEditAddressButton;
        
        internal System.Windows.Controls.TextBlock InlineErrorText;
        
        internal System.Windows.Controls.TextBlock ErrorTextText;
        
        internal System.Windows.Controls.Button SaveButton;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.OPE.OpeUI;component/Views/AddCardView.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.AcceptedCardsText = ((System.Windows.Controls.TextBlock)(this.FindName("AcceptedCardsText")));
            this.CardNumberTextBox = ((System.Windows.Controls.TextBox)(this.FindName("CardNumberTextBox")));
            this.CardHolderNameTextBox = ((System.Windows.Controls.TextBox)(this.FindName("CardHolderNameTextBox")));
            this.ExpiryTextBox = ((System.Windows.Controls.TextBox)(this.FindName("ExpiryTextBox")));
            this.StartDateTextBox = ((System.Windows.Controls.TextBox)(this.FindName("StartDateTextBox")));
            this.IssueCodeTextBox = ((System.Windows.Controls.TextBox)(this.FindName("IssueCodeTextBox")));
            this.CscTextBox = ((System.Windows.Controls.TextBox)(this.FindName("CscTextBox")));
            this.CscHelpButton = ((System.Windows.Controls.Button)(this.FindName("CscHelpButton")));
            this.NicknameTextBox = ((System.Windows.Controls.TextBox)(this.FindName("NicknameTextBox")));
            this.NicknameHelpButton = ((System.Windows.Controls.Button)(this.FindName("NicknameHelpButton")));
            this.USAddressInvBtn = ((System.Windows.Controls.RadioButton)(this.FindName("USAddressInvBtn")));
            this.USZipCodeTxtBox = ((System.Windows.Controls.TextBox)(this.FindName("USZipCodeTxtBox")));
            this.USStreetTextBox = ((System.Windows.Controls.TextBox)(this.FindName("USStreetTextBox")));
            this.USCityTextBox = ((System.Windows.Controls.TextBox)(this.FindName("USCityTextBox")));
            this.USStateTextBox = ((System.Windows.Controls.TextBox)(this.FindName("USStateTextBox")));
            this.BrazilCpfTextBox = ((System.Windows.Controls.TextBox)(this.FindName("BrazilCpfTextBox")));
            this.BrazilEditCpfButton = ((System.Windows.Controls.Button)(this.FindName("BrazilEditCpfButton")));
            this.BrazilZipCodeTextBox = ((System.Windows.Controls.TextBox)(this.FindName("BrazilZipCodeTextBox")));
            this.BrazilStreetTextBox = ((System.Windows.Controls.TextBox)(this.FindName("BrazilStreetTextBox")));
            this.BrazilEditAddressButton = ((System.Windows.Controls.Button)(this.FindName("BrazilEditAddressButton")));
            this.InlineErrorText = ((System.Windows.Controls.TextBlock)(this.FindName("InlineErrorText")));
            this.ErrorTextText = ((System.Windows.Controls.TextBlock)(this.FindName("ErrorTextText")));
            this.SaveButton = ((System.Windows.Controls.Button)(this.FindName("SaveButton")));
        }
    }
}
