// Generated part of Views/Settings/AboutView.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Settings
{
    partial class AboutView : global::Windows.UI.Xaml.Controls.SettingsFlyout
    {
        internal global::Windows.UI.Xaml.Controls.TextBlock AboutLegalNotice1;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Settings/AboutView.xaml"));
            AboutLegalNotice1 = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("AboutLegalNotice1");
        }
    }
}
