/*
 * Creates the shared MyMusicQueue the first time it is asked for, with the dispatcher in its
 * constructor. It then injects the image providers, player, database context and serialiser.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.MyMusic;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_MyMusicQueue
    {
        private static IMyMusicQueue _MyMusicQueue;

        internal static IMyMusicQueue Get()
        {
            if (_MyMusicQueue != null)
            {
                return _MyMusicQueue;
            }

            var newMyMusicQueue = new MyMusicQueue(Kernel_Dispatcher.Get());

            // The queue is cached before its five properties are set. A chain from any of them
            // back to Kernel_MyMusicQueue.Get returns this instance, not a second queue.
            _MyMusicQueue = newMyMusicQueue;
            
            newMyMusicQueue.ArtistImageProvider = Kernel_ArtistImageProvider.Get();
            newMyMusicQueue.Player = Kernel_Player.Get();
            newMyMusicQueue.GenreImageProvider = Kernel_GenreImageProvider.Get();
            newMyMusicQueue.MyMusicDataContext = Kernel_MyMusicDataContext.Get();
            // The serialiser is the shared FileHandler from Concrete_FileHandler.
            newMyMusicQueue.Serialiser = Kernel_Serialiser.Get();

            return _MyMusicQueue;
        }
        
        internal static void Clear()
        {
            _MyMusicQueue = null;
        }

        internal static void Rebind(IMyMusicQueue value)
        {
            _MyMusicQueue = value;
        }


    }
}
