/*
 * Caches the IBackgroundAuthorisationProvider view of the concrete singleton, which
 * Concrete_BackgroundAuthorisationProvider wires with a logger, a music API factory, account
 * settings, an events manager and a serialiser when it first creates it.
 */
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExclude]
    public static class Kernel_BackgroundAuthorisationProvider
    {

        #region backing fields
        private static IBackgroundAuthorisationProvider _BackgroundAuthorisationProvider;
        #endregion // backing fields


        public static IBackgroundAuthorisationProvider Get(int depth = 0)
        {
            if (_BackgroundAuthorisationProvider != null)
            {
                return _BackgroundAuthorisationProvider;
            }
            _BackgroundAuthorisationProvider = Concrete_BackgroundAuthorisationProvider.Get(depth+1);
            return _BackgroundAuthorisationProvider;
        }

        /// <summary>
        /// Clearing this cache alone leaves the concrete singleton in place, so the next Get
        /// returns that same object again.
        /// </summary>
        public static void Clear()
        {
            _BackgroundAuthorisationProvider = null;
        }

        public static void Rebind(IBackgroundAuthorisationProvider value)
        {
            _BackgroundAuthorisationProvider = value;
        }
    }
}
