// Stand-in for NotificationsExtensions' image field of a notification template.
namespace NotificationsExtensions
{
    public sealed class NotificationContentImage
    {
        public string Src { get; set; }

        public string Alt { get; set; }
    }
}
