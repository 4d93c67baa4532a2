/*
 * Opens a count-one named system semaphore called after T's full name and holds it until disposal,
 * giving one holder per type T.
 */
using System;
using System.Threading;

namespace GarvaTo.Features.Playlists
{
    public class SemaphoreLock<T> : IDisposable
    {
        private static Semaphore _syncRoot;

        public SemaphoreLock()
        {
            var type = typeof(T);
            _syncRoot = new Semaphore(1, 1, type.FullName);
            _syncRoot.WaitOne();
        }

        void IDisposable.Dispose()
        {
            _syncRoot.Release();
        }
    }
}
