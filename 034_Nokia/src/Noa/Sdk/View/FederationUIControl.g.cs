// Generated part of the page (what the XAML build step writes): the named elements of FederationUIControl.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class FederationUiControl : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid ContentPanel;
        internal global::System.Windows.Controls.ListBox list;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/FederationUIControl.xaml", System.UriKind.Relative));
            this.ContentPanel = (global::System.Windows.Controls.Grid)this.FindName("ContentPanel");
            this.list = (global::System.Windows.Controls.ListBox)this.FindName("list");
        }
    }
}

#pragma warning restore 1591
