// Stand-in for NotificationsExtensions' ToastAudioContent.
namespace NotificationsExtensions.ToastContent
{
    public enum ToastAudioContent
    {
        Default = 0,
        Silent = 1,
    }
}
