// Generated part of Views/FTUPage.xaml (what the XAML build step writes): loads the page from its .xaml and finds its named elements.
namespace Nokia.DeviceHub.Views {

    public partial class FTUPage : Nokia.DeviceHub.Views.BasePage {

        internal System.Windows.Controls.Grid LayoutRoot;

        internal System.Windows.Media.Animation.Storyboard FTU1;

        internal System.Windows.Media.Animation.Storyboard FTU1_prev;

        internal System.Windows.Media.Animation.Storyboard FTU2;

        internal System.Windows.Media.Animation.Storyboard FTU2_prev;

        internal System.Windows.Media.Animation.Storyboard FTU3;

        internal System.Windows.Media.Animation.Storyboard FTU3_prev;

        internal System.Windows.Controls.TextBlock DescriptionText;

        internal System.Windows.Controls.Button previousButton;

        internal System.Windows.Controls.Button nextButton;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Nokia.DeviceHub;component/Views/FTUPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.FTU1 = ((System.Windows.Media.Animation.Storyboard)(this.FindName("FTU1")));
            this.FTU1_prev = ((System.Windows.Media.Animation.Storyboard)(this.FindName("FTU1_prev")));
            this.FTU2 = ((System.Windows.Media.Animation.Storyboard)(this.FindName("FTU2")));
            this.FTU2_prev = ((System.Windows.Media.Animation.Storyboard)(this.FindName("FTU2_prev")));
            this.FTU3 = ((System.Windows.Media.Animation.Storyboard)(this.FindName("FTU3")));
            this.FTU3_prev = ((System.Windows.Media.Animation.Storyboard)(this.FindName("FTU3_prev")));
            this.DescriptionText = ((System.Windows.Controls.TextBlock)(this.FindName("DescriptionText")));
            this.previousButton = ((System.Windows.Controls.Button)(this.FindName("previousButton")));
            this.nextButton = ((System.Windows.Controls.Button)(this.FindName("nextButton")));
        }
    }
}
