/*
 * Creates the shared MyMusicLibraryView the first time it is asked for, injecting the dispatcher,
 * the database context and the population status through its constructor.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Library;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_MyMusicLibraryView
    {
        private static IMyMusicLibraryView _MyMusicLibraryView;

        internal static IMyMusicLibraryView Get()
        {
            if (_MyMusicLibraryView != null)
            {
                return _MyMusicLibraryView;
            }

            // The status object is the population lock seen through its status interface. The
            // context is the one given to the library population. The view and the library
            // population are therefore handed the same context and the same lock object.
            var newMyMusicLibraryView = new MyMusicLibraryView(Kernel_Dispatcher.Get(), Kernel_MyMusicDataContext.Get(), Kernel_MyMusicPopulationStatus.Get());

            _MyMusicLibraryView = newMyMusicLibraryView;
            


            return _MyMusicLibraryView;
        }
        
        internal static void Clear()
        {
            _MyMusicLibraryView = null;
        }

        internal static void Rebind(IMyMusicLibraryView value)
        {
            _MyMusicLibraryView = value;
        }


    }
}
