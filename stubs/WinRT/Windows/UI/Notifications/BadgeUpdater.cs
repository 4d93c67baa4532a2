// Stand-in for Windows.UI.Notifications.BadgeUpdater (Windows Runtime): the badge value is kept for the
// host (BadgeUpdateManager.CurrentBadge).
namespace Windows.UI.Notifications
{
    public sealed class BadgeUpdater
    {
        internal BadgeUpdater()
        {
        }

        public void Update(BadgeNotification notification)
        {
            var badge = notification.Content.DocumentElement;
            BadgeUpdateManager.CurrentBadge = badge == null ? null : badge.GetAttribute("value");
        }

        public void Clear()
        {
            BadgeUpdateManager.CurrentBadge = null;
        }
    }
}
