/*
 * Lazily creates one analytics collector settings object with no dependencies;
 * Kernel_AnalyticsCollectorSettings fetches it through Get and sets it on the model it builds.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.Models.Environment.Xml;

    [CoverageExcludeAttribute]
    public static class Kernel_NokiaAnalyticsCollectorSettings
    {
        private static INokiaAnalyticsCollectorSettings _NokiaAnalyticsCollectorSettings;
        public static INokiaAnalyticsCollectorSettings Get(int depth = 0)
        {
            if (_NokiaAnalyticsCollectorSettings != null)
            {
                return _NokiaAnalyticsCollectorSettings;
            }
            lock (typeof(INokiaAnalyticsCollectorSettings))
            {
                if (_NokiaAnalyticsCollectorSettings != null)
                {
                    return _NokiaAnalyticsCollectorSettings;
                }
                // Because Get caches this object, every collector settings model wired after it
                // exists receives the same instance, until Clear or Rebind changes the field.
                NokiaAnalyticsCollectorSettings nokiaAnalyticsCollectorSettings = new NokiaAnalyticsCollectorSettings();
                 _NokiaAnalyticsCollectorSettings = nokiaAnalyticsCollectorSettings;
            }
            return _NokiaAnalyticsCollectorSettings;
        }

        public static void Clear()
        {
            _NokiaAnalyticsCollectorSettings = null;
        }

        /// <summary>
        /// Rebinding after a model has been wired leaves that model's property on the earlier
        /// object.
        /// </summary>
        public static void Rebind(INokiaAnalyticsCollectorSettings value)
        {
            _NokiaAnalyticsCollectorSettings = value;
        }
    }
}
