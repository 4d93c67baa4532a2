// Generated part of the page (what the XAML build step writes): the named elements of RecoverPassword.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Dormevo.Sdk.View
{
    partial class RecoverPassword : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.Grid FullContent;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.StackPanel TitleGrid;
        internal global::System.Windows.Controls.TextBlock NokiaAccountTitle2;
        internal global::System.Windows.Controls.Grid gridEmail;
        internal global::System.Windows.Controls.TextBlock SetPasswordEmailContent;
        internal global::System.Windows.Controls.TextBlock textBlock1;
        internal global::System.Windows.Controls.TextBox Email;
        internal global::System.Windows.Controls.Grid gridTextMessage;
        internal global::System.Windows.Controls.TextBlock SetPasswordMobileContent;
        internal global::System.Windows.Controls.TextBlock MobileLabel;
        internal global::System.Windows.Controls.TextBox Mobile;
        internal global::System.Windows.Controls.TextBlock MobileHintLabel;
        internal global::System.Windows.Controls.TextBlock SecurityCheckTitle;
        internal global::System.Windows.Media.ImageBrush CaptchaImg;
        internal global::System.Windows.Controls.TextBlock textBlock5;
        internal global::System.Windows.Controls.TextBlock textBlock2;
        internal global::System.Windows.Controls.TextBox CaptchaText;
        internal global::System.Windows.Controls.Grid HelpMessageGrid;
        internal global::System.Windows.Controls.TextBlock MessageGridTitle;
        internal global::System.Windows.Controls.TextBlock MessageGridContent;
        internal global::System.Windows.Controls.Canvas buttonCanvas2;
        internal global::System.Windows.Controls.Button OkButton;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Dormevo.Sdk;component/View/RecoverPassword.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.FullContent = (global::System.Windows.Controls.Grid)this.FindName("FullContent");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
            this.NokiaAccountTitle2 = (global::System.Windows.Controls.TextBlock)this.FindName("NokiaAccountTitle2");
            this.gridEmail = (global::System.Windows.Controls.Grid)this.FindName("gridEmail");
            this.SetPasswordEmailContent = (global::System.Windows.Controls.TextBlock)this.FindName("SetPasswordEmailContent");
            this.textBlock1 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock1");
            this.Email = (global::System.Windows.Controls.TextBox)this.FindName("Email");
            this.gridTextMessage = (global::System.Windows.Controls.Grid)this.FindName("gridTextMessage");
            this.SetPasswordMobileContent = (global::System.Windows.Controls.TextBlock)this.FindName("SetPasswordMobileContent");
            this.MobileLabel = (global::System.Windows.Controls.TextBlock)this.FindName("MobileLabel");
            this.Mobile = (global::System.Windows.Controls.TextBox)this.FindName("Mobile");
            this.MobileHintLabel = (global::System.Windows.Controls.TextBlock)this.FindName("MobileHintLabel");
            this.SecurityCheckTitle = (global::System.Windows.Controls.TextBlock)this.FindName("SecurityCheckTitle");
            this.CaptchaImg = (global::System.Windows.Media.ImageBrush)this.FindName("CaptchaImg");
            this.textBlock5 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock5");
            this.textBlock2 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock2");
            this.CaptchaText = (global::System.Windows.Controls.TextBox)this.FindName("CaptchaText");
            this.HelpMessageGrid = (global::System.Windows.Controls.Grid)this.FindName("HelpMessageGrid");
            this.MessageGridTitle = (global::System.Windows.Controls.TextBlock)this.FindName("MessageGridTitle");
            this.MessageGridContent = (global::System.Windows.Controls.TextBlock)this.FindName("MessageGridContent");
            this.buttonCanvas2 = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas2");
            this.OkButton = (global::System.Windows.Controls.Button)this.FindName("OkButton");
        }
    }
}

#pragma warning restore 1591
