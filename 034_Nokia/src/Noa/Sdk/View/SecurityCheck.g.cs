// Generated part of the page (what the XAML build step writes): the named elements of SecurityCheck.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class SecurityCheck : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.StackPanel TitleGrid;
        internal global::System.Windows.Controls.TextBlock NokiaAccountHeader;
        internal global::System.Windows.Controls.TextBlock ThankyouTitle2;
        internal global::System.Windows.Controls.TextBlock textBlock4;
        internal global::System.Windows.Media.ImageBrush CaptchaImg;
        internal global::System.Windows.Controls.TextBlock textBlock5;
        internal global::System.Windows.Controls.TextBlock textBlock2;
        internal global::System.Windows.Controls.TextBox CaptchaText;
        internal global::System.Windows.Controls.Grid SMCGridImplicit;
        internal global::System.Windows.Controls.RichTextBox RichText;
        internal global::System.Windows.Documents.Run NokiaWillSendMe;
        internal global::System.Windows.Documents.Run TipsLink1;
        internal global::System.Windows.Documents.Run NokiaWillSendMe1;
        internal global::System.Windows.Controls.Grid SMCGridExplicit;
        internal global::System.Windows.Controls.CheckBox SmcCheckBox;
        internal global::System.Windows.Controls.RichTextBox RichText2;
        internal global::System.Windows.Documents.Run PleaseSendMe;
        internal global::System.Windows.Documents.Run TipsLink2;
        internal global::System.Windows.Documents.Run PleaseSendMe1;
        internal global::System.Windows.Controls.RichTextBox RichText1;
        internal global::System.Windows.Documents.Paragraph ConsentTextPara;
        internal global::System.Windows.Documents.Run ConsentText;
        internal global::System.Windows.Documents.Run TosLink;
        internal global::System.Windows.Documents.Run ConsentText1;
        internal global::System.Windows.Controls.Canvas overlayExitCanvas;
        internal global::System.Windows.Controls.Grid TipsGrid;
        internal global::System.Windows.Controls.StackPanel TipsAndOffersGridMyNokia;
        internal global::System.Windows.Controls.TextBlock MyNokia;
        internal global::System.Windows.Controls.TextBlock tipsnoffersText;
        internal global::System.Windows.Controls.Canvas buttonCanvas2;
        internal global::System.Windows.Controls.Button CloseButton;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/SecurityCheck.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
            this.NokiaAccountHeader = (global::System.Windows.Controls.TextBlock)this.FindName("NokiaAccountHeader");
            this.ThankyouTitle2 = (global::System.Windows.Controls.TextBlock)this.FindName("ThankyouTitle2");
            this.textBlock4 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock4");
            this.CaptchaImg = (global::System.Windows.Media.ImageBrush)this.FindName("CaptchaImg");
            this.textBlock5 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock5");
            this.textBlock2 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock2");
            this.CaptchaText = (global::System.Windows.Controls.TextBox)this.FindName("CaptchaText");
            this.SMCGridImplicit = (global::System.Windows.Controls.Grid)this.FindName("SMCGridImplicit");
            this.RichText = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText");
            this.NokiaWillSendMe = (global::System.Windows.Documents.Run)this.FindName("NokiaWillSendMe");
            this.TipsLink1 = (global::System.Windows.Documents.Run)this.FindName("TipsLink1");
            this.NokiaWillSendMe1 = (global::System.Windows.Documents.Run)this.FindName("NokiaWillSendMe1");
            this.SMCGridExplicit = (global::System.Windows.Controls.Grid)this.FindName("SMCGridExplicit");
            this.SmcCheckBox = (global::System.Windows.Controls.CheckBox)this.FindName("SmcCheckBox");
            this.RichText2 = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText2");
            this.PleaseSendMe = (global::System.Windows.Documents.Run)this.FindName("PleaseSendMe");
            this.TipsLink2 = (global::System.Windows.Documents.Run)this.FindName("TipsLink2");
            this.PleaseSendMe1 = (global::System.Windows.Documents.Run)this.FindName("PleaseSendMe1");
            this.RichText1 = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText1");
            this.ConsentTextPara = (global::System.Windows.Documents.Paragraph)this.FindName("ConsentTextPara");
            this.ConsentText = (global::System.Windows.Documents.Run)this.FindName("ConsentText");
            this.TosLink = (global::System.Windows.Documents.Run)this.FindName("TosLink");
            this.ConsentText1 = (global::System.Windows.Documents.Run)this.FindName("ConsentText1");
            this.overlayExitCanvas = (global::System.Windows.Controls.Canvas)this.FindName("overlayExitCanvas");
            this.TipsGrid = (global::System.Windows.Controls.Grid)this.FindName("TipsGrid");
            this.TipsAndOffersGridMyNokia = (global::System.Windows.Controls.StackPanel)this.FindName("TipsAndOffersGridMyNokia");
            this.MyNokia = (global::System.Windows.Controls.TextBlock)this.FindName("MyNokia");
            this.tipsnoffersText = (global::System.Windows.Controls.TextBlock)this.FindName("tipsnoffersText");
            this.buttonCanvas2 = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas2");
            this.CloseButton = (global::System.Windows.Controls.Button)this.FindName("CloseButton");
        }
    }
}

#pragma warning restore 1591
