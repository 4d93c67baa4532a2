// Generated part of the page (what the XAML build step writes): the named elements of SecurityCheck.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.UI
{
    partial class SecurityCheck : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.StackPanel TitleGrid;
        internal global::System.Windows.Controls.TextBlock ThankyouTitle2;
        internal global::System.Windows.Controls.TextBlock textBlock4;
        internal global::System.Windows.Media.ImageBrush captchaImg;
        internal global::System.Windows.Controls.TextBlock textBlock5;
        internal global::System.Windows.Controls.TextBlock textBlock2;
        internal global::System.Windows.Controls.TextBox Captchatext;
        internal global::System.Windows.Controls.Canvas buttonCanvas;
        internal global::System.Windows.Controls.Button ContinueButton;
        internal global::System.Windows.Controls.Canvas overlayCanvas;
        internal global::System.Windows.Controls.TextBlock PleaseWait;
        internal global::System.Windows.Controls.ProgressBar SignInProgressBar;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/UI/SecurityCheck.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
            this.ThankyouTitle2 = (global::System.Windows.Controls.TextBlock)this.FindName("ThankyouTitle2");
            this.textBlock4 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock4");
            this.captchaImg = (global::System.Windows.Media.ImageBrush)this.FindName("captchaImg");
            this.textBlock5 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock5");
            this.textBlock2 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock2");
            this.Captchatext = (global::System.Windows.Controls.TextBox)this.FindName("Captchatext");
            this.buttonCanvas = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas");
            this.ContinueButton = (global::System.Windows.Controls.Button)this.FindName("ContinueButton");
            this.overlayCanvas = (global::System.Windows.Controls.Canvas)this.FindName("overlayCanvas");
            this.PleaseWait = (global::System.Windows.Controls.TextBlock)this.FindName("PleaseWait");
            this.SignInProgressBar = (global::System.Windows.Controls.ProgressBar)this.FindName("SignInProgressBar");
        }
    }
}

#pragma warning restore 1591
