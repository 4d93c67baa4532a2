#pragma warning disable 1591

namespace Nokia.Dormevo.Sdk.UI {
    
    
    /// <summary>
    /// SignInNormal
    /// </summary>
    internal partial class SignInNormal : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.ScrollViewer scrollViewer;
        
        internal System.Windows.Controls.StackPanel TitleGrid;
        
        internal System.Windows.Controls.TextBox Email;
        
        internal System.Windows.Controls.TextBox PasswordTextBox;
        
        internal System.Windows.Controls.PasswordBox PasswordMaskedBox;
        
        internal System.Windows.Controls.HyperlinkButton ForgotPasswordLink;
        
        internal System.Windows.Controls.CheckBox ShowPasswordCheckBox;
        
        internal System.Windows.Controls.HyperlinkButton CreateAccountLink;
        
        internal System.Windows.Controls.Canvas buttonCanvas;
        
        internal System.Windows.Controls.Button LaterButton;
        
        internal System.Windows.Controls.Button CancelButton;
        
        internal System.Windows.Controls.Button SignInButton;
        
        internal System.Windows.Controls.Canvas overlayCanvas;
        
        internal System.Windows.Controls.TextBlock PleaseWait;
        
        internal System.Windows.Controls.ProgressBar RegistrationProgressBar;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Dormevo.Sdk;component/UI/SignInNormal.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.scrollViewer = ((System.Windows.Controls.ScrollViewer)(this.FindName("scrollViewer")));
            this.TitleGrid = ((System.Windows.Controls.StackPanel)(this.FindName("TitleGrid")));
            this.Email = ((System.Windows.Controls.TextBox)(this.FindName("Email")));
            this.PasswordTextBox = ((System.Windows.Controls.TextBox)(this.FindName("PasswordTextBox")));
            this.PasswordMaskedBox = ((System.Windows.Controls.PasswordBox)(this.FindName("PasswordMaskedBox")));
            this.ForgotPasswordLink = ((System.Windows.Controls.HyperlinkButton)(this.FindName("ForgotPasswordLink")));
            this.ShowPasswordCheckBox = ((System.Windows.Controls.CheckBox)(this.FindName("ShowPasswordCheckBox")));
            this.CreateAccountLink = ((System.Windows.Controls.HyperlinkButton)(this.FindName("CreateAccountLink")));
            this.buttonCanvas = ((System.Windows.Controls.Canvas)(this.FindName("buttonCanvas")));
            this.LaterButton = ((System.Windows.Controls.Button)(this.FindName("LaterButton")));
            this.CancelButton = ((System.Windows.Controls.Button)(this.FindName("CancelButton")));
            this.SignInButton = ((System.Windows.Controls.Button)(this.FindName("SignInButton")));
            this.overlayCanvas = ((System.Windows.Controls.Canvas)(this.FindName("overlayCanvas")));
            this.PleaseWait = ((System.Windows.Controls.TextBlock)(this.FindName("PleaseWait")));
            this.RegistrationProgressBar = ((System.Windows.Controls.ProgressBar)(this.FindName("RegistrationProgressBar")));
        }
    }
}

#pragma warning restore 1591
