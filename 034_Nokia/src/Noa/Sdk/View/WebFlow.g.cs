// Generated part of the page (what the XAML build step writes): the named elements of WebFlow.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class WebFlow : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid ContentGrid;
        internal global::Microsoft.Phone.Controls.WebBrowser WebBrowserEmbedded;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/WebFlow.xaml", System.UriKind.Relative));
            this.ContentGrid = (global::System.Windows.Controls.Grid)this.FindName("ContentGrid");
            this.WebBrowserEmbedded = (global::Microsoft.Phone.Controls.WebBrowser)this.FindName("WebBrowserEmbedded");
        }
    }
}

#pragma warning restore 1591
