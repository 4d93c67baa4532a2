// Generated part of the page (what the XAML build step writes): the named elements of TermsUpdate.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Dormevo.Sdk.View
{
    partial class TermsUpdate : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.Grid TitleGrid;
        internal global::System.Windows.Controls.StackPanel Header;
        internal global::System.Windows.Controls.StackPanel TitleStack;
        internal global::System.Windows.Controls.TextBlock TermsUpdateHeader;
        internal global::System.Windows.Controls.TextBlock Para1;
        internal global::System.Windows.Controls.RichTextBox RichText;
        internal global::System.Windows.Documents.Run TosText;
        internal global::System.Windows.Documents.Hyperlink TosButton;
        internal global::System.Windows.Documents.Run TosLink;
        internal global::System.Windows.Documents.Run And;
        internal global::System.Windows.Documents.Hyperlink PpButton;
        internal global::System.Windows.Documents.Run PPLink;
        internal global::System.Windows.Documents.Run End;
        internal global::System.Windows.Controls.Canvas overlayCanvas;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Dormevo.Sdk;component/View/TermsUpdate.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.TitleGrid = (global::System.Windows.Controls.Grid)this.FindName("TitleGrid");
            this.Header = (global::System.Windows.Controls.StackPanel)this.FindName("Header");
            this.TitleStack = (global::System.Windows.Controls.StackPanel)this.FindName("TitleStack");
            this.TermsUpdateHeader = (global::System.Windows.Controls.TextBlock)this.FindName("TermsUpdateHeader");
            this.Para1 = (global::System.Windows.Controls.TextBlock)this.FindName("Para1");
            this.RichText = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText");
            this.TosText = (global::System.Windows.Documents.Run)this.FindName("TosText");
            this.TosButton = (global::System.Windows.Documents.Hyperlink)this.FindName("TosButton");
            this.TosLink = (global::System.Windows.Documents.Run)this.FindName("TosLink");
            this.And = (global::System.Windows.Documents.Run)this.FindName("And");
            this.PpButton = (global::System.Windows.Documents.Hyperlink)this.FindName("PpButton");
            this.PPLink = (global::System.Windows.Documents.Run)this.FindName("PPLink");
            this.End = (global::System.Windows.Documents.Run)this.FindName("End");
            this.overlayCanvas = (global::System.Windows.Controls.Canvas)this.FindName("overlayCanvas");
        }
    }
}

#pragma warning restore 1591
