/*
 * Exposes the same MyMusicPopulationLock object as IMyMusicPopulationStatus. The library view, the
 * My Music view model and recent music all take it from here.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Library;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_MyMusicPopulationStatus
    {
        private static IMyMusicPopulationStatus _MyMusicPopulationStatus;

        internal static IMyMusicPopulationStatus Get()
        {
            if (_MyMusicPopulationStatus != null)
            {
                return _MyMusicPopulationStatus;
            }

            // No separate status class is built. The lock object serves both interfaces, so status
            // readers hold the very object that the population side is given as its lock.
            var newMyMusicPopulationStatus = Concrete_MyMusicPopulationLock.Get();

            _MyMusicPopulationStatus = newMyMusicPopulationStatus;

            return newMyMusicPopulationStatus;
        }
        
        internal static void Clear()
        {
            _MyMusicPopulationStatus = null;
        }

        internal static void Rebind(IMyMusicPopulationStatus value)
        {
            _MyMusicPopulationStatus = value;
        }


    }
}
