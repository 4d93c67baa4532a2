// Stand-in for Xamarin.Android's Android.App.NotificationVisibility (Notification.VISIBILITY_*).
namespace Android.App
{
    public enum NotificationVisibility
    {
        Secret = -1,
        Private = 0,
        Public = 1,
    }
}
