// Generated part of Views/Settings/Options.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.Views.Settings
{
    partial class Options : global::Windows.UI.Xaml.Controls.SettingsFlyout
    {
        internal global::Windows.UI.Xaml.Controls.TextBlock UsageDataHeading;
        internal global::Windows.UI.Xaml.Controls.TextBlock UsageDataBody;
        internal global::Windows.UI.Xaml.Controls.ToggleSwitch MusicAnalyticsSwitch;
        internal global::Windows.UI.Xaml.Controls.TextBlock LockScreenHeading;
        internal global::Windows.UI.Xaml.Controls.ToggleSwitch LockScreenSwitch;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Views/Settings/Options.xaml"));
            UsageDataHeading = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("UsageDataHeading");
            UsageDataBody = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("UsageDataBody");
            MusicAnalyticsSwitch = (global::Windows.UI.Xaml.Controls.ToggleSwitch)this.FindName("MusicAnalyticsSwitch");
            LockScreenHeading = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("LockScreenHeading");
            LockScreenSwitch = (global::Windows.UI.Xaml.Controls.ToggleSwitch)this.FindName("LockScreenSwitch");
        }
    }
}
