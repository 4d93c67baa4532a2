/*
 * Construction waits on a semaphore created under T's full name and Dispose releases it. Each
 * closed generic type has its own static field, so a using block locks per type T.
 */
using System;
using System.Threading;

namespace Nokia.Music.Features.Playlists
{
    public class SemaphoreLock<T> : IDisposable
    {
        private static Semaphore _syncRoot;

        public SemaphoreLock()
        {
            Type type = typeof(T);
            SemaphoreLock<T>._syncRoot = Nokia.Music.Features.Utilities.Threading.SemaphoreFactory.Create(1, 1, type.FullName);
            _syncRoot.WaitOne();
        }

        void IDisposable.Dispose()
        {
            SemaphoreLock<T>._syncRoot.Release();
        }
    }
}
