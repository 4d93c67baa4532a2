// Stand-in for Windows.UI.Notifications.BadgeUpdateManager (Windows Runtime).
namespace Windows.UI.Notifications
{
    public static class BadgeUpdateManager
    {
        /// <summary>Host hook: the badge the app tile shows now (a number or glyph name), or null.</summary>
        public static string CurrentBadge { get; internal set; }

        public static BadgeUpdater CreateBadgeUpdaterForApplication()
        {
            return new BadgeUpdater();
        }
    }
}
