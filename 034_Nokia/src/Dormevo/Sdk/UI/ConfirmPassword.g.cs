// Generated part of the page (what the XAML build step writes): the named elements of ConfirmPassword.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Dormevo.Sdk.UI
{
    partial class ConfirmPassword : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.Grid FullContent;
        internal global::System.Windows.Controls.StackPanel TitleGrid;
        internal global::System.Windows.Controls.TextBlock ThankyouTitle2;
        internal global::System.Windows.Controls.TextBlock textBlock5;
        internal global::System.Windows.Controls.TextBlock SignedInAs;
        internal global::System.Windows.Controls.TextBlock textBlock2;
        internal global::System.Windows.Controls.TextBox Passwordtext;
        internal global::System.Windows.Controls.PasswordBox password;
        internal global::System.Windows.Controls.HyperlinkButton ForgotPasswordLink;
        internal global::System.Windows.Controls.CheckBox passwordCheckBox;
        internal global::System.Windows.Controls.Canvas buttonCanvas;
        internal global::System.Windows.Controls.Button CancelButton;
        internal global::System.Windows.Controls.Button SignInButton;
        internal global::System.Windows.Controls.Canvas overlayCanvas;
        internal global::System.Windows.Controls.TextBlock PleaseWait;
        internal global::System.Windows.Controls.ProgressBar SignInProgressBar;
        internal global::System.Windows.Controls.Grid InvalidPassword;
        internal global::System.Windows.Controls.Grid TitleGrid3;
        internal global::System.Windows.Controls.TextBlock ThankyouTitle3;
        internal global::System.Windows.Controls.TextBlock textBlock4;
        internal global::System.Windows.Controls.Canvas buttonCanvas2;
        internal global::System.Windows.Controls.Button OkButton2;

        private bool _contentLoaded;

        /// <summary>InitializeComponent</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Dormevo.Sdk;component/UI/ConfirmPassword.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.FullContent = (global::System.Windows.Controls.Grid)this.FindName("FullContent");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
            this.ThankyouTitle2 = (global::System.Windows.Controls.TextBlock)this.FindName("ThankyouTitle2");
            this.textBlock5 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock5");
            this.SignedInAs = (global::System.Windows.Controls.TextBlock)this.FindName("SignedInAs");
            this.textBlock2 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock2");
            this.Passwordtext = (global::System.Windows.Controls.TextBox)this.FindName("Passwordtext");
            this.password = (global::System.Windows.Controls.PasswordBox)this.FindName("password");
            this.ForgotPasswordLink = (global::System.Windows.Controls.HyperlinkButton)this.FindName("ForgotPasswordLink");
            this.passwordCheckBox = (global::System.Windows.Controls.CheckBox)this.FindName("passwordCheckBox");
            this.buttonCanvas = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas");
            this.CancelButton = (global::System.Windows.Controls.Button)this.FindName("CancelButton");
            this.SignInButton = (global::System.Windows.Controls.Button)this.FindName("SignInButton");
            this.overlayCanvas = (global::System.Windows.Controls.Canvas)this.FindName("overlayCanvas");
            this.PleaseWait = (global::System.Windows.Controls.TextBlock)this.FindName("PleaseWait");
            this.SignInProgressBar = (global::System.Windows.Controls.ProgressBar)this.FindName("SignInProgressBar");
            this.InvalidPassword = (global::System.Windows.Controls.Grid)this.FindName("InvalidPassword");
            this.TitleGrid3 = (global::System.Windows.Controls.Grid)this.FindName("TitleGrid3");
            this.ThankyouTitle3 = (global::System.Windows.Controls.TextBlock)this.FindName("ThankyouTitle3");
            this.textBlock4 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock4");
            this.buttonCanvas2 = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas2");
            this.OkButton2 = (global::System.Windows.Controls.Button)this.FindName("OkButton2");
        }
    }
}

#pragma warning restore 1591
