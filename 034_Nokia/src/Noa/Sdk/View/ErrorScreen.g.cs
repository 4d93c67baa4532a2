// Generated part of the page (what the XAML build step writes): the named elements of ErrorScreen.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class ErrorScreen : global::Nokia.Dormevo.Sdk.View.DormevoPage
    {
        internal global::Windows.UI.Xaml.Controls.Grid RootGrid;
        internal global::Windows.UI.Xaml.Controls.TextBlock HeaderText;
        internal global::Windows.UI.Xaml.Controls.TextBlock ErrorText;
        internal global::Windows.UI.Xaml.Controls.Button CloseButton;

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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Nokia.Noa.Sdk/View/ErrorScreen.xaml"));
            this.RootGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("RootGrid");
            this.HeaderText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("HeaderText");
            this.ErrorText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("ErrorText");
            this.CloseButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("CloseButton");
        }
    }
}

#pragma warning restore 1591
