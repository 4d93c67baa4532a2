// Generated part of the page (what the XAML build step writes): the named elements of IDPGatheringScreen.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class IDPGatheringScreen : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.StackPanel TitleGrid;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/IDPGatheringScreen.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
        }
    }
}

#pragma warning restore 1591
