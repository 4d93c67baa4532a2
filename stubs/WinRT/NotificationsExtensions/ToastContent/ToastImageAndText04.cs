// Stand-in for NotificationsExtensions' ToastImageAndText04 content.
namespace NotificationsExtensions.ToastContent
{
    public sealed class ToastImageAndText04 : ToastContentBase
    {
        internal ToastImageAndText04()
            : base("ToastImageAndText04")
        {
            Image = base.Image();
            TextHeading = Text();
            TextBody1 = Text();
            TextBody2 = Text();
        }

        public new NotificationContentImage Image { get; }

        public NotificationContentText TextHeading { get; }

        public NotificationContentText TextBody1 { get; }

        public NotificationContentText TextBody2 { get; }
    }
}
