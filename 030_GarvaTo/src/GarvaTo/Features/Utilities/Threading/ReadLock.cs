/*
 * Holds one slot of the semaphore built for a path for as long as the object lives. The
 * constructor blocks until a slot is free, and Dispose returns the slot and then disposes the
 * semaphore handle. WriteLock takes three slots of the same semaphore, so readers of that path
 * wait while a write is held.
 */
using System;
using System.Threading;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Utilities.Threading
{
    public sealed class ReadLock : GlobalReadWriteLockBase, IDisposable
    {
        private readonly Semaphore _semaphore;
        private readonly bool _taken;

        public ReadLock(string path)
        {
            _semaphore = this.BuildSemaphoreForResource(path);

            try
            {
                // A failed wait is only logged, and Dispose then gives back no slot.
                this._semaphore.WaitOne();
                this._taken = true;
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
                if (this._taken)
                {
                    this._semaphore.Release();
                }
                this._semaphore.Dispose();    
            }
        }
    }
}
