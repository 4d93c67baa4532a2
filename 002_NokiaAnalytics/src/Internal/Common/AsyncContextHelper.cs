using System;
using System.Threading;

namespace Nokia.Analytics.Internal.Common
{
    /// <summary>
    /// Swaps the current thread's SynchronizationContext for the given one, and puts the previous
    /// one back on Dispose. Create and dispose it on the same thread, as a using block does.
    /// </summary>
    internal sealed class AsyncContextHelper : IDisposable
    {
        private readonly SynchronizationContext syncContext;

        /// <summary>
        /// We will temporarily set a new SynchronizationContext
        /// </summary>
        /// <param name="newContext"></param>
        public AsyncContextHelper(SynchronizationContext newContext)
        {
            // Store a copy of the current context
            this.syncContext = SynchronizationContext.Current;

            // Set the new context
            SynchronizationContext.SetSynchronizationContext(newContext);

        }  // AsyncContextHelper()

        /// <summary>
        /// Restores whatever was current at construction, including null.
        /// </summary>
        void IDisposable.Dispose()
        {
            // Restore the copy of the previous context
            SynchronizationContext.SetSynchronizationContext(this.syncContext);

        }  // Dispose()

    }  // class AsyncContextHelper

}  // namespace Nokia.Analytics.Internal.Common
