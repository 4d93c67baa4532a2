// Generated part of the page (what the XAML build step writes): the named elements of PasswordRecoveryPage.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.UI
{
    partial class PasswordRecoveryPage : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.StackPanel TitleGrid;
        internal global::System.Windows.Controls.TextBlock NokiaAccountTitle2;
        internal global::System.Windows.Controls.TextBlock textBlock1;
        internal global::System.Windows.Controls.TextBox Email;
        internal global::System.Windows.Controls.TextBox Mobile;
        internal global::System.Windows.Controls.Canvas buttonCanvas;
        internal global::System.Windows.Controls.Button PreviousButton;
        internal global::System.Windows.Controls.Button NextButton;
        internal global::System.Windows.Controls.Canvas overlayCanvas;
        internal global::System.Windows.Controls.TextBlock PleaseWait;
        internal global::System.Windows.Controls.ProgressBar PasswordprogressBar;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/UI/PasswordRecoveryPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
            this.NokiaAccountTitle2 = (global::System.Windows.Controls.TextBlock)this.FindName("NokiaAccountTitle2");
            this.textBlock1 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock1");
            this.Email = (global::System.Windows.Controls.TextBox)this.FindName("Email");
            this.Mobile = (global::System.Windows.Controls.TextBox)this.FindName("Mobile");
            this.buttonCanvas = (global::System.Windows.Controls.Canvas)this.FindName("buttonCanvas");
            this.PreviousButton = (global::System.Windows.Controls.Button)this.FindName("PreviousButton");
            this.NextButton = (global::System.Windows.Controls.Button)this.FindName("NextButton");
            this.overlayCanvas = (global::System.Windows.Controls.Canvas)this.FindName("overlayCanvas");
            this.PleaseWait = (global::System.Windows.Controls.TextBlock)this.FindName("PleaseWait");
            this.PasswordprogressBar = (global::System.Windows.Controls.ProgressBar)this.FindName("PasswordprogressBar");
        }
    }
}

#pragma warning restore 1591
