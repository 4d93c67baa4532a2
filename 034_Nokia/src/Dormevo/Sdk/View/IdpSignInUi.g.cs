// Generated part of the page (what the XAML build step writes): the named elements of IdpSignInUi.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Dormevo.Sdk.View
{
    partial class IdpSignInUi : global::Nokia.Dormevo.Sdk.View.DormevoPage
    {
        internal global::Windows.UI.Xaml.Controls.Grid RootGrid;
        internal global::Windows.UI.Xaml.Controls.Grid ViewGrid;
        internal global::Windows.UI.Xaml.Controls.RowDefinition ContentRow;
        internal global::Windows.UI.Xaml.Controls.Grid HeaderGrid;
        internal global::Windows.UI.Xaml.Controls.Image LogoImage;
        internal global::Windows.UI.Xaml.Controls.TextBlock TitleLabel;
        internal global::Windows.UI.Xaml.Controls.ScrollViewer ScrollView;
        internal global::Windows.UI.Xaml.Controls.Grid ScrollGrid;
        internal global::Windows.UI.Xaml.Controls.Grid ContentGrid;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition contentLeftMargin;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition contentColumn;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition contentRightMargin;
        internal global::Windows.UI.Xaml.Controls.RowDefinition NetworkErrorRow1;
        internal global::Windows.UI.Xaml.Controls.RowDefinition NetworkErrorRow2;
        internal global::Windows.UI.Xaml.Controls.RowDefinition ErrorRow1;
        internal global::Windows.UI.Xaml.Controls.RowDefinition ErrorRow2;
        internal global::Windows.UI.Xaml.Controls.RowDefinition TwoFactorAuthenticationErrorRow1;
        internal global::Windows.UI.Xaml.Controls.RowDefinition TwoFactorAuthenticationErrorRow2;
        internal global::Windows.UI.Xaml.Controls.TextBlock NetworkErrorLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock LoginInfoLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock ErrorLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock UserNameLabel;
        internal global::Windows.UI.Xaml.Controls.TextBox UserNameField;
        internal global::Windows.UI.Xaml.Controls.TextBlock TwoFactorAuthenticationErrorLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock PasswordLabel;
        internal global::Windows.UI.Xaml.Controls.PasswordBox PasswordField;
        internal global::Windows.UI.Xaml.Controls.RichTextBlock InfoOneLabel;
        internal global::Windows.UI.Xaml.Documents.Run InfoOneLabelText;
        internal global::Windows.UI.Xaml.Controls.TextBlock LearnMoreLink;
        internal global::Windows.UI.Xaml.Controls.TextBlock InfoTwoLabel;
        internal global::Windows.UI.Xaml.Controls.RichTextBlock InfoThreeLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock InfoThreeLabelText1;
        internal global::Windows.UI.Xaml.Controls.TextBlock NokiaTermsLink;
        internal global::Windows.UI.Xaml.Controls.TextBlock InfoThreeLabelText2;
        internal global::Windows.UI.Xaml.Controls.Grid FooterGrid;
        internal global::Windows.UI.Xaml.Controls.Button SignInButton;
        internal global::Windows.UI.Xaml.Controls.Button CancelButton;
        internal global::Windows.UI.Xaml.Controls.Canvas OverlayCanvas;
        internal global::Windows.UI.Xaml.Controls.ProgressRing ProgressRing;
        internal global::Windows.UI.Xaml.Controls.TextBlock ProgressText;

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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Nokia.Dormevo.Sdk/View/IdpSignInUi.xaml"));
            this.RootGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("RootGrid");
            this.ViewGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ViewGrid");
            this.ContentRow = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("ContentRow");
            this.HeaderGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("HeaderGrid");
            this.LogoImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("LogoImage");
            this.TitleLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("TitleLabel");
            this.ScrollView = (global::Windows.UI.Xaml.Controls.ScrollViewer)this.FindName("ScrollView");
            this.ScrollGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ScrollGrid");
            this.ContentGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ContentGrid");
            this.contentLeftMargin = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentLeftMargin");
            this.contentColumn = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentColumn");
            this.contentRightMargin = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentRightMargin");
            this.NetworkErrorRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("NetworkErrorRow1");
            this.NetworkErrorRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("NetworkErrorRow2");
            this.ErrorRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("ErrorRow1");
            this.ErrorRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("ErrorRow2");
            this.TwoFactorAuthenticationErrorRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("TwoFactorAuthenticationErrorRow1");
            this.TwoFactorAuthenticationErrorRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("TwoFactorAuthenticationErrorRow2");
            this.NetworkErrorLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("NetworkErrorLabel");
            this.LoginInfoLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("LoginInfoLabel");
            this.ErrorLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ErrorLabel");
            this.UserNameLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("UserNameLabel");
            this.UserNameField = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("UserNameField");
            this.TwoFactorAuthenticationErrorLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("TwoFactorAuthenticationErrorLabel");
            this.PasswordLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("PasswordLabel");
            this.PasswordField = (global::Windows.UI.Xaml.Controls.PasswordBox)this.FindName("PasswordField");
            this.InfoOneLabel = (global::Windows.UI.Xaml.Controls.RichTextBlock)this.FindName("InfoOneLabel");
            this.InfoOneLabelText = (global::Windows.UI.Xaml.Documents.Run)this.FindName("InfoOneLabelText");
            this.LearnMoreLink = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("LearnMoreLink");
            this.InfoTwoLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("InfoTwoLabel");
            this.InfoThreeLabel = (global::Windows.UI.Xaml.Controls.RichTextBlock)this.FindName("InfoThreeLabel");
            this.InfoThreeLabelText1 = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("InfoThreeLabelText1");
            this.NokiaTermsLink = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("NokiaTermsLink");
            this.InfoThreeLabelText2 = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("InfoThreeLabelText2");
            this.FooterGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("FooterGrid");
            this.SignInButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("SignInButton");
            this.CancelButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("CancelButton");
            this.OverlayCanvas = (global::Windows.UI.Xaml.Controls.Canvas)this.FindName("OverlayCanvas");
            this.ProgressRing = (global::Windows.UI.Xaml.Controls.ProgressRing)this.FindName("ProgressRing");
            this.ProgressText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ProgressText");
        }
    }
}

#pragma warning restore 1591
