// Generated part of UserControls/StaticNotifications.xaml (written as the XAML compiler would: InitializeComponent loads the .xaml
// shipped with the build and binds the x:Name fields).
namespace Nokia.Entertainment.Music.Client.UserControls
{
    partial class StaticNotifications : global::Nokia.Entertainment.Music.Client.UserControls.MusicUserControl
    {
        internal global::Windows.UI.Xaml.DataTemplate InternetConnectionTemplate;
        internal global::Windows.UI.Xaml.DataTemplate StoreDownloadTemplate;
        internal global::Nokia.Entertainment.Music.Client.DataTemplateSelectors.StaticNotificationTemplateSelector StaticNotificationTemplateSelector;
        internal global::Windows.UI.Xaml.Controls.ItemsControl StatusIndicator;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///UserControls/StaticNotifications.xaml"));
            InternetConnectionTemplate = (global::Windows.UI.Xaml.DataTemplate)this.FindName("InternetConnectionTemplate");
            StoreDownloadTemplate = (global::Windows.UI.Xaml.DataTemplate)this.FindName("StoreDownloadTemplate");
            StaticNotificationTemplateSelector = (global::Nokia.Entertainment.Music.Client.DataTemplateSelectors.StaticNotificationTemplateSelector)this.FindName("StaticNotificationTemplateSelector");
            StatusIndicator = (global::Windows.UI.Xaml.Controls.ItemsControl)this.FindName("StatusIndicator");
        }
    }
}
