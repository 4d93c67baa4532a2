// Generated part of the page (what the XAML build step writes): the named elements of LandingScreen.xaml and
// InitializeComponent, which loads the shipped .xaml and looks them up.
#pragma warning disable 1591

namespace Nokia.Noa.Sdk.View
{
    partial class LandingScreen : global::System.Windows.Controls.UserControl
    {
        internal global::System.Windows.Controls.Grid LayoutRoot;
        internal global::System.Windows.Controls.ScrollViewer scrollViewer;
        internal global::System.Windows.Controls.Grid FullContent;
        internal global::System.Windows.Controls.TextBlock LandingScreenLabel;
        internal global::System.Windows.Controls.TextBlock RichText;
        internal global::System.Windows.Controls.Button SignInButton;
        internal global::System.Windows.Controls.Button CreateNewButton;
        internal global::System.Windows.Controls.HyperlinkButton DontRememberPasswordLink;
        internal global::System.Windows.Controls.HyperlinkButton LearnMoreLink;
        internal global::System.Windows.Controls.ContentControl federationListControl;
        internal global::System.Windows.Controls.StackPanel federationContainer;
        internal global::System.Windows.Controls.Grid LearnMoreGrid;
        internal global::System.Windows.Controls.TextBlock LearnMoreText;
        internal global::System.Windows.Controls.Button LearnMoreCloseButton;
        internal global::System.Windows.Controls.Grid ProvisioningDataErrorGrid;
        internal global::System.Windows.Controls.TextBlock ProvisioningDataErrorText;
        internal global::System.Windows.Controls.Button ProvisioningDataErrorCloseButton;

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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.Noa.Sdk;component/View/LandingScreen.xaml", System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.scrollViewer = (global::System.Windows.Controls.ScrollViewer)this.FindName("scrollViewer");
            this.FullContent = (global::System.Windows.Controls.Grid)this.FindName("FullContent");
            this.LandingScreenLabel = (global::System.Windows.Controls.TextBlock)this.FindName("LandingScreenLabel");
            this.RichText = (global::System.Windows.Controls.TextBlock)this.FindName("RichText");
            this.SignInButton = (global::System.Windows.Controls.Button)this.FindName("SignInButton");
            this.CreateNewButton = (global::System.Windows.Controls.Button)this.FindName("CreateNewButton");
            this.DontRememberPasswordLink = (global::System.Windows.Controls.HyperlinkButton)this.FindName("DontRememberPasswordLink");
            this.LearnMoreLink = (global::System.Windows.Controls.HyperlinkButton)this.FindName("LearnMoreLink");
            this.federationListControl = (global::System.Windows.Controls.ContentControl)this.FindName("federationListControl");
            this.federationContainer = (global::System.Windows.Controls.StackPanel)this.FindName("federationContainer");
            this.LearnMoreGrid = (global::System.Windows.Controls.Grid)this.FindName("LearnMoreGrid");
            this.LearnMoreText = (global::System.Windows.Controls.TextBlock)this.FindName("LearnMoreText");
            this.LearnMoreCloseButton = (global::System.Windows.Controls.Button)this.FindName("LearnMoreCloseButton");
            this.ProvisioningDataErrorGrid = (global::System.Windows.Controls.Grid)this.FindName("ProvisioningDataErrorGrid");
            this.ProvisioningDataErrorText = (global::System.Windows.Controls.TextBlock)this.FindName("ProvisioningDataErrorText");
            this.ProvisioningDataErrorCloseButton = (global::System.Windows.Controls.Button)this.FindName("ProvisioningDataErrorCloseButton");
        }
    }
}

#pragma warning restore 1591
