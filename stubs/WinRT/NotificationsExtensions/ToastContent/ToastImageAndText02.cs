// Stand-in for NotificationsExtensions' ToastImageAndText02 content.
namespace NotificationsExtensions.ToastContent
{
    public sealed class ToastImageAndText02 : ToastContentBase
    {
        internal ToastImageAndText02()
            : base("ToastImageAndText02")
        {
            Image = base.Image();
            TextHeading = Text();
            TextBodyWrap = Text();
        }

        public new NotificationContentImage Image { get; }

        public NotificationContentText TextHeading { get; }

        public NotificationContentText TextBodyWrap { get; }
    }
}
