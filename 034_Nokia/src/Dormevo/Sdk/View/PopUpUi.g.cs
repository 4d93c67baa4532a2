// Generated part of the page (what the XAML build step writes): the named elements of PopUpUi.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Dormevo.Sdk.View
{
    partial class PopUpUi : global::Windows.UI.Xaml.Controls.UserControl
    {
        internal global::Windows.UI.Xaml.Controls.Grid LayoutRoot;
        internal global::Windows.UI.Xaml.Controls.ColumnDefinition TextColumn;
        internal global::Windows.UI.Xaml.Controls.RowDefinition HeaderRow;
        internal global::Windows.UI.Xaml.Controls.RowDefinition TextRow;
        internal global::Windows.UI.Xaml.Controls.RowDefinition LinkRow1;
        internal global::Windows.UI.Xaml.Controls.RowDefinition LinkRow2;
        internal global::Windows.UI.Xaml.Controls.TextBlock TitleLabel;
        internal global::Windows.UI.Xaml.Controls.HyperlinkButton IDontRememberMyPasswordLink;
        internal global::Windows.UI.Xaml.Controls.Grid ButtonGrid;
        internal global::Windows.UI.Xaml.Controls.Button YesButton;
        internal global::Windows.UI.Xaml.Controls.Button CloseButton;
        internal global::Windows.UI.Xaml.Controls.RichTextBlock InfoLabel;
        internal global::Windows.UI.Xaml.Controls.TextBlock InfoLabelRunOne;
        internal global::Windows.UI.Xaml.Controls.TextBlock InfoLabelRunTwo;
        internal global::Windows.UI.Xaml.Controls.TextBlock InfoLabelRunThree;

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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Nokia.Dormevo.Sdk/View/PopUpUi.xaml"));
            this.LayoutRoot = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("LayoutRoot");
            this.TextColumn = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("TextColumn");
            this.HeaderRow = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("HeaderRow");
            this.TextRow = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("TextRow");
            this.LinkRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("LinkRow1");
            this.LinkRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("LinkRow2");
            this.TitleLabel = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("TitleLabel");
            this.IDontRememberMyPasswordLink = (global::Windows.UI.Xaml.Controls.HyperlinkButton)this.FindName("IDontRememberMyPasswordLink");
            this.ButtonGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ButtonGrid");
            this.YesButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("YesButton");
            this.CloseButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("CloseButton");
            this.InfoLabel = (global::Windows.UI.Xaml.Controls.RichTextBlock)this.FindName("InfoLabel");
            this.InfoLabelRunOne = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("InfoLabelRunOne");
            this.InfoLabelRunTwo = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("InfoLabelRunTwo");
            this.InfoLabelRunThree = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("InfoLabelRunThree");
        }

        /// <summary>
        /// Connects event handlers to the elements numbered by the XAML build step. Here the
        /// handlers are hooked by the XAML reader when InitializeComponent loads the page, so
        /// there are no numbered connections.
        /// </summary>
        void global::Windows.UI.Xaml.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            _contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
