/*
 * Creates the shared MyMusicLibraryPopulation the first time it is asked for. The dispatcher, the
 * shared database context and the population lock are all passed to its constructor.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Library;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_MyMusicLibraryPopulation
    {
        private static IMyMusicLibraryPopulation _MyMusicLibraryPopulation;

        internal static IMyMusicLibraryPopulation Get()
        {
            if (_MyMusicLibraryPopulation != null)
            {
                return _MyMusicLibraryPopulation;
            }

            // The lock comes from Concrete_MyMusicPopulationLock through its kernel. It is the
            // same object Kernel_MyMusicPopulationStatus hands to the library view, so population
            // and status reporting work on one instance. All three arguments are resolved before
            // the field is set.
            var newMyMusicLibraryPopulation = new MyMusicLibraryPopulation(Kernel_Dispatcher.Get(), Kernel_MyMusicDataContext.Get(), Kernel_MyMusicPopulationLock.Get());

            _MyMusicLibraryPopulation = newMyMusicLibraryPopulation;
            


            return _MyMusicLibraryPopulation;
        }
        
        internal static void Clear()
        {
            _MyMusicLibraryPopulation = null;
        }

        internal static void Rebind(IMyMusicLibraryPopulation value)
        {
            _MyMusicLibraryPopulation = value;
        }


    }
}
