// Stand-in for NotificationsExtensions' IToastNotificationContent.
using Windows.UI.Notifications;

namespace NotificationsExtensions.ToastContent
{
    public interface IToastNotificationContent
    {
        ToastAudio Audio { get; }
        string Launch { get; set; }
        ToastNotification CreateNotification();
    }
}
