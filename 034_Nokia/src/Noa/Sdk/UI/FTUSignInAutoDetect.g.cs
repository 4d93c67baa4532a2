#pragma warning disable 108
#pragma warning disable 114
namespace Nokia.Noa.Sdk.UI {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Windows", "4.0.0.0")]
    internal partial class FTUSignInAutoDetect : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.ScrollViewer scrollViewer;
        
        internal System.Windows.Controls.StackPanel TitleGrid;
        
        internal System.Windows.Controls.TextBlock AutoDetectBlock;
        
        internal System.Windows.Controls.TextBlock FavoriteServices;
        
        internal System.Windows.Controls.TextBlock textBlock1;
        
        internal System.Windows.Controls.TextBox textBox1;
        
        internal System.Windows.Controls.PasswordBox password;
        
        internal System.Windows.Controls.HyperlinkButton ForgotPasswordLink;
        
        internal System.Windows.Controls.CheckBox checkBox;
        
        internal System.Windows.Controls.HyperlinkButton imnotLink;
        
        internal System.Windows.Controls.Canvas buttonCanvas;
        
        internal System.Windows.Controls.Button LaterButton;
        
        internal System.Windows.Controls.Button CancelButton;
        
        internal System.Windows.Controls.Button SignInButton;
        
        internal System.Windows.Controls.Canvas overlayCanvas;
        
        internal System.Windows.Controls.TextBlock PleaseWait;
        
        internal System.Windows.Controls.ProgressBar MiddleProgressBar;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Windows", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/UI/FTUSignInAutoDetect.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.scrollViewer = ((System.Windows.Controls.ScrollViewer)(this.FindName("scrollViewer")));
            this.TitleGrid = ((System.Windows.Controls.StackPanel)(this.FindName("TitleGrid")));
            this.AutoDetectBlock = ((System.Windows.Controls.TextBlock)(this.FindName("AutoDetectBlock")));
            this.FavoriteServices = ((System.Windows.Controls.TextBlock)(this.FindName("FavoriteServices")));
            this.textBlock1 = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock1")));
            this.textBox1 = ((System.Windows.Controls.TextBox)(this.FindName("textBox1")));
            this.password = ((System.Windows.Controls.PasswordBox)(this.FindName("password")));
            this.ForgotPasswordLink = ((System.Windows.Controls.HyperlinkButton)(this.FindName("ForgotPasswordLink")));
            this.checkBox = ((System.Windows.Controls.CheckBox)(this.FindName("checkBox")));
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
