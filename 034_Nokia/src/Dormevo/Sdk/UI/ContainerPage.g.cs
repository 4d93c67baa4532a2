// Generated part of the page (what the XAML build step writes): the named elements of ContainerPage.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Dormevo.Sdk.UI
{
    partial class ContainerPage : global::Microsoft.Phone.Controls.PhoneApplicationPage
    {
        internal global::Microsoft.Phone.Shell.ProgressIndicator ShellProgressBar;
        internal global::System.Windows.Controls.Grid LayoutRoot;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Dormevo.Sdk;component/UI/ContainerPage.xaml", System.UriKind.Relative));
            this.ShellProgressBar = (global::Microsoft.Phone.Shell.ProgressIndicator)this.FindName("ShellProgressBar");
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
        }
    }
}

#pragma warning restore 1591
