/*
 * Caches the auth-header view of the BackgroundAuthorisationProvider singleton, so this class and
 * Kernel_BackgroundAuthorisationProvider hand out the same object.
 */
using Nokia.Music.Internal.Authorization;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExclude]
    public static class Kernel_AuthHeaderDataProvider
    {
        #region backing fields
        private static IAuthHeaderDataProvider _AuthHeaderDataProvider;
        #endregion // backing fields


        public static IAuthHeaderDataProvider Get(int depth = 0)
        {
            if (_AuthHeaderDataProvider != null)
            {
                return _AuthHeaderDataProvider;
            }
            // The assignment compiles without a cast, so BackgroundAuthorisationProvider must
            // implement IAuthHeaderDataProvider.
            _AuthHeaderDataProvider = Concrete_BackgroundAuthorisationProvider.Get(depth+1);
            return _AuthHeaderDataProvider;
        }

        public static void Clear()
        {
            _AuthHeaderDataProvider = null;
        }

        public static void Rebind(IAuthHeaderDataProvider value)
        {
            _AuthHeaderDataProvider = value;
        }
    }
}
