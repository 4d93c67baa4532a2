// Stand-in for NotificationsExtensions' TileWidePeekImage02 content (wide tile, with square content).
using Windows.UI.Notifications;

namespace NotificationsExtensions.TileContent
{
    public sealed class TileWidePeekImage02 : NotificationContent
    {
        internal TileWidePeekImage02()
            : base("TileWidePeekImage02")
        {
            Image = base.Image();
            TextHeading = Text();
            TextBody1 = Text();
            TextBody2 = Text();
            TextBody3 = Text();
            TextBody4 = Text();
        }

        public new NotificationContentImage Image { get; }

        public NotificationContentText TextHeading { get; }

        public NotificationContentText TextBody1 { get; }

        public NotificationContentText TextBody2 { get; }

        public NotificationContentText TextBody3 { get; }

        public NotificationContentText TextBody4 { get; }

        public TileSquarePeekImageAndText02 SquareContent { get; set; }

        public TileNotification CreateNotification()
        {
            string xml = "<tile><visual>" + BindingXml() + (SquareContent != null ? SquareContent.BindingXml() : string.Empty) + "</visual></tile>";
            return new TileNotification(Document(xml));
        }
    }
}
