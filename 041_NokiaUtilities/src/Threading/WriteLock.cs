namespace Nokia.Utilities.Threading
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;

    /// <summary>
    /// Acquire a write lock using a using() { } block - releases the lock when the scope is left, so
    /// no need to manually release the lock.
    /// </summary>
    public sealed class WriteLock : GlobalReadWriteLockBase, IDisposable
    {
        private readonly Semaphore _semaphore;

        private readonly int _taken;

        /// <summary>
        /// Initializes a new instance of the WriteLock class. Acquire a write lock on the file.
        /// Use in a using() { } block.
        /// </summary>
        /// <param name="path">Path to acquire a write lock for</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We can't let this kill the app")]
        public WriteLock(string path)
        {
            // The mutex serialises writers. Two writers each holding some slots would otherwise
            // wait forever for the rest.
            Mutex mutex = this.BuildMutexForResource(path);
            this._semaphore = base.BuildSemaphoreForResource(path);

            try
            {
                mutex.WaitOne();
                // Takes the slots one at a time, waiting until every current reader has released,
                // which then keeps new readers out.
                for (int i = 0; i < MoreThanMaxNumberOfReadersEver; i++)
                {
                    this._semaphore.WaitOne();
                    this._taken++;
                }
            }
            catch
            {
            }
            finally
            {
                // The mutex is only needed while collecting slots. Once all are held, the
                // semaphore alone excludes others until Dispose.
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Release the write lock
        /// </summary>
        public void Dispose()
        {
            if (this._semaphore != null)
            {
                // Returns the slots in one call, matching the count taken in the constructor.
                if (this._taken > 0)
                {
                    this._semaphore.Release(this._taken);
                }
            }
        }
    }
}
