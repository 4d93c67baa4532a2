// Stand-in for NotificationsExtensions' TileSquarePeekImageAndText02 content.
namespace NotificationsExtensions.TileContent
{
    public sealed class TileSquarePeekImageAndText02 : NotificationContent
    {
        internal TileSquarePeekImageAndText02()
            : base("TileSquarePeekImageAndText02")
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
