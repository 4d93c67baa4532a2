/*
 * Holds one shared GeoProvider for the process. Get builds it lazily from the geo-provider
 * settings and application settings singletons. Clear drops it so that the next Get builds a fresh
 * one, and Rebind swaps in any instance.
 */
using Nokia.Utilities.Phone.Location;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Concrete_GeoProvider
    {
        #region Fields (1) 

        private static GeoProvider _GeoProvider;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static GeoProvider Get(int depth = 0)
        {
            if (_GeoProvider != null)
            {
                return _GeoProvider;
            }
            // The second null check under the lock stops two racing first callers from building
            // two providers.
            lock (typeof (GeoProvider))
            {
                if (_GeoProvider != null)
                {
                    return _GeoProvider;
                }
                _GeoProvider = new GeoProvider(Kernel_GeoProviderSettings.Get(depth + 1), Kernel_ApplicationSettings.Get(depth + 1));
                return _GeoProvider;
            }
        }

        public static void Clear()
        {
            _GeoProvider = null;
        }
        public static void Rebind(GeoProvider value)
        {
            _GeoProvider = value;
        }

        #endregion Methods 
    }
}
#pragma warning restore 419
