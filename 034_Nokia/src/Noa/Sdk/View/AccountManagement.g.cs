// Generated part of the page (what the XAML build step writes): the named elements of AccountManagement.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class AccountManagement : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.Grid FullContent;
        internal global::System.Windows.Controls.StackPanel TitleGrid;
        internal global::System.Windows.Controls.TextBlock SettingHeader;
        internal global::System.Windows.Controls.TextBlock AccountName;
        internal global::System.Windows.Controls.TextBox NokiaAccount;
        internal global::System.Windows.Controls.TextBlock EmailOrUsernameLabel;
        internal global::System.Windows.Controls.TextBox Email;
        internal global::System.Windows.Controls.TextBlock NokiaPasswordLabel;
        internal global::System.Windows.Controls.TextBox PasswordTextBox;
        internal global::System.Windows.Controls.PasswordBox PasswordMaskedBox;
        internal global::System.Windows.Controls.CheckBox ShowPasswordCheckBox;
        internal global::System.Windows.Controls.TextBlock LinkedAccountLabel;
        internal global::System.Windows.Controls.TextBox IdpName;
        internal global::System.Windows.Controls.StackPanel StackPanelLinks;
        internal global::System.Windows.Controls.TextBlock NokiaAccountSettings;
        internal global::System.Windows.Controls.RichTextBox RichText3;
        internal global::System.Windows.Documents.Hyperlink BrowserURL;
        internal global::System.Windows.Controls.RichTextBox RichText2;
        internal global::System.Windows.Documents.Run TOSLink;
        internal global::System.Windows.Controls.Grid DeleteAccountGrid;
        internal global::System.Windows.Controls.TextBlock DeleteAccountTitle;
        internal global::System.Windows.Controls.TextBlock DeleteAccountText;
        internal global::System.Windows.Controls.Canvas buttonCanvas1;
        internal global::System.Windows.Controls.Button DeleteCancelButton;
        internal global::System.Windows.Controls.Button DeleteButton;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/AccountManagement.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.FullContent = (global::System.Windows.Controls.Grid)this.FindName("FullContent");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
            this.SettingHeader = (global::System.Windows.Controls.TextBlock)this.FindName("SettingHeader");
            this.AccountName = (global::System.Windows.Controls.TextBlock)this.FindName("AccountName");
            this.NokiaAccount = (global::System.Windows.Controls.TextBox)this.FindName("NokiaAccount");
            this.EmailOrUsernameLabel = (global::System.Windows.Controls.TextBlock)this.FindName("EmailOrUsernameLabel");
            this.Email = (global::System.Windows.Controls.TextBox)this.FindName("Email");
            this.NokiaPasswordLabel = (global::System.Windows.Controls.TextBlock)this.FindName("NokiaPasswordLabel");
            this.PasswordTextBox = (global::System.Windows.Controls.TextBox)this.FindName("PasswordTextBox");
            this.PasswordMaskedBox = (global::System.Windows.Controls.PasswordBox)this.FindName("PasswordMaskedBox");
            this.ShowPasswordCheckBox = (global::System.Windows.Controls.CheckBox)this.FindName("ShowPasswordCheckBox");
            this.LinkedAccountLabel = (global::System.Windows.Controls.TextBlock)this.FindName("LinkedAccountLabel");
            this.IdpName = (global::System.Windows.Controls.TextBox)this.FindName("IdpName");
            this.StackPanelLinks = (global::System.Windows.Controls.StackPanel)this.FindName("StackPanelLinks");
            this.NokiaAccountSettings = (global::System.Windows.Controls.TextBlock)this.FindName("NokiaAccountSettings");
            this.RichText3 = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText3");
            this.BrowserURL = (global::System.Windows.Documents.Hyperlink)this.FindName("BrowserURL");
            this.RichText2 = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText2");
            this.TOSLink = (global::System.Windows.Documents.Run)this.FindName("TOSLink");
            this.DeleteAccountGrid = (global::System.Windows.Controls.Grid)this.FindName("DeleteAccountGrid");
            this.DeleteAccountTitle = (global::System.Windows.Controls.TextBlock)this.FindName("DeleteAccountTitle");
            this.DeleteAccountText = (global::System.Windows.Controls.TextBlock)this.FindName("DeleteAccountText");
            this.buttonCanvas1 = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas1");
            this.DeleteCancelButton = (global::System.Windows.Controls.Button)this.FindName("DeleteCancelButton");
            this.DeleteButton = (global::System.Windows.Controls.Button)this.FindName("DeleteButton");
        }
    }
}

#pragma warning restore 1591
