// Generated part of the page (what the XAML build step writes): the named elements of SignInNormal.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class SignInNormal : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.TextBlock HeaderText;
        internal global::System.Windows.Controls.TextBlock UserNameLabel;
        internal global::System.Windows.Controls.TextBox UserNameTextBox;
        internal global::System.Windows.Controls.TextBlock PasswordLabel;
        internal global::System.Windows.Controls.PasswordBox PasswordMaskedBox;
        internal global::System.Windows.Controls.TextBox PasswordTextBox;
        internal global::System.Windows.Controls.CheckBox ShowPasswordCheckBox;
        internal global::System.Windows.Controls.Button SignInButton;
        internal global::System.Windows.Controls.HyperlinkButton ForgotPasswordLink;
        internal global::System.Windows.Controls.HyperlinkButton CreateAccountLink;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/SignInNormal.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.HeaderText = (global::System.Windows.Controls.TextBlock)this.FindName("HeaderText");
            this.UserNameLabel = (global::System.Windows.Controls.TextBlock)this.FindName("UserNameLabel");
            this.UserNameTextBox = (global::System.Windows.Controls.TextBox)this.FindName("UserNameTextBox");
            this.PasswordLabel = (global::System.Windows.Controls.TextBlock)this.FindName("PasswordLabel");
            this.PasswordMaskedBox = (global::System.Windows.Controls.PasswordBox)this.FindName("PasswordMaskedBox");
            this.PasswordTextBox = (global::System.Windows.Controls.TextBox)this.FindName("PasswordTextBox");
            this.ShowPasswordCheckBox = (global::System.Windows.Controls.CheckBox)this.FindName("ShowPasswordCheckBox");
            this.SignInButton = (global::System.Windows.Controls.Button)this.FindName("SignInButton");
            this.ForgotPasswordLink = (global::System.Windows.Controls.HyperlinkButton)this.FindName("ForgotPasswordLink");
            this.CreateAccountLink = (global::System.Windows.Controls.HyperlinkButton)this.FindName("CreateAccountLink");
        }
    }
}

#pragma warning restore 1591
