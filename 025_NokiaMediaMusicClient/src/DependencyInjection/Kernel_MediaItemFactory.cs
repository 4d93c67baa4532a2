/*
 * Lazily builds one MediaItemFactory from the ZMedia and serialiser singletons passed to its
 * constructor, stores it, and then sets its logger property outside the lock. Clear makes the next
 * Get build anew, while objects already holding the old factory keep it.
 */
using Nokia.Media.MusicClient.Models.Library;

#pragma warning disable 419
namespace Nokia.Media.MusicClient.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_MediaItemFactory
    {
        #region Fields (1) 

        private static IMediaItemFactory _MediaItemFactory;

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (3) 

        public static IMediaItemFactory Get(int depth = 0)
        {
            if (_MediaItemFactory != null)
            {
                return _MediaItemFactory;
            }
            MediaItemFactory mediaItemFactory;
            lock (typeof (IMediaItemFactory))
            {
                if (_MediaItemFactory != null)
                {
                    return _MediaItemFactory;
                }
                mediaItemFactory = new MediaItemFactory(Kernel_ZMedia.Get(depth + 1), Kernel_Serialiser.Get(depth + 1));
                _MediaItemFactory = mediaItemFactory;
            }
            // The logger is assigned after publication, so if resolving it leads back here, the
            // published factory is returned. Callers taking the fast path may get the factory
            // before this assignment runs.
            mediaItemFactory.ClientLogger = Kernel_MusicClientLogger.Get(depth + 1);
            return _MediaItemFactory;
        }

        public static void Clear()
        {
            _MediaItemFactory = null;
        }
        public static void Rebind(IMediaItemFactory value)
        {
            _MediaItemFactory = value;
        }

        #endregion Methods 
    }
}
#pragma warning restore 419
