using Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.DataTemplateSelectors
{
    /// <summary>
    /// Picks the banner template of a static notification: the store download progress banner
    /// or the no-internet-connection banner.
    /// </summary>
    internal sealed class StaticNotificationTemplateSelector : DataTemplateSelector
    {
        public DataTemplate InternetConnectionTemplate { get; set; }

        public DataTemplate StoreDownloadTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            if (item is StoreDownloadStaticNotification)
            {
                return StoreDownloadTemplate;
            }

            if (item is NoInternetConnectionStaticNotification)
            {
                return InternetConnectionTemplate;
            }

            return base.SelectTemplateCore(item, container);
        }
    }
}
