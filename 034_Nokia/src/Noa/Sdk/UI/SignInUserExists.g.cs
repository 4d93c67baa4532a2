// Generated part of the page (what the XAML build step writes): the named elements of SignInUserExists.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.UI
{
    partial class SignInUserExists : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.StackPanel TitleGrid;
        internal global::System.Windows.Controls.TextBlock NokiaAccountTitle2;
        internal global::System.Windows.Controls.StackPanel contentPanel;
        internal global::System.Windows.Controls.TextBlock textBlock1;
        internal global::System.Windows.Controls.TextBox email;
        internal global::System.Windows.Controls.TextBlock textBlock2;
        internal global::System.Windows.Controls.TextBox PasswordTextBox;
        internal global::System.Windows.Controls.PasswordBox PasswordMaskedBox;
        internal global::System.Windows.Controls.HyperlinkButton ForgotPasswordLink;
        internal global::System.Windows.Controls.CheckBox ShowPasswordCheckBox;
        internal global::System.Windows.Controls.Canvas buttonCanvas;
        internal global::System.Windows.Controls.Button PreviousButton;
        internal global::System.Windows.Controls.Button SignInButton;
        internal global::System.Windows.Controls.Canvas overlayCanvas;
        internal global::System.Windows.Controls.TextBlock PleaseWait;
        internal global::System.Windows.Controls.ProgressBar MiddleProgressBar;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/UI/SignInUserExists.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
            this.NokiaAccountTitle2 = (global::System.Windows.Controls.TextBlock)this.FindName("NokiaAccountTitle2");
            this.contentPanel = (global::System.Windows.Controls.StackPanel)this.FindName("contentPanel");
            this.textBlock1 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock1");
            this.email = (global::System.Windows.Controls.TextBox)this.FindName("email");
            this.textBlock2 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock2");
            this.PasswordTextBox = (global::System.Windows.Controls.TextBox)this.FindName("PasswordTextBox");
            this.PasswordMaskedBox = (global::System.Windows.Controls.PasswordBox)this.FindName("PasswordMaskedBox");
            this.ForgotPasswordLink = (global::System.Windows.Controls.HyperlinkButton)this.FindName("ForgotPasswordLink");
            this.ShowPasswordCheckBox = (global::System.Windows.Controls.CheckBox)this.FindName("ShowPasswordCheckBox");
            this.buttonCanvas = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas");
            this.PreviousButton = (global::System.Windows.Controls.Button)this.FindName("PreviousButton");
            this.SignInButton = (global::System.Windows.Controls.Button)this.FindName("SignInButton");
            this.overlayCanvas = (global::System.Windows.Controls.Canvas)this.FindName("overlayCanvas");
            this.PleaseWait = (global::System.Windows.Controls.TextBlock)this.FindName("PleaseWait");
            this.MiddleProgressBar = (global::System.Windows.Controls.ProgressBar)this.FindName("MiddleProgressBar");
        }
    }
}

#pragma warning restore 1591
