/*
 * Lazily creates one music client logger from the version model, serialiser, device identifiers
 * and shared client settings provider, and returns it until Clear or Rebind changes the stored
 * reference.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.AudioAgent.Core.Models.Logging;

    [CoverageExcludeAttribute]
    public static class Kernel_MusicClientLogger
    {
        private static IMusicClientLogger _MusicClientLogger;
        public static IMusicClientLogger Get(int depth = 0)
        {
            if (_MusicClientLogger != null)
            {
                return _MusicClientLogger;
            }
            lock (typeof(IMusicClientLogger))
            {
                if (_MusicClientLogger != null)
                {
                    return _MusicClientLogger;
                }
                // Kernel_LocalPlaylistManager sets this logger on each manager it builds, so they
                // all share the one instance created here until it is cleared.
                MusicClientLogger musicClientLogger = new MusicClientLogger(DependencyInjection.Kernel_VersionModel.Get(depth + 1), DependencyInjection.Kernel_Serialiser.Get(depth + 1), DependencyInjection.Kernel_DeviceIdentifiers.Get(depth + 1), DependencyInjection.Kernel_ClientSharedSettingsProvider.Get(depth + 1));
                 _MusicClientLogger = musicClientLogger;
            }
            return _MusicClientLogger;
        }

        public static void Clear()
        {
            _MusicClientLogger = null;
        }

        public static void Rebind(IMusicClientLogger value)
        {
            _MusicClientLogger = value;
        }
    }
}
