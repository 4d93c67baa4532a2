// Stand-in for Windows.UI.Notifications.NotificationSetting (Windows Runtime).
namespace Windows.UI.Notifications
{
    public enum NotificationSetting
    {
        Enabled = 0,
        DisabledForApplication = 1,
        DisabledForUser = 2,
        DisabledByGroupPolicy = 3,
        DisabledByManifest = 4,
    }
}
