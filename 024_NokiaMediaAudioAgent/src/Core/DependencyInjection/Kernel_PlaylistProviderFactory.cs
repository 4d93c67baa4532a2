/*
 * Lazily creates one PlaylistProviderFactory and returns it through IPlaylistProviderFactory until
 * Clear or Rebind replaces it.
 */
using System.Threading;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.AudioAgent.Core.DependencyInjection
{
    [CoverageExcludeAttribute]
    public static class Kernel_PlaylistProviderFactory
    {

        #region backing fields
        private static IPlaylistProviderFactory _PlaylistProviderFactory;
        #endregion // backing fields


        public static IPlaylistProviderFactory Get(int depth = 0)
        {
            // Once the instance exists, this path returns it without locking; the lock is taken
            // only while the field is still null.
            if (_PlaylistProviderFactory != null)
            {
                return _PlaylistProviderFactory;
            }


            // use Monitor so the withinLock block can be null tested
            lock (typeof (IPlaylistProviderFactory))
            {
                // Threads that queued on the lock during the first creation return the existing
                // factory here instead of building another one.
                if (_PlaylistProviderFactory != null)
                {
                    return _PlaylistProviderFactory;
                }

                _PlaylistProviderFactory = new PlaylistProviderFactory();
            } 


            return _PlaylistProviderFactory;
        }

        public static void Clear()
        {
            _PlaylistProviderFactory = null;
        }

        public static void Rebind(IPlaylistProviderFactory value)
        {
            _PlaylistProviderFactory = value;
        }
    }
}
