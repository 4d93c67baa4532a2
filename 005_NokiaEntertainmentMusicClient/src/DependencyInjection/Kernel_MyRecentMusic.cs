/*
 * Creates the shared MyRecentMusic the first time it is asked for, with the dispatcher in its
 * constructor. It then injects the database context, population status, player and analytics.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Recent;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_MyRecentMusic
    {
        private static IMyRecentMusic _MyRecentMusic;

        internal static IMyRecentMusic Get()
        {
            if (_MyRecentMusic != null)
            {
                return _MyRecentMusic;
            }

            var newMyRecentMusic = new MyRecentMusic(Kernel_Dispatcher.Get());

            // It is cached before wiring, so a chain from these dependencies back to this Get
            // finds this instance.
            _MyRecentMusic = newMyRecentMusic;
            
            // Recent music receives the same context object as the library view and the queue. Its
            // status object is the library population's lock.
            newMyRecentMusic.MyMusicDataContext = Kernel_MyMusicDataContext.Get();
            newMyRecentMusic.MyMusicPopulationStatus = Kernel_MyMusicPopulationStatus.Get();
            newMyRecentMusic.Player = Kernel_Player.Get();
            newMyRecentMusic.MusicAnalytics = Kernel_MusicAnalytics.Get();

            return _MyRecentMusic;
        }
        
        internal static void Clear()
        {
            _MyRecentMusic = null;
        }

        internal static void Rebind(IMyRecentMusic value)
        {
            _MyRecentMusic = value;
        }


    }
}
