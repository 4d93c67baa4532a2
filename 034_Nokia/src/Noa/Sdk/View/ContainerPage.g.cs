// Generated part of the page (what the XAML build step writes): the named elements of ContainerPage.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class ContainerPage : global::Microsoft.Phone.Controls.PhoneApplicationPage
    {
        internal global::Microsoft.Phone.Shell.ProgressIndicator ShellProgressBar;
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.Canvas overlayCanvas;
        internal global::System.Windows.Controls.ProgressBar ProgressBar;
        internal global::System.Windows.Controls.TextBlock Connecting;
        internal global::Microsoft.Phone.Shell.ApplicationBar PhoneApplicationBar;
        internal global::Microsoft.Phone.Shell.ApplicationBarIconButton OKButton;
        internal global::Microsoft.Phone.Shell.ApplicationBarIconButton CancelButton;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/ContainerPage.xaml", System.UriKind.Relative));
            this.ShellProgressBar = (global::Microsoft.Phone.Shell.ProgressIndicator)this.FindName("ShellProgressBar");
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.overlayCanvas = (global::System.Windows.Controls.Canvas)this.FindName("overlayCanvas");
            this.ProgressBar = (global::System.Windows.Controls.ProgressBar)this.FindName("ProgressBar");
            this.Connecting = (global::System.Windows.Controls.TextBlock)this.FindName("Connecting");
            this.PhoneApplicationBar = (global::Microsoft.Phone.Shell.ApplicationBar)this.FindName("PhoneApplicationBar");
            this.OKButton = (global::Microsoft.Phone.Shell.ApplicationBarIconButton)this.FindName("OKButton");
            this.CancelButton = (global::Microsoft.Phone.Shell.ApplicationBarIconButton)this.FindName("CancelButton");
        }
    }
}

#pragma warning restore 1591
