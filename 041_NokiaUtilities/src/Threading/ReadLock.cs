namespace Nokia.Utilities.Threading
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;

    /// <summary>
    /// Acquire a read lock using a using() { } block - releases the lock when the scope is left, so
    /// no need to manually release the lock.
    /// </summary>
    public sealed class ReadLock : GlobalReadWriteLockBase, IDisposable
    {
        private readonly Semaphore _semaphore;

        private readonly bool _taken;

        /// <summary>
        /// Initializes a new instance of the ReadLock class. Acquire a read lock on the file.
        /// Use in a using() { } block.
        /// </summary>
        /// <param name="path">Path to acquire a read lock for</param>
        public ReadLock(string path)
        {
            // Opened before waiting; Dispose gives the slot back only if the wait took it.
            _semaphore = BuildSemaphoreForResource(path);

            try
            {
                // Takes one slot and blocks while a writer holds all of them.
                _semaphore.WaitOne();
                _taken = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Release the read lock
        /// </summary>
        public void Dispose()
        {
            if (_semaphore != null)
            {
                // Returns the single slot taken in the constructor. Dispose must run exactly once
                // per lock.
                if (_taken)
                {
                    _semaphore.Release();
                }
            }
        }
    }
}
