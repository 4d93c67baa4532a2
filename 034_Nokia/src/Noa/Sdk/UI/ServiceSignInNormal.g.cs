// Generated part of the page (what the XAML build step writes): the named elements of ServiceSignInNormal.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.UI
{
    partial class ServiceSignInNormal : global::Microsoft.Phone.Controls.PhoneApplicationPage
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.StackPanel TitlePanel;
        internal global::System.Windows.Controls.TextBlock ApplicationTitle;
        internal global::System.Windows.Controls.TextBlock PageTitle;
        internal global::System.Windows.Controls.Grid ContentPanel;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/UI/ServiceSignInNormal.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.TitlePanel = (global::System.Windows.Controls.StackPanel)this.FindName("TitlePanel");
            this.ApplicationTitle = (global::System.Windows.Controls.TextBlock)this.FindName("ApplicationTitle");
            this.PageTitle = (global::System.Windows.Controls.TextBlock)this.FindName("PageTitle");
            this.ContentPanel = (global::System.Windows.Controls.Grid)this.FindName("ContentPanel");
        }
    }
}

#pragma warning restore 1591
