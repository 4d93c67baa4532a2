/*
 * Lazily creates one shared PushNotifications object, constructed with the music client factory.
 * It then receives a logger, device identifiers, notification settings, sign-in manager, store
 * settings, user preferences and a version model. Construction and storing run under a lock with a
 * second null check, and the seven property assignments follow outside the lock.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.Models.PushNotifications.IPushNotifications.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_PushNotifications 
    {
        private static global::Nokia.Media.MusicClient.Models.PushNotifications.IPushNotifications
            _PushNotifications;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.Models.PushNotifications.IPushNotifications.
        /// </summary>
        public static global::Nokia.Media.MusicClient.Models.PushNotifications.IPushNotifications Get(int depth = 0)
        {
            if (_PushNotifications != null)
            {
                return _PushNotifications;
            }

            // Uses the concrete type so the properties below can be set. The field holds the
            // interface.
            global::Nokia.Media.MusicClient.Models.PushNotifications.PushNotifications result;
            lock (typeof(global::Nokia.Media.MusicClient.Models.PushNotifications.IPushNotifications))
            {
                if (_PushNotifications != null)
                {
                    return _PushNotifications;
                }

                // The factory is fetched while the lock is held, before the field is set.
                result = new global::Nokia.Media.MusicClient.Models.PushNotifications.PushNotifications(Kernel_MusicClientFactory.Get(depth + 1));
                _PushNotifications = result;
            }

            // These run after the field is set, so a helper whose Get leads back here receives
            // this object rather than causing another build.
            result.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            result.DeviceIdentifiers = Kernel_DeviceIdentifiers.Get(depth + 1);
            result.NotificationsSettings = Kernel_NotificationsSettings.Get(depth + 1);
            result.SignInManager = Kernel_SignInManager.Get(depth + 1);
            result.StoreSettings = Kernel_StoreSettings.Get(depth + 1);
            result.UserPreferences = Kernel_UserPreferences.Get(depth + 1);
            result.VersionModel = Kernel_VersionModel.Get(depth + 1);
            return _PushNotifications;
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.Models.PushNotifications.IPushNotifications.
        /// </summary>
        public static void Clear()
        {
            // The next Get constructs a new object, fetching the factory and all seven properties
            // again.
            _PushNotifications = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.Models.PushNotifications.IPushNotifications.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.Models.PushNotifications.IPushNotifications.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.Models.PushNotifications.IPushNotifications value)
        {
            // Later Gets return a rebound value unchanged, with no properties set on it.
            _PushNotifications = value;
        }
    }
}
