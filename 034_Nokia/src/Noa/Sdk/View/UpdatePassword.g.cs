// Generated part of the page (what the XAML build step writes): the named elements of UpdatePassword.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class UpdatePassword : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.TextBlock TitleText;
        internal global::System.Windows.Controls.TextBlock EmailLabel;
        internal global::System.Windows.Controls.TextBlock EmailText;
        internal global::System.Windows.Controls.TextBlock PasswordLabel;
        internal global::System.Windows.Controls.PasswordBox PasswordMaskedBox;
        internal global::System.Windows.Controls.Button DoneButton;
        internal global::System.Windows.Controls.HyperlinkButton ForgotPasswordLink;
        internal global::System.Windows.Controls.HyperlinkButton RemoveAccountLink;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/UpdatePassword.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.TitleText = (global::System.Windows.Controls.TextBlock)this.FindName("TitleText");
            this.EmailLabel = (global::System.Windows.Controls.TextBlock)this.FindName("EmailLabel");
            this.EmailText = (global::System.Windows.Controls.TextBlock)this.FindName("EmailText");
            this.PasswordLabel = (global::System.Windows.Controls.TextBlock)this.FindName("PasswordLabel");
            this.PasswordMaskedBox = (global::System.Windows.Controls.PasswordBox)this.FindName("PasswordMaskedBox");
            this.DoneButton = (global::System.Windows.Controls.Button)this.FindName("DoneButton");
            this.ForgotPasswordLink = (global::System.Windows.Controls.HyperlinkButton)this.FindName("ForgotPasswordLink");
            this.RemoveAccountLink = (global::System.Windows.Controls.HyperlinkButton)this.FindName("RemoveAccountLink");
        }
    }
}

#pragma warning restore 1591
