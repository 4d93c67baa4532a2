// Generated part of the page (what the XAML build step writes): the named elements of ShadowAccountUi.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class ShadowAccountUi : global::Nokia.Dormevo.Sdk.View.DormevoPage
    {
        internal global::Windows.UI.Xaml.Controls.Grid RootGrid;
        internal global::Windows.UI.Xaml.Controls.ProgressRing ProgressRing;
        internal global::Windows.UI.Xaml.Controls.TextBlock ProgressText;
        internal global::Windows.UI.Xaml.Controls.Grid HeaderGrid;
        internal global::Windows.UI.Xaml.Controls.TextBlock TitleLabel;
        internal global::Windows.UI.Xaml.Controls.Image LogoImage;
        internal global::Windows.UI.Xaml.Controls.Grid FooterGrid;
        internal global::Windows.UI.Xaml.Controls.Canvas OverlayCanvas;
        internal global::Windows.UI.Xaml.Controls.Grid ButtonGrid;
        internal global::Windows.UI.Xaml.Controls.Button SignInButton;
        internal global::Windows.UI.Xaml.Controls.Button CancelButton;
        internal global::Windows.UI.Xaml.Controls.Grid ContentGrid;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition contentLeftMargin;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition contentColumn;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition contentRightMargin;
        internal global::Windows.UI.Xaml.Controls.Grid ScrollGrid;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition TipsNOffersCheckBoxColumn;
        internal global::Windows.UI.Xaml.Controls.RowDefinition NetworkErrorRow1;
        internal global::Windows.UI.Xaml.Controls.RowDefinition NetworkErrorRow2;
        internal global::Windows.UI.Xaml.Controls.TextBlock HelloLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock NetworkErrorLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock LoginInfoLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock EmailIdLabel;
        internal global::Windows.UI.Xaml.Controls.CheckBox TipsAndOffersCheckBox;
        internal global::Windows.UI.Xaml.Controls.RichTextBlock TipsAndOffersLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock PostText_TipsAndOffersLabel;
        internal global::Windows.UI.Xaml.Controls.HyperlinkButton TipsAndOffersLink;
        internal global::Windows.UI.Xaml.Controls.TextBlock PreText_TipsAndOffersLabel;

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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Nokia.Noa.Sdk/View/ShadowAccountUi.xaml"));
            this.RootGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("RootGrid");
            this.ProgressRing = (global::Windows.UI.Xaml.Controls.ProgressRing)this.FindName("ProgressRing");
            this.ProgressText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ProgressText");
            this.HeaderGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("HeaderGrid");
            this.TitleLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("TitleLabel");
            this.LogoImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("LogoImage");
            this.FooterGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("FooterGrid");
            this.OverlayCanvas = (global::Windows.UI.Xaml.Controls.Canvas)this.FindName("OverlayCanvas");
            this.ButtonGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ButtonGrid");
            this.SignInButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("SignInButton");
            this.CancelButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("CancelButton");
            this.ContentGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ContentGrid");
            this.contentLeftMargin = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentLeftMargin");
            this.contentColumn = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentColumn");
            this.contentRightMargin = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentRightMargin");
            this.ScrollGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ScrollGrid");
            this.TipsNOffersCheckBoxColumn = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("TipsNOffersCheckBoxColumn");
            this.NetworkErrorRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("NetworkErrorRow1");
            this.NetworkErrorRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("NetworkErrorRow2");
            this.HelloLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("HelloLabel");
            this.NetworkErrorLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("NetworkErrorLabel");
            this.LoginInfoLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("LoginInfoLabel");
            this.EmailIdLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("EmailIdLabel");
            this.TipsAndOffersCheckBox = (global::Windows.UI.Xaml.Controls.CheckBox)this.FindName("TipsAndOffersCheckBox");
            this.TipsAndOffersLabel = (global::Windows.UI.Xaml.Controls.RichTextBlock)this.FindName("TipsAndOffersLabel");
            this.PostText_TipsAndOffersLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("PostText_TipsAndOffersLabel");
            this.TipsAndOffersLink = (global::Windows.UI.Xaml.Controls.HyperlinkButton)this.FindName("TipsAndOffersLink");
            this.PreText_TipsAndOffersLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("PreText_TipsAndOffersLabel");
        }
    }
}

#pragma warning restore 1591
