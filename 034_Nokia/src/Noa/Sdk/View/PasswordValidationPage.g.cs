// Generated part of the page (what the XAML build step writes): the named elements of PasswordValidationPage.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class PasswordValidationPage : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.TextBlock UserNameText;
        internal global::System.Windows.Controls.TextBlock PasswordLabel;
        internal global::System.Windows.Controls.PasswordBox PasswordMaskedBox;
        internal global::System.Windows.Controls.Button DoneButton;
        internal global::System.Windows.Controls.HyperlinkButton ForgotPasswordLink;
        internal global::System.Windows.Controls.HyperlinkButton UseAnotherAccountLink;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/PasswordValidationPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.UserNameText = (global::System.Windows.Controls.TextBlock)this.FindName("UserNameText");
            this.PasswordLabel = (global::System.Windows.Controls.TextBlock)this.FindName("PasswordLabel");
            this.PasswordMaskedBox = (global::System.Windows.Controls.PasswordBox)this.FindName("PasswordMaskedBox");
            this.DoneButton = (global::System.Windows.Controls.Button)this.FindName("DoneButton");
            this.ForgotPasswordLink = (global::System.Windows.Controls.HyperlinkButton)this.FindName("ForgotPasswordLink");
            this.UseAnotherAccountLink = (global::System.Windows.Controls.HyperlinkButton)this.FindName("UseAnotherAccountLink");
        }
    }
}

#pragma warning restore 1591
