/*
 * Serves the MyMusicDataContext from Concrete_MyMusicDataContext as IMyMusicDataContext. The
 * library population, library view, queue and recent-music kernels all take their context from
 * here.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_MyMusicDataContext
    {
        private static IMyMusicDataContext _MyMusicDataContext;

        internal static IMyMusicDataContext Get()
        {
            if (_MyMusicDataContext != null)
            {
                return _MyMusicDataContext;
            }

            var newMyMusicDataContext = Concrete_MyMusicDataContext.Get();

            _MyMusicDataContext = newMyMusicDataContext;

            return newMyMusicDataContext;
        }
        
        internal static void Clear()
        {
            _MyMusicDataContext = null;
        }

        /// <summary>
        /// Rebinding changes what those kernels receive only if they are built afterwards. Objects
        /// already built keep the context they were given.
        /// </summary>
        internal static void Rebind(IMyMusicDataContext value)
        {
            _MyMusicDataContext = value;
        }


    }
}
