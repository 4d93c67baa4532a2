/*
 * Lazily creates one shared LiveTileNotificationPromptSettings object. It is exposed through the
 * interface in the LiveTileNotificationPrompt namespace but built from the class in the
 * LiveTileNotification namespace. Get builds and stores it under a lock with a second null check.
 * Then, outside the lock, it sets the dispatcher, application settings, navigation and user
 * preferences from other Kernel_ helpers. The inbox and live tile notification view model helpers
 * both receive this same object.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable CS0108
#pragma warning disable CS0109

namespace Nokia.Media.MusicClient.DependencyInjection
{
    /// <summary>
    /// A helper class for managing instance of Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt.ILiveTileNotificationPromptSettings.
    /// </summary>
    [CoverageExcludeAttribute]
    public static class Kernel_LiveTileNotificationPromptSettings 
    {
        private static global::Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt.ILiveTileNotificationPromptSettings
            _LiveTileNotificationPromptSettings;

        /// <summary>
        /// Gets an instance of Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt.ILiveTileNotificationPromptSettings.
        /// </summary>
        public static global::Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt.ILiveTileNotificationPromptSettings Get(int depth = 0)
        {
            if (_LiveTileNotificationPromptSettings != null)
            {
                return _LiveTileNotificationPromptSettings;
            }

            // Typed as the concrete class so the four properties below can be set. The field and
            // Get's return type use the interface.
            global::Nokia.Media.MusicClient.Models.LiveTileNotification.LiveTileNotificationPromptSettings result;
            // Locks on the interface's Type object. A thread that waited here returns the stored
            // instance at the re-check below.
            lock (typeof(global::Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt.ILiveTileNotificationPromptSettings))
            {
                if (_LiveTileNotificationPromptSettings != null)
                {
                    return _LiveTileNotificationPromptSettings;
                }

                result = new global::Nokia.Media.MusicClient.Models.LiveTileNotification.LiveTileNotificationPromptSettings();
                _LiveTileNotificationPromptSettings = result;
            }

            // Assigned after the field is set, so a helper whose Get leads back here gets this
            // object instead of causing a second build.
            result.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            result.ApplicationSettings = Kernel_ApplicationSettings.Get(depth + 1);
            result.Navigation = Kernel_NavigationModel.Get(depth + 1);
            result.UserPreferences = Kernel_UserPreferences.Get(depth + 1);
            return _LiveTileNotificationPromptSettings;
        }

        /// <summary>
        /// Clears the instance of Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt.ILiveTileNotificationPromptSettings.
        /// </summary>
        public static void Clear()
        {
            _LiveTileNotificationPromptSettings = null;
        }

        /// <summary>
        /// Rebinds the specified instance of Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt.ILiveTileNotificationPromptSettings.
        /// </summary>
        /// <param name="value">An instance of Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt.ILiveTileNotificationPromptSettings.</param>
        public static void Rebind(global::Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt.ILiveTileNotificationPromptSettings value)
        {
            // Later Gets return a rebound value as given, without setting the four properties on
            // it.
            _LiveTileNotificationPromptSettings = value;
        }
    }
}
