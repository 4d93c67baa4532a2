/*
 * Lazily builds one audio quality manager from the settings, entitlements, network information and
 * dispatcher bindings, adds the device identifier and analytics through setters, and caches it for
 * every later Get.
 */
using Nokia.Entertainment.Music.Client.Models.Premium;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_AudioQualityManager
    {
        private static IAudioQualityManager _AudioQualityManager;

        internal static IAudioQualityManager Get()
        {
            if (_AudioQualityManager != null)
            {
                return _AudioQualityManager;
            }

            // Kernel_UserEntitlements returns the shared UserEntitlements object, the same one
            // Subscription receives through Kernel_SetUserEntitlements, unless either binding was
            // rebound first.
            _AudioQualityManager = new AudioQualityManager(Kernel_SettingsService.Get(), Kernel_UserEntitlements.Get(), Kernel_DeviceNetworkInformation.Get(), Kernel_Dispatcher.Get())
            {
                DeviceIdentifier = Kernel_DeviceIdentifier.Get(),
                MusicAnalytics = Kernel_MusicAnalytics.Get(),
            };

            return _AudioQualityManager;
        }

        internal static void Clear()
        {
            _AudioQualityManager = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="IAudioQualityManager"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="IAudioQualityManager"/></param>
        internal static void Rebind(IAudioQualityManager value)
        {
            _AudioQualityManager = value;
        }
    }
}
