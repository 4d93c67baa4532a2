// Generated part of the page (what the XAML build step writes): the named elements of WeCare.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Dormevo.Sdk.UI
{
    partial class WeCare : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.StackPanel TitleGrid;
        internal global::System.Windows.Controls.TextBlock PageTitle;
        internal global::System.Windows.Controls.RichTextBox RichText;
        internal global::System.Windows.Documents.Run TosText;
        internal global::System.Windows.Documents.Hyperlink TosButton;
        internal global::System.Windows.Documents.Run TosLink;
        internal global::System.Windows.Documents.Run And;
        internal global::System.Windows.Documents.Hyperlink PpButton;
        internal global::System.Windows.Documents.Run PPLink;
        internal global::System.Windows.Documents.Run End;
        internal global::System.Windows.Controls.StackPanel browserPanel;
        internal global::Microsoft.Phone.Controls.WebBrowser webBrowser;
        internal global::System.Windows.Controls.Canvas buttonCanvas;
        internal global::System.Windows.Controls.Button CloseButton;
        internal global::System.Windows.Controls.Canvas overlayCanvas;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Dormevo.Sdk;component/UI/WeCare.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
            this.PageTitle = (global::System.Windows.Controls.TextBlock)this.FindName("PageTitle");
            this.RichText = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText");
            this.TosText = (global::System.Windows.Documents.Run)this.FindName("TosText");
            this.TosButton = (global::System.Windows.Documents.Hyperlink)this.FindName("TosButton");
            this.TosLink = (global::System.Windows.Documents.Run)this.FindName("TosLink");
            this.And = (global::System.Windows.Documents.Run)this.FindName("And");
            this.PpButton = (global::System.Windows.Documents.Hyperlink)this.FindName("PpButton");
            this.PPLink = (global::System.Windows.Documents.Run)this.FindName("PPLink");
            this.End = (global::System.Windows.Documents.Run)this.FindName("End");
            this.browserPanel = (global::System.Windows.Controls.StackPanel)this.FindName("browserPanel");
            this.webBrowser = (global::Microsoft.Phone.Controls.WebBrowser)this.FindName("webBrowser");
            this.buttonCanvas = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas");
            this.CloseButton = (global::System.Windows.Controls.Button)this.FindName("CloseButton");
            this.overlayCanvas = (global::System.Windows.Controls.Canvas)this.FindName("overlayCanvas");
        }
    }
}

#pragma warning restore 1591
