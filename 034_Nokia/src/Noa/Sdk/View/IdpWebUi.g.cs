// Generated part of the page (what the XAML build step writes): the named elements of IdpWebUi.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class IdpWebUi : global::Nokia.Dormevo.Sdk.View.DormevoPage
    {
        internal global::Windows.UI.Xaml.Controls.Grid RootGrid;
        internal global::Windows.UI.Xaml.Controls.Grid ViewGrid;
        internal global::Windows.UI.Xaml.Controls.ProgressRing ProgressRing;
        internal global::Windows.UI.Xaml.Controls.TextBlock ProgressText;
        internal global::Windows.UI.Xaml.Controls.RowDefinition ContentRow;
        internal global::Windows.UI.Xaml.Controls.Grid HeaderGrid;
        internal global::Windows.UI.Xaml.Controls.Grid ScrollView;
        internal global::Windows.UI.Xaml.Controls.Canvas OverlayCanvas;
        internal global::Windows.UI.Xaml.Controls.Grid ContentGrid;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition contentLeftMargin;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition contentColumn;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition contentRightMargin;
        internal global::Windows.UI.Xaml.Controls.RowDefinition WebViewRow;
        internal global::Windows.UI.Xaml.Controls.RowDefinition NetworkErrorRow;
        internal global::Windows.UI.Xaml.Controls.RowDefinition NetworkErrorButtonRow;
        internal global::Windows.UI.Xaml.Controls.WebView IDPWebView;
        internal global::Windows.UI.Xaml.Shapes.Rectangle IDPRectangle;
        internal global::Windows.UI.Xaml.Controls.TextBlock NetworkErrorLabel;
        internal global::Windows.UI.Xaml.Controls.Button OkButton;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition backButtonCol;
        internal global::Windows.UI.Xaml.Controls.Button backButton;
        internal global::Windows.UI.Xaml.Controls.TextBlock SignIn;
        internal global::Windows.UI.Xaml.Controls.Image LogoImage;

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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Nokia.Noa.Sdk/View/IdpWebUi.xaml"));
            this.RootGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("RootGrid");
            this.ViewGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ViewGrid");
            this.ProgressRing = (global::Windows.UI.Xaml.Controls.ProgressRing)this.FindName("ProgressRing");
            this.ProgressText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ProgressText");
            this.ContentRow = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("ContentRow");
            this.HeaderGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("HeaderGrid");
            this.ScrollView = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ScrollView");
            this.OverlayCanvas = (global::Windows.UI.Xaml.Controls.Canvas)this.FindName("OverlayCanvas");
            this.ContentGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ContentGrid");
            this.contentLeftMargin = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentLeftMargin");
            this.contentColumn = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentColumn");
            this.contentRightMargin = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentRightMargin");
            this.WebViewRow = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("WebViewRow");
            this.NetworkErrorRow = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("NetworkErrorRow");
            this.NetworkErrorButtonRow = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("NetworkErrorButtonRow");
            this.IDPWebView = (global::Windows.UI.Xaml.Controls.WebView)this.FindName("IDPWebView");
            this.IDPRectangle = (global::Windows.UI.Xaml.Shapes.Rectangle)this.FindName("IDPRectangle");
            this.NetworkErrorLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("NetworkErrorLabel");
            this.OkButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("OkButton");
            this.backButtonCol = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("backButtonCol");
            this.backButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("backButton");
            this.SignIn = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("SignIn");
            this.LogoImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("LogoImage");
        }
    }
}

#pragma warning restore 1591
