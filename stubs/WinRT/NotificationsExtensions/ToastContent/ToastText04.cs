// Stand-in for NotificationsExtensions' ToastText04 content.
namespace NotificationsExtensions.ToastContent
{
    public sealed class ToastText04 : ToastContentBase
    {
        internal ToastText04()
            : base("ToastText04")
        {
            TextHeading = Text();
            TextBody1 = Text();
            TextBody2 = Text();
        }

        public NotificationContentText TextHeading { get; }

        public NotificationContentText TextBody1 { get; }

        public NotificationContentText TextBody2 { get; }
    }
}
