// Generated part of the page (what the XAML build step writes): the named elements of LinkAccountPage.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class LinkAccountPage : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.Grid FullContent;
        internal global::System.Windows.Controls.TextBlock HeaderText;
        internal global::System.Windows.Controls.TextBlock IdpConfirmLabel1;
        internal global::System.Windows.Controls.TextBlock IdpConfirmLabel3;
        internal global::System.Windows.Controls.TextBlock PasswordLabel;
        internal global::System.Windows.Controls.PasswordBox PasswordMaskedBox;
        internal global::System.Windows.Controls.TextBox PasswordTextBox;
        internal global::System.Windows.Controls.CheckBox ShowPasswordCheckBox;
        internal global::System.Windows.Controls.HyperlinkButton ForgotPasswordLink;
        internal global::System.Windows.Controls.Canvas overlayCanvasForMessageGrid;
        internal global::System.Windows.Controls.Grid MessageGrid;
        internal global::System.Windows.Controls.TextBlock MessageGridContent;
        internal global::System.Windows.Controls.Button MessageGridYesButton;
        internal global::System.Windows.Controls.Button MessageGridNoButton;
        internal global::System.Windows.Controls.Grid RecoverPasswordHelpGrid;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/LinkAccountPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.FullContent = (global::System.Windows.Controls.Grid)this.FindName("FullContent");
            this.HeaderText = (global::System.Windows.Controls.TextBlock)this.FindName("HeaderText");
            this.IdpConfirmLabel1 = (global::System.Windows.Controls.TextBlock)this.FindName("IdpConfirmLabel1");
            this.IdpConfirmLabel3 = (global::System.Windows.Controls.TextBlock)this.FindName("IdpConfirmLabel3");
            this.PasswordLabel = (global::System.Windows.Controls.TextBlock)this.FindName("PasswordLabel");
            this.PasswordMaskedBox = (global::System.Windows.Controls.PasswordBox)this.FindName("PasswordMaskedBox");
            this.PasswordTextBox = (global::System.Windows.Controls.TextBox)this.FindName("PasswordTextBox");
            this.ShowPasswordCheckBox = (global::System.Windows.Controls.CheckBox)this.FindName("ShowPasswordCheckBox");
            this.ForgotPasswordLink = (global::System.Windows.Controls.HyperlinkButton)this.FindName("ForgotPasswordLink");
            this.overlayCanvasForMessageGrid = (global::System.Windows.Controls.Canvas)this.FindName("overlayCanvasForMessageGrid");
            this.MessageGrid = (global::System.Windows.Controls.Grid)this.FindName("MessageGrid");
            this.MessageGridContent = (global::System.Windows.Controls.TextBlock)this.FindName("MessageGridContent");
            this.MessageGridYesButton = (global::System.Windows.Controls.Button)this.FindName("MessageGridYesButton");
            this.MessageGridNoButton = (global::System.Windows.Controls.Button)this.FindName("MessageGridNoButton");
            this.RecoverPasswordHelpGrid = (global::System.Windows.Controls.Grid)this.FindName("RecoverPasswordHelpGrid");
        }
    }
}

#pragma warning restore 1591
