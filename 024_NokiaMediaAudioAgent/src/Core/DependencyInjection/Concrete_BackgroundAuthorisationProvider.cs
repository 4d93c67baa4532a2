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

                var provider = new BackgroundAuthorisationProvider();

                // The properties are set inside the lock, before the field is published, so a
                // concurrent fast-path Get only sees a fully assigned object.
                provider.ClientLogger = Kernel_MusicClientLogger.Get(depth+1);
                provider.MusicApiFactory = Kernel_MusicClientFactory.Get(depth+1);
                provider.NokiaAccountSettings = Kernel_NokiaAccountSettings.Get(depth+1);
                provider.PlayerEventsManager = Kernel_PlayerEventsManager.Get(depth+1);
                provider.Serialiser = Kernel_Serialiser.Get(depth+1);

                // The music client factory asks for the auth-header view on this thread, which
                // may already have published a provider; that one is kept, so both views share it.
                if (_BackgroundAuthorisationProvider == null)
                {
                    Volatile.Write(ref _BackgroundAuthorisationProvider, provider);
                }
            } 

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
