// Generated part of UserControls/ApplicationProgressControl.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.UserControls
{
    partial class ApplicationProgressControl : global::Windows.UI.Xaml.Controls.UserControl
    {
        internal global::Windows.UI.Xaml.Controls.ProgressBar _progressBar;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///UserControls/ApplicationProgressControl.xaml"));
            _progressBar = (global::Windows.UI.Xaml.Controls.ProgressBar)this.FindName("_progressBar");
        }
    }
}
