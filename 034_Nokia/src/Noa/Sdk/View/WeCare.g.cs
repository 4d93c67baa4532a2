// Generated part of the page (what the XAML build step writes): the named elements of WeCare.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class WeCare : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.StackPanel TitleGrid;
        internal global::System.Windows.Controls.TextBlock PageTitle;
        internal global::System.Windows.Controls.TextBlock WeCareContent1;
        internal global::System.Windows.Controls.TextBlock WeCareContent2;
        internal global::System.Windows.Controls.RichTextBox RichText;
        internal global::System.Windows.Documents.Run TosText;
        internal global::System.Windows.Documents.Hyperlink TosButton;
        internal global::System.Windows.Documents.Run TosLink;
        internal global::System.Windows.Documents.Run And;
        internal global::System.Windows.Documents.Hyperlink PpButton;
        internal global::System.Windows.Documents.Run PPLink;
        internal global::System.Windows.Documents.Run End;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/WeCare.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.TitleGrid = (global::System.Windows.Controls.StackPanel)this.FindName("TitleGrid");
            this.PageTitle = (global::System.Windows.Controls.TextBlock)this.FindName("PageTitle");
            this.WeCareContent1 = (global::System.Windows.Controls.TextBlock)this.FindName("WeCareContent1");
            this.WeCareContent2 = (global::System.Windows.Controls.TextBlock)this.FindName("WeCareContent2");
            this.RichText = (global::System.Windows.Controls.RichTextBox)this.FindName("RichText");
            this.TosText = (global::System.Windows.Documents.Run)this.FindName("TosText");
            this.TosButton = (global::System.Windows.Documents.Hyperlink)this.FindName("TosButton");
            this.TosLink = (global::System.Windows.Documents.Run)this.FindName("TosLink");
            this.And = (global::System.Windows.Documents.Run)this.FindName("And");
            this.PpButton = (global::System.Windows.Documents.Hyperlink)this.FindName("PpButton");
            this.PPLink = (global::System.Windows.Documents.Run)this.FindName("PPLink");
            this.End = (global::System.Windows.Documents.Run)this.FindName("End");
        }
    }
}

#pragma warning restore 1591
