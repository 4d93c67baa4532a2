/*
 * Builds a local playlist manager and sets its logger, media and serialiser from their Get
 * methods.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent;

    [CoverageExcludeAttribute]
    public static class Kernel_LocalPlaylistManager
    {
        private static ILocalPlaylistManager _LocalPlaylistManager;
        public static ILocalPlaylistManager Get(int depth = 0)
        {
            // Get does not check the field first, so every call builds a new manager and
            // overwrites the stored one; the logger comes from Kernel_MusicClientLogger, which
            // does cache its instance.
            LocalPlaylistManager localPlaylistManager = new LocalPlaylistManager();
            _LocalPlaylistManager = localPlaylistManager;
            localPlaylistManager.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            localPlaylistManager.Media = Kernel_ZMedia.Get(depth + 1);
            localPlaylistManager.Serialiser = Kernel_Serialiser.Get(depth + 1);
            return _LocalPlaylistManager;
        }

        public static void Clear()
        {
            _LocalPlaylistManager = null;
        }

        public static void Rebind(ILocalPlaylistManager value)
        {
            _LocalPlaylistManager = value;
        }
    }
}
