/*
 * Returns the shared MyMusicDataContext as ILocalMusicDataContext. It takes the object from
 * Concrete_MyMusicDataContext rather than constructing one here.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_LocalMusicDataContext
    {
        private static ILocalMusicDataContext _LocalMusicDataContext;

        internal static ILocalMusicDataContext Get()
        {
            if (_LocalMusicDataContext != null)
            {
                return _LocalMusicDataContext;
            }

            // Because the concrete kernel caches, the local-music, favourites and my-music
            // interfaces all point at one database context. Getting a new context requires calling
            // both Concrete_MyMusicDataContext.Clear and this Clear.
            var newMyMusicDataContext = Concrete_MyMusicDataContext.Get();

            _LocalMusicDataContext = newMyMusicDataContext;

            return newMyMusicDataContext;
        }
        
        internal static void Clear()
        {
            _LocalMusicDataContext = null;
        }

        internal static void Rebind(ILocalMusicDataContext value)
        {
            _LocalMusicDataContext = value;
        }


    }
}
