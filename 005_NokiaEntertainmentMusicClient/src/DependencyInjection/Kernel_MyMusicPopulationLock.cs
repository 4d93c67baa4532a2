/*
 * Exposes the MyMusicPopulationLock from Concrete_MyMusicPopulationLock as IMyMusicPopulationLock.
 * Kernel_MyMusicLibraryPopulation takes its lock from here.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Library;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_MyMusicPopulationLock
    {
        private static IMyMusicPopulationLock _MyMusicPopulationLock;

        internal static IMyMusicPopulationLock Get()
        {
            if (_MyMusicPopulationLock != null)
            {
                return _MyMusicPopulationLock;
            }

            var newMyMusicPopulationLock = Concrete_MyMusicPopulationLock.Get();

            // This cache and the cache in Kernel_MyMusicPopulationStatus both point at the
            // concrete instance. Clearing only one of them leaves the other returning the same
            // object.
            _MyMusicPopulationLock = newMyMusicPopulationLock;

            return newMyMusicPopulationLock;
        }
        
        internal static void Clear()
        {
            _MyMusicPopulationLock = null;
        }

        internal static void Rebind(IMyMusicPopulationLock value)
        {
            _MyMusicPopulationLock = value;
        }


    }
}
