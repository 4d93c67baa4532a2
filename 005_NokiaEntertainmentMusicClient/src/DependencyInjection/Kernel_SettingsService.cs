using Nokia.Entertainment.Music.Client.Models.Application;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{

    /// <summary>
    /// Holds the shared settings service used by subscriptions, audio quality and the survey
    /// trigger manager.
    /// </summary>
    [CoverageExclude]
    internal static class Kernel_SettingsService
    {
        private static ISettingsService _SettingsService;

        internal static ISettingsService Get()
        {
            if (_SettingsService != null)
            {
                return _SettingsService;
            }

            // Every consumer gets this same instance, so a Rebind before first use decides what
            // all of them see.
            return _SettingsService = new SettingsService();
        }

        internal static void Clear()
        {
            _SettingsService = null;
        }

        /// <summary>
        /// Changes the Kernel binding to the passed <see cref="ISettingsService"/>.
        /// </summary>
        /// <param name="value">The instance to bind as <see cref="ISettingsService"/></param>
        internal static void Rebind(ISettingsService value)
        {
            _SettingsService = value;
        }
    }
}
