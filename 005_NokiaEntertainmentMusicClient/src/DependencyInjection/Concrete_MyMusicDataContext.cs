/*
 * Creates one MyMusicDataContext the first time it is asked for, passing the dispatcher to its
 * constructor, and keeps it. The favourites, local-music and my-music kernels all hand out this
 * same object under their own interfaces.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Concrete_MyMusicDataContext
    {
        private static MyMusicDataContext _MyMusicDataContext;

        internal static MyMusicDataContext Get()
        {
            if (_MyMusicDataContext != null)
            {
                return _MyMusicDataContext;
            }

            var newMyMusicDataContext = new MyMusicDataContext(Kernel_Dispatcher.Get());

            _MyMusicDataContext = newMyMusicDataContext;
            

            return _MyMusicDataContext;
        }
        
        /// <summary>
        /// Clears only this cache. The three interface kernels keep returning the instance they
        /// already cached until each of them is cleared as well.
        /// </summary>
        internal static void Clear()
        {
            _MyMusicDataContext = null;
        }

        internal static void Rebind(MyMusicDataContext value)
        {
            _MyMusicDataContext = value;
        }


    }
}
