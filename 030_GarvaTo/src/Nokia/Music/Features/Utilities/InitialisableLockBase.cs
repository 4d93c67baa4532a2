using System.Threading;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Utilities
{
    /// <summary>
    /// Base class for objects that initialise once, asynchronously: concurrent callers wait on a
    /// single initialisation, and a failed one (false result) runs again on the next call.
    /// </summary>
    public abstract class InitialisableLockBase : NotifyPropertyChangedBase, IInitialisable
    {
        private readonly SemaphoreSlim _initialisationLock = new SemaphoreSlim(1);

        private bool _isInitialised;

        protected InitialisableLockBase(Platform.IDispatcher dispatch)
            : base(dispatch)
        {
        }

        protected InitialisableLockBase(Features.IDispatcher dispatch)
            : base(dispatch)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the initialisation has succeeded.
        /// </summary>
        public bool IsInitialised
        {
            get { return this._isInitialised; }
            protected set { this.SetProperty(ref this._isInitialised, value); }
        }

        /// <summary>
        /// Initialises the object unless already done.
        /// </summary>
        /// <returns>true if the object is initialised.</returns>
        public async Task<bool> InitialiseAsync()
        {
            if (this.IsInitialised)
            {
                return true;
            }

            await this._initialisationLock.WaitAsync();
            try
            {
                if (!this.IsInitialised)
                {
                    this.IsInitialised = await this.InitialiseCore();
                }

                return this.IsInitialised;
            }
            finally
            {
                this._initialisationLock.Release();
            }
        }

        /// <summary>
        /// Performs the initialisation; runs once at a time.
        /// </summary>
        /// <returns>true if successful.</returns>
        protected abstract Task<bool> InitialiseCore();
    }
}
