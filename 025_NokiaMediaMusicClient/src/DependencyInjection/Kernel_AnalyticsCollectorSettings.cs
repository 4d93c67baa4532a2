/*
 * Lazily creates the analytics collector settings model, stores it, then fills its
 * collector-settings and version properties from their own Get methods. Clear drops the stored
 * instance so the next Get builds a new one; Rebind substitutes any implementation, which Get then
 * returns untouched.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Service.Analytics;
    using Nokia.Media.MusicClient.Models.Environment;

    [CoverageExcludeAttribute]
    public static class Kernel_AnalyticsCollectorSettings
    {
        private static IAnalyticsCollectorSettings _AnalyticsCollectorSettings;
        public static IAnalyticsCollectorSettings Get(int depth = 0)
        {
            if (_AnalyticsCollectorSettings != null)
            {
                return _AnalyticsCollectorSettings;
            }
            AnalyticsCollectorSettingsModel analyticsCollectorSettingsModel;
            lock (typeof(IAnalyticsCollectorSettings))
            {
                if (_AnalyticsCollectorSettings != null)
                {
                    return _AnalyticsCollectorSettings;
                }
                analyticsCollectorSettingsModel = new AnalyticsCollectorSettingsModel();
                // The model is stored before its properties are set outside the lock, so a caller
                // arriving in between can get it with those properties still unset.
                _AnalyticsCollectorSettings = analyticsCollectorSettingsModel;
            }
            analyticsCollectorSettingsModel.NokiaAnalyticsCollectorSettings = Kernel_NokiaAnalyticsCollectorSettings.Get(depth + 1);
            analyticsCollectorSettingsModel.VersionModel = Kernel_VersionModel.Get(depth + 1);
            return _AnalyticsCollectorSettings;
        }

        public static void Clear()
        {
            _AnalyticsCollectorSettings = null;
        }

        public static void Rebind(IAnalyticsCollectorSettings value)
        {
            _AnalyticsCollectorSettings = value;
        }
    }
}
