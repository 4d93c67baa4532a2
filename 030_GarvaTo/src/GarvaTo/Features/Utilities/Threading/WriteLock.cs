using System;
using System.Threading;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Utilities.Threading
{
    /// <summary>
    /// Exclusive lock for a path. It takes all three semaphore slots, so it waits until every
    /// reader has let go.
    /// </summary>
    public sealed class WriteLock : GlobalReadWriteLockBase, IDisposable
    {
        private readonly Semaphore _semaphore;
        private readonly int _taken;

        public WriteLock(string path)
        {
            // The mutex stops two writers from each draining part of the slots at once, which
            // could leave both waiting forever.
            var mutex = this.BuildMutexForResource(path);
            this._semaphore = this.BuildSemaphoreForResource(path);

            try
            {
                // acquire the mutex to ensure no reads are in-flight and no writes can start
                mutex.WaitOne();

                // acquire the read lock for each user (write waits for all readers to finish)
                for (var i = 0; i < 3; i++)
                {
                    // The count of 3 has to match the slot count in the semaphore; Dispose
                    // gives back as many as were taken here.
                    this._semaphore.WaitOne();
                    this._taken++;
                }
            }
            catch (Exception)
            {
                // A failed wait is only logged; Dispose gives back only the slots taken.
                Logger.Debug(this, "Exception thrown in ReadLock constructor.");
            }
            finally
            { 
                // release the mutex
                mutex.ReleaseMutex();
            }
        }

        public void Dispose()
        {
            if (this._semaphore != null)
            {
                // release the read lock for each user taken
                if (this._taken > 0)
                {
                    this._semaphore.Release(this._taken);
                }
                this._semaphore.Dispose();
            }
        }
    }
}
