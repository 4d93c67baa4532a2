// Generated part of Views/ExtendedSplashScreen.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views
{
    partial class ExtendedSplashScreen : global::Windows.UI.Xaml.Controls.UserControl
    {
        internal global::Windows.UI.Xaml.Controls.Image SplashImage;
        internal global::Windows.UI.Xaml.Controls.ProgressRing SplashProgressRing;
        internal global::Windows.UI.Xaml.Controls.TextBlock StatusText;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/ExtendedSplashScreen.xaml"));
            SplashImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("SplashImage");
            SplashProgressRing = (global::Windows.UI.Xaml.Controls.ProgressRing)this.FindName("SplashProgressRing");
            StatusText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("StatusText");
        }
    }
}
