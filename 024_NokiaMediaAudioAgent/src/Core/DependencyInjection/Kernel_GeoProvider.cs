/*
 * Caches the IGeoProvider built by Concrete_GeoProvider: the first Get constructs one, and later
 * calls reuse it until Clear or Rebind.
 */
using Nokia.Utilities.Phone.Location;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExclude]
    public static class Kernel_GeoProvider
    {
        #region backing fields
        private static IGeoProvider _GeoProvider;
        #endregion // backing fields


        public static IGeoProvider Get(int depth = 0)
        {
            if (_GeoProvider != null)
            {
                return _GeoProvider;
            }
            // Each call that reaches this line makes Concrete_GeoProvider build a new instance.
            _GeoProvider = Concrete_GeoProvider.Get(depth+1);
            return _GeoProvider;
        }

        public static void Clear()
        {
            _GeoProvider = null;
        }

        public static void Rebind(IGeoProvider value)
        {
            _GeoProvider = value;
        }
    }
}
