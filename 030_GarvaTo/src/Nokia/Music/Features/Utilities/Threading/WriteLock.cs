namespace Nokia.Music.Features.Utilities.Threading
{
    #region Using Directives

    using System;
    using System.Threading;

    using Logging;

    #endregion

    /// <summary>
    /// The write lock.
    /// </summary>
    public sealed class WriteLock : GlobalReadWriteLockBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// The semaphore.
        /// </summary>
        private readonly Semaphore _semaphore;

        /// <summary>
        /// The slots taken in the constructor.
        /// </summary>
        private readonly int _taken;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteLock"/> class.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        public WriteLock(string path)
        {
            // The mutex lets only one writer at a time collect the slots, so two writers cannot
            // each hold part of the count and block each other.
            Mutex mutex = this.BuildMutexForResource(path);
            this._semaphore = this.BuildSemaphoreForResource(path);
            try
            {
                // Wait to get a lock on the mutex.
                mutex.WaitOne();

                // Taking every slot waits for current readers to leave and keeps new ones out
                // until Dispose.
                for (int i = 0; i < MoreThanMaxNumberOfReadersEver; i++)
                {
                    this._semaphore.WaitOne();
                    this._taken++;
                }
            }
            catch
            {
                Logger.Debug(this, "Exception thrown in ReadLock constructor.");
            }
            finally
            {
                // The mutex is released as soon as the slots are held; from then on, the semaphore
                // alone keeps the path exclusive.
                mutex.ReleaseMutex();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            if (this._semaphore != null)
            {
                // Returns the slots taken at once so that waiting readers and writers can go on.
                if (this._taken > 0)
                {
                    this._semaphore.Release(this._taken);
                }

                this._semaphore.Dispose();
            }
        }

        #endregion
    }
}
