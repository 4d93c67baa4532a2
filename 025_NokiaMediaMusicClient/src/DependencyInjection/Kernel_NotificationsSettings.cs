/*
 * Lazily creates one notifications settings object with no dependencies and hands the same
 * instance to every caller until Clear or Rebind replaces the stored reference.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.Models.Environment.Xml;

    [CoverageExcludeAttribute]
    public static class Kernel_NotificationsSettings
    {
        private static INotificationsSettings _NotificationsSettings;
        public static INotificationsSettings Get(int depth = 0)
        {
            if (_NotificationsSettings != null)
            {
                return _NotificationsSettings;
            }
            // Only the first calls reach this lock; the field is assigned inside it, so a thread
            // waiting here finds it set and returns early.
            lock (typeof(INotificationsSettings))
            {
                if (_NotificationsSettings != null)
                {
                    return _NotificationsSettings;
                }
                NotificationsSettings notificationsSettings = new NotificationsSettings();
                 _NotificationsSettings = notificationsSettings;
            }
            return _NotificationsSettings;
        }

        public static void Clear()
        {
            _NotificationsSettings = null;
        }

        public static void Rebind(INotificationsSettings value)
        {
            _NotificationsSettings = value;
        }
    }
}
