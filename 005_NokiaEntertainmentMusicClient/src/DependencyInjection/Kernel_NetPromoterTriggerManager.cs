/*
 * Lazily builds one trigger manager wired to the settings, message dialog, setting flyouts,
 * version model and player bindings, and caches it for later Get calls.
 */
using Nokia.Entertainment.Music.Client.Models.NetPromoterScore;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    [CoverageExclude]
    internal static class Kernel_NetPromoterTriggerManager
    {
        private static INetPromoterTriggerManager _NetPromoterTriggerManager;

        internal static INetPromoterTriggerManager Get()
        {
            if (_NetPromoterTriggerManager != null)
            {
                return _NetPromoterTriggerManager;
            }

            // The player is looked up last, and the player model requests this binding while its
            // own properties are being wired.
            return _NetPromoterTriggerManager = new NetPromoterTriggerManager
            {
                SettingsService = Kernel_SettingsService.Get(),
                MessageDialog = Kernel_MessageDialog.Get(),
                SettingFlyouts = Kernel_SettingFlyouts.Get(),
                VersionModel = Kernel_VersionModel.Get(),
                Player = Kernel_Player.Get(),
            };
        }

        internal static void Clear()
        {
            _NetPromoterTriggerManager = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="INetPromoterTriggerManager"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="INetPromoterTriggerManager"/></param>
        internal static void Rebind(INetPromoterTriggerManager value)
        {
            // The player holds a rebound manager only if Rebind runs before the player model is
            // first built.
            _NetPromoterTriggerManager = value;
        }
    }
}
