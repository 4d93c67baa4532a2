// Stand-in for NotificationsExtensions' text field of a notification template.
namespace NotificationsExtensions
{
    public sealed class NotificationContentText
    {
        public string Text { get; set; }
    }
}
