#pragma warning disable 1591
using Nokia.Dormevo.Sdk.UI;

namespace Nokia.Noa.Sdk.UI {
    
    
    /// <summary>
    /// SignInAutoDetect
    /// </summary>
    internal partial class SignInAutoDetect : System.Windows.Controls.UserControl, INavigation {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.ScrollViewer scrollViewer;
        
        internal System.Windows.Controls.StackPanel TitleGrid;
        
        internal System.Windows.Controls.TextBlock AutoDetectBlock;
        
        internal System.Windows.Controls.TextBlock FavoriteServices;
        
        internal System.Windows.Controls.TextBlock textBlock1;
        
        internal System.Windows.Controls.TextBox PasswordTextBox;
        
        internal System.Windows.Controls.PasswordBox PasswordMaskedBox;
        
        internal System.Windows.Controls.HyperlinkButton ForgotPasswordLink;
        
        internal System.Windows.Controls.CheckBox ShowPasswordCheckBox;
        
        internal System.Windows.Controls.HyperlinkButton imnotLink;
        
        internal System.Windows.Controls.Canvas buttonCanvas;
        
        internal System.Windows.Controls.Button LaterButton;
        
        internal System.Windows.Controls.Button CancelButton;
        
        internal System.Windows.Controls.Button SignInButton;
        
        internal System.Windows.Controls.Canvas overlayCanvas;
        
        internal System.Windows.Controls.TextBlock PleaseWait;
        
        internal System.Windows.Controls.ProgressBar MiddleProgressBar;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Windows.Build.Tasks", "10.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/UI/SignInAutoDetect.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.scrollViewer = ((System.Windows.Controls.ScrollViewer)(this.FindName("scrollViewer")));
            this.TitleGrid = ((System.Windows.Controls.StackPanel)(this.FindName("TitleGrid")));
            this.AutoDetectBlock = ((System.Windows.Controls.TextBlock)(this.FindName("AutoDetectBlock")));
            this.FavoriteServices = ((System.Windows.Controls.TextBlock)(this.FindName("FavoriteServices")));
            this.textBlock1 = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock1")));
            this.PasswordTextBox = ((System.Windows.Controls.TextBox)(this.FindName("PasswordTextBox")));
            this.PasswordMaskedBox = ((System.Windows.Controls.PasswordBox)(this.FindName("PasswordMaskedBox")));
            this.ForgotPasswordLink = ((System.Windows.Controls.HyperlinkButton)(this.FindName("ForgotPasswordLink")));
            this.ShowPasswordCheckBox = ((System.Windows.Controls.CheckBox)(this.FindName("ShowPasswordCheckBox")));
            this.imnotLink = ((System.Windows.Controls.HyperlinkButton)(this.FindName("imnotLink")));
            this.buttonCanvas = ((System.Windows.Controls.Canvas)(this.FindName("buttonCanvas")));
            this.LaterButton = ((System.Windows.Controls.Button)(this.FindName("LaterButton")));
            this.CancelButton = ((System.Windows.Controls.Button)(this.FindName("CancelButton")));
            this.SignInButton = ((System.Windows.Controls.Button)(this.FindName("SignInButton")));
            this.overlayCanvas = ((System.Windows.Controls.Canvas)(this.FindName("overlayCanvas")));
            this.PleaseWait = ((System.Windows.Controls.TextBlock)(this.FindName("PleaseWait")));
            this.MiddleProgressBar = ((System.Windows.Controls.ProgressBar)(this.FindName("MiddleProgressBar")));
        }
    }
}

#pragma warning restore 1591
