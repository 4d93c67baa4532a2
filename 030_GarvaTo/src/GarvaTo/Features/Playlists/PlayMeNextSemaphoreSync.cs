/*
 * Holds a count-one named system semaphore from construction until disposal, so construction
 * blocks while any other instance is undisposed.
 */
using System;
using System.Threading;

namespace GarvaTo.Features.Playlists
{
    public class PlayMeNextSemaphoreSync: IDisposable
    {
        private static readonly Semaphore SyncRoot = new Semaphore(1, 1, "PlayMeNextMutex");

        public PlayMeNextSemaphoreSync()
        {
            SyncRoot.WaitOne();
        }
        void IDisposable.Dispose()
        {
            SyncRoot.Release();
        }
    }
}
