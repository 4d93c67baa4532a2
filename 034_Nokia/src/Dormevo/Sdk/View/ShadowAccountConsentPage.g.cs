// Generated part of the page (what the XAML build step writes): the named elements of ShadowAccountConsentPage.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Dormevo.Sdk.View
{
    partial class ShadowAccountConsentPage : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.Grid FullContent;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.StackPanel TitleGrid;
        internal global::System.Windows.Controls.TextBlock Header;
        internal global::System.Windows.Controls.TextBlock HeaderText;
        internal global::System.Windows.Controls.TextBlock IdpSuccessLabel;
        internal global::System.Windows.Controls.TextBlock EmailId;
        internal global::System.Windows.Controls.Grid SMCGrid;
        internal global::System.Windows.Controls.CheckBox SMCCheckBox;
        internal global::System.Windows.Controls.RichTextBox RichText;
        internal global::System.Windows.Documents.Run PleaseSendMe;
        internal global::System.Windows.Documents.Run TipsLink;
        internal global::System.Windows.Documents.Run PleaseSendMe1;
        internal global::System.Windows.Controls.Grid TipsGrid;
        internal global::System.Windows.Controls.StackPanel TipsAndOffersGridMyNokia;
        internal global::System.Windows.Controls.TextBlock MyNokia;
        internal global::System.Windows.Controls.TextBlock tipsnoffersText;
        internal global::System.Windows.Controls.Canvas buttonCanvas2;
        internal global::System.Windows.Controls.Button CloseButton;
        internal global::System.Windows.Controls.Canvas overlayCanvasForMessageGrid;
        internal global::System.Windows.Controls.Grid MessageGrid;
        internal global::System.Windows.Controls.Grid TitleGrid3;
        internal global::System.Windows.Controls.TextBlock MessageGridTitle;
        internal global::System.Windows.Controls.TextBlock MessageGridContent;
        internal global::System.Windows.Controls.Grid buttonCanvas;
        internal global::System.Windows.Controls.Button YesButton;
        internal global::System.Windows.Controls.Button NoButton;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Dormevo.Sdk;component/View/ShadowAccountConsentPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.FullContent = (global::System.Windows.Controls.Grid)this.FindName("FullContent");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
            this.Header = (global::System.Windows.Controls.TextBlock)this.FindName("Header");
            this.HeaderText = (global::System.Windows.Controls.TextBlock)this.FindName("HeaderText");
            this.IdpSuccessLabel = (global::System.Windows.Controls.TextBlock)this.FindName("IdpSuccessLabel");
            this.EmailId = (global::System.Windows.Controls.TextBlock)this.FindName("EmailId");
            this.SMCGrid = (global::System.Windows.Controls.Grid)this.FindName("SMCGrid");
            this.SMCCheckBox = (global::System.Windows.Controls.CheckBox)this.FindName("SMCCheckBox");
            this.RichText = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText");
            this.PleaseSendMe = (global::System.Windows.Documents.Run)this.FindName("PleaseSendMe");
            this.TipsLink = (global::System.Windows.Documents.Run)this.FindName("TipsLink");
            this.PleaseSendMe1 = (global::System.Windows.Documents.Run)this.FindName("PleaseSendMe1");
            this.TipsGrid = (global::System.Windows.Controls.Grid)this.FindName("TipsGrid");
            this.TipsAndOffersGridMyNokia = (global::System.Windows.Controls.StackPanel)this.FindName("TipsAndOffersGridMyNokia");
            this.MyNokia = (global::System.Windows.Controls.TextBlock)this.FindName("MyNokia");
            this.tipsnoffersText = (global::System.Windows.Controls.TextBlock)this.FindName("tipsnoffersText");
            this.buttonCanvas2 = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas2");
            this.CloseButton = (global::System.Windows.Controls.Button)this.FindName("CloseButton");
            this.overlayCanvasForMessageGrid = (global::System.Windows.Controls.Canvas)this.FindName("overlayCanvasForMessageGrid");
            this.MessageGrid = (global::System.Windows.Controls.Grid)this.FindName("MessageGrid");
            this.TitleGrid3 = (global::System.Windows.Controls.Grid)this.FindName("TitleGrid3");
            this.MessageGridTitle = (global::System.Windows.Controls.TextBlock)this.FindName("MessageGridTitle");
            this.MessageGridContent = (global::System.Windows.Controls.TextBlock)this.FindName("MessageGridContent");
            this.buttonCanvas = (global::System.Windows.Controls.Grid)this.FindName("buttonCanvas");
            this.YesButton = (global::System.Windows.Controls.Button)this.FindName("YesButton");
            this.NoButton = (global::System.Windows.Controls.Button)this.FindName("NoButton");
        }
    }
}

#pragma warning restore 1591
