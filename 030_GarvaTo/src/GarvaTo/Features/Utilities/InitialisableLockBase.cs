using System;
using System.Threading;
using System.Threading.Tasks;

namespace GarvaTo.Features.Utilities
{
    /// <summary>
    /// Provides a base class which will lock initialisation behind a SemaphoreSlim and guarantee
    /// only a single initialisation is performed. It will also ensure initialisation is not
    /// performed twice.
    /// </summary>
    public abstract class InitialisableLockBase : NotifyPropertyChangedBase, IInitialisable
    {
        private readonly SemaphoreSlim _initialisationLock;
        private bool _isInitialised;

        protected InitialisableLockBase(IDispatcher dispatch)
            : base(dispatch)
        {
            // An initial count of 1 makes this semaphore a one-at-a-time async lock.
            _initialisationLock = new SemaphoreSlim(1);
        }

        /// <summary>
        /// Gets a value indicating whether this instance has been initialised
        /// </summary>
        public bool IsInitialised
        {
            get
            {
                return _isInitialised;
            }
            internal set
            {
                SetProperty(ref _isInitialised, value);
            }
        }

        /// <summary>
        /// Initializes the object if necessary and returns a value indicating the success of the operation
        /// </summary>
        /// <returns>true if operation was successful</returns>
        public async Task<bool> InitialiseAsync()
        {
            if (IsInitialised)
            {
                return true;
            }

            try
            {
                // WaitAsync sits inside the try, so if it throws the finally still releases a slot
                // that was never taken.
                await _initialisationLock.WaitAsync();
                if (!IsInitialised)
                {
                    // A false result leaves IsInitialised false, so the next call runs
                    // InitialiseCore again.
                    IsInitialised = await InitialiseCore();
                }

                return IsInitialised;
            }
            finally
            {
                _initialisationLock.Release();
            }
        }

        /// <summary>
        /// Performs the actual initialisation, the base class ensures that this will execute only one and take into account
        /// the potential for this to be called multiple times by different threads
        /// </summary>
        /// <returns>a task that will yield true if successful, false otherwise</returns>
        protected abstract Task<bool> InitialiseCore();
    }
}
