/*
 * Caches the IApplicationCulture view of the shared culture object and takes that object from
 * Concrete_ApplicationCulture on first use.
 */
using Nokia.Utilities.Culture;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExclude]
    public static class Kernel_ApplicationCulture
    {

        #region backing fields
        private static IApplicationCulture _ApplicationCulture;
        #endregion // backing fields


        public static IApplicationCulture Get(int depth = 0)
        {
            if (_ApplicationCulture != null)
            {
                return _ApplicationCulture;
            }
            _ApplicationCulture = Concrete_ApplicationCulture.Get(depth+1);
            return _ApplicationCulture;
        }

        /// <summary>
        /// Resets only this cache. The next Get returns the concrete singleton again unless
        /// Concrete_ApplicationCulture was cleared as well.
        /// </summary>
        public static void Clear()
        {
            _ApplicationCulture = null;
        }

        public static void Rebind(IApplicationCulture value)
        {
            _ApplicationCulture = value;
        }
    }
}
