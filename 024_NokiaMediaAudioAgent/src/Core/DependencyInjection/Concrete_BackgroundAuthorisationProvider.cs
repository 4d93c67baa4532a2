using System.Threading;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    /// <summary>
    /// Single concrete authorisation provider shared by both the authorisation and auth-header
    /// interface bindings.
    /// </summary>
    [CoverageExclude]
    public static class Concrete_BackgroundAuthorisationProvider
    {

        #region backing fields
        private static BackgroundAuthorisationProvider _BackgroundAuthorisationProvider;
        #endregion // backing fields


        public static BackgroundAuthorisationProvider Get(int depth = 0)
        {
            if (_BackgroundAuthorisationProvider != null)
            {
                return _BackgroundAuthorisationProvider;
            }


            // use Monitor so the withinLock block can be null tested
            lock (typeof (BackgroundAuthorisationProvider))
            {
                // A thread that finds the instance already made returns here without running the
                // property assignments below.
                if (_BackgroundAuthorisationProvider != null)
                {
                    return _BackgroundAuthorisationProvider;
                }

                _BackgroundAuthorisationProvider = new BackgroundAuthorisationProvider();
            } 


            // The properties are set outside the lock, after the field is published, so a
            // concurrent fast-path Get can return the object before its dependencies are assigned.
            _BackgroundAuthorisationProvider.ClientLogger = Kernel_MusicClientLogger.Get(depth+1);
            _BackgroundAuthorisationProvider.MusicApiFactory = Kernel_MusicClientFactory.Get(depth+1);
            _BackgroundAuthorisationProvider.NokiaAccountSettings = Kernel_NokiaAccountSettings.Get(depth+1);
            _BackgroundAuthorisationProvider.PlayerEventsManager = Kernel_PlayerEventsManager.Get(depth+1);
            _BackgroundAuthorisationProvider.Serialiser = Kernel_Serialiser.Get(depth+1);

            return _BackgroundAuthorisationProvider;
        }

        /// <summary>
        /// Interface bindings that already cached the old instance keep it after Clear.
        /// </summary>
        public static void Clear()
        {
            _BackgroundAuthorisationProvider = null;
        }

        public static void Rebind(BackgroundAuthorisationProvider value)
        {
            _BackgroundAuthorisationProvider = value;
        }
    }
}
