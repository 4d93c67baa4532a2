/*
 * Builds a GeoProvider from the geo provider settings and the application settings singleton.
 */
using Nokia.Utilities.Phone.Location;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExclude]
    public static class Concrete_GeoProvider
    {
        #region backing fields
        private static GeoProvider _GeoProvider;
        #endregion // backing fields

        /// <summary>
        /// Builds a new instance on every call and overwrites the field, which Get never reads;
        /// caching happens one level up, in Kernel_GeoProvider.
        /// </summary>
        public static GeoProvider Get(int depth = 0)
        {
            _GeoProvider = new GeoProvider(Kernel_GeoProviderSettings.Get(depth + 1), Kernel_ApplicationSettings.Get(depth + 1));
            return _GeoProvider;
        }

        public static void Clear()
        {
            _GeoProvider = null;
        }

        public static void Rebind(GeoProvider value)
        {
            _GeoProvider = value;
        }
    }
}
