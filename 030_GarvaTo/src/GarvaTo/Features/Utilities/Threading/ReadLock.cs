using System;
using System.Threading;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Utilities.Threading
{
    /// <summary>
    /// Holds one slot of the per-path semaphore for its lifetime; dispose exactly once to give the
    /// slot back.
    /// </summary>
    public sealed class ReadLock : GlobalReadWriteLockBase, IDisposable
    {
        private readonly Semaphore _semaphore;

        public ReadLock(string path)
        {
            _semaphore = this.BuildSemaphoreForResource(path);

            try
            {
                // A failed wait is only logged, so the instance is still returned and Dispose will
                // release a slot it may never have taken.
                this._semaphore.WaitOne();
            }
            catch (Exception)
            {
                Logger.Debug(this, "Exception thrown in ReadLock constructor.");
            }
        }

        public void Dispose()
        {
            if (this._semaphore != null)
            {
                this._semaphore.Release();
                this._semaphore.Dispose();    
            }
        }
    }
}
