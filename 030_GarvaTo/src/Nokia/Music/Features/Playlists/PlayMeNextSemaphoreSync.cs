/*
 * Construction waits on a static semaphore shared by every instance and disposal releases it, so a
 * using block around an instance runs its body while holding that semaphore.
 */
using System;
using System.Threading;

namespace Nokia.Music.Features.Playlists
{
    public class PlayMeNextSemaphoreSync : IDisposable
    {
        private static readonly Semaphore SyncRoot = Nokia.Music.Features.Utilities.Threading.SemaphoreFactory.Create(1, 1, "PlayMeNextMutex");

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
