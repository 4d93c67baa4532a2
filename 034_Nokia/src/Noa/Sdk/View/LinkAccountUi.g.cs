// Generated part of the page (what the XAML build step writes): the named elements of LinkAccountUi.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class LinkAccountUi : global::Nokia.Dormevo.Sdk.View.DormevoPage
    {
        internal global::Windows.UI.Xaml.Controls.Grid RootGrid;
        internal global::Windows.UI.Xaml.Controls.Grid ViewGrid;
        internal global::Windows.UI.Xaml.Controls.RowDefinition ContentRow;
        internal global::Windows.UI.Xaml.Controls.Grid HeaderGrid;
        internal global::Windows.UI.Xaml.Controls.Image LogoImage;
        internal global::Windows.UI.Xaml.Controls.TextBlock TitleLabel;
        internal global::Windows.UI.Xaml.Controls.ScrollViewer ScrollView;
        internal global::Windows.UI.Xaml.Controls.Grid ContentGrid;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition contentLeftMargin;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition contentColumn;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition contentRightMargin;
        internal global::Windows.UI.Xaml.Controls.Grid ScrollGrid;
        internal global::Windows.UI.Xaml.Controls.RowDefinition Header;
        internal global::Windows.UI.Xaml.Controls.RowDefinition NetworkErrorRow1;
        internal global::Windows.UI.Xaml.Controls.RowDefinition NetworkErrorRow2;
        internal global::Windows.UI.Xaml.Controls.RowDefinition InfoLabel1Row;
        internal global::Windows.UI.Xaml.Controls.RowDefinition InfoLabel2Row;
        internal global::Windows.UI.Xaml.Controls.RowDefinition ErrorRow1;
        internal global::Windows.UI.Xaml.Controls.RowDefinition ErrorRow2;
        internal global::Windows.UI.Xaml.Controls.TextBlock LinkHeaderLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock UserExistsHeaderLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock NetworkErrorLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock LinkInfoOneLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock UserExistsInfoOneLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock LinkInfoTwoLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock UserExistsInfoTwoLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock ErrorLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock PasswordLabel;
        internal global::Windows.UI.Xaml.Controls.PasswordBox PasswordField;
        internal global::Windows.UI.Xaml.Controls.HyperlinkButton IDontKnowMyPasswordLink;
        internal global::Windows.UI.Xaml.Controls.Grid FooterGrid;
        internal global::Windows.UI.Xaml.Controls.Grid ButtonGrid;
        internal global::Windows.UI.Xaml.Controls.Button SignInButton;
        internal global::Windows.UI.Xaml.Controls.Button CancelButton;
        internal global::Windows.UI.Xaml.Controls.ProgressRing ProgressRing;
        internal global::Windows.UI.Xaml.Controls.TextBlock ProgressText;
        internal global::Windows.UI.Xaml.Controls.Canvas OverlayCanvas;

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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Nokia.Noa.Sdk/View/LinkAccountUi.xaml"));
            this.RootGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("RootGrid");
            this.ViewGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ViewGrid");
            this.ContentRow = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("ContentRow");
            this.HeaderGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("HeaderGrid");
            this.LogoImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("LogoImage");
            this.TitleLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("TitleLabel");
            this.ScrollView = (global::Windows.UI.Xaml.Controls.ScrollViewer)this.FindName("ScrollView");
            this.ContentGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ContentGrid");
            this.contentLeftMargin = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentLeftMargin");
            this.contentColumn = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentColumn");
            this.contentRightMargin = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentRightMargin");
            this.ScrollGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ScrollGrid");
            this.Header = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("Header");
            this.NetworkErrorRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("NetworkErrorRow1");
            this.NetworkErrorRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("NetworkErrorRow2");
            this.InfoLabel1Row = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("InfoLabel1Row");
            this.InfoLabel2Row = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("InfoLabel2Row");
            this.ErrorRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("ErrorRow1");
            this.ErrorRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("ErrorRow2");
            this.LinkHeaderLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("LinkHeaderLabel");
            this.UserExistsHeaderLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("UserExistsHeaderLabel");
            this.NetworkErrorLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("NetworkErrorLabel");
            this.LinkInfoOneLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("LinkInfoOneLabel");
            this.UserExistsInfoOneLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("UserExistsInfoOneLabel");
            this.LinkInfoTwoLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("LinkInfoTwoLabel");
            this.UserExistsInfoTwoLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("UserExistsInfoTwoLabel");
            this.ErrorLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ErrorLabel");
            this.PasswordLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("PasswordLabel");
            this.PasswordField = (global::Windows.UI.Xaml.Controls.PasswordBox)this.FindName("PasswordField");
            this.IDontKnowMyPasswordLink = (global::Windows.UI.Xaml.Controls.HyperlinkButton)this.FindName("IDontKnowMyPasswordLink");
            this.FooterGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("FooterGrid");
            this.ButtonGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ButtonGrid");
            this.SignInButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("SignInButton");
            this.CancelButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("CancelButton");
            this.ProgressRing = (global::Windows.UI.Xaml.Controls.ProgressRing)this.FindName("ProgressRing");
            this.ProgressText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ProgressText");
            this.OverlayCanvas = (global::Windows.UI.Xaml.Controls.Canvas)this.FindName("OverlayCanvas");
        }
    }
}

#pragma warning restore 1591
