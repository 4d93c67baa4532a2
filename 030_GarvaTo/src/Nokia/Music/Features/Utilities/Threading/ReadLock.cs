namespace Nokia.Music.Features.Utilities.Threading
{
    #region Using Directives

    using System;
    using System.Threading;

    using Logging;

    #endregion

    /// <summary>
    /// The read lock.
    /// </summary>
    public sealed class ReadLock : GlobalReadWriteLockBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// The semaphore.
        /// </summary>
        private readonly Semaphore _semaphore;

        /// <summary>
        /// Whether the constructor took its slot.
        /// </summary>
        private readonly bool _taken;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadLock"/> class.
        /// The read lock constructor.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        public ReadLock(string path)
        {
            this._semaphore = this.BuildSemaphoreForResource(path);
            try
            {
                // Takes one slot and so blocks while a writer holds all the slots. If the wait
                // throws, that is only logged, and Dispose then releases no slot.
                this._semaphore.WaitOne();
                this._taken = true;
            }
            catch
            {
                Logger.Debug(this, "Exception thrown in ReadLock constructor.");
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
                // Gives back the single slot taken in the constructor before closing this handle
                // on the named semaphore.
                if (this._taken)
                {
                    this._semaphore.Release();
                }

                this._semaphore.Dispose();
            }
        }

        #endregion
    }
}
