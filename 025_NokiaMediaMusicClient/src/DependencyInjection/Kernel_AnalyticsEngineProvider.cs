/*
 * Lazily creates one analytics engine provider from the collector settings, device identifiers and
 * application culture, each fetched through its own Get, and keeps it until Clear or Rebind
 * replaces the stored reference.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Service.Analytics;

    [CoverageExcludeAttribute]
    public static class Kernel_AnalyticsEngineProvider
    {
        private static IAnalyticsEngineProvider _AnalyticsEngineProvider;
        public static IAnalyticsEngineProvider Get(int depth = 0)
        {
            if (_AnalyticsEngineProvider != null)
            {
                return _AnalyticsEngineProvider;
            }
            lock (typeof(IAnalyticsEngineProvider))
            {
                if (_AnalyticsEngineProvider != null)
                {
                    return _AnalyticsEngineProvider;
                }
                // All three dependencies are resolved inside the lock, so their own construction
                // happens while this type's lock is held; depth rises by one for each nested
                // lookup.
                AnalyticsEngineProvider analyticsEngineProvider = new AnalyticsEngineProvider(DependencyInjection.Kernel_AnalyticsCollectorSettings.Get(depth + 1), Kernel_DeviceIdentifiers.Get(depth + 1), Kernel_ApplicationCulture.Get(depth + 1));
                 _AnalyticsEngineProvider = analyticsEngineProvider;
            }
            return _AnalyticsEngineProvider;
        }

        public static void Clear()
        {
            _AnalyticsEngineProvider = null;
        }

        public static void Rebind(IAnalyticsEngineProvider value)
        {
            _AnalyticsEngineProvider = value;
        }
    }
}
