using System;
using System.Threading;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.Common
{
    /// <summary>
    /// A lock that can be awaited: <c>using (await lock.LockAsync()) { ... }</c>. Not reentrant.
    /// </summary>
    public class AsyncLock : IDisposable
    {
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public async Task<IDisposable> LockAsync()
        {
            await semaphore.WaitAsync().ConfigureAwait(false);
            return new Releaser(semaphore);
        }

        public void Dispose()
        {
            semaphore.Dispose();
        }

        private sealed class Releaser : IDisposable
        {
            private SemaphoreSlim semaphore;

            public Releaser(SemaphoreSlim semaphore)
            {
                this.semaphore = semaphore;
            }

            public void Dispose()
            {
                var s = Interlocked.Exchange(ref semaphore, null);
                if (s != null)
                {
                    s.Release();
                }
            }
        }
    }
}
