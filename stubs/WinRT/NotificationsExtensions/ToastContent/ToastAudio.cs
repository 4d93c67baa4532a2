// Stand-in for NotificationsExtensions' toast audio field.
namespace NotificationsExtensions.ToastContent
{
    public sealed class ToastAudio
    {
        public ToastAudioContent Content { get; set; }
    }
}
