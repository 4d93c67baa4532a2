/*
 * Holds a single named mutex, shared by all instances, for the lifetime of a using block around
 * CommonDataContext data access. Construction waits up to five seconds for it, and Dispose
 * releases it only if it was actually acquired.
 */
using System;
using Nokia.Utilities.Logging;
using System.Threading;
using Nokia.Utilities.Threading;

namespace Nokia.Media.AudioAgent.Core.Data.Common
{
    public sealed class CommonDataContextLock : IDisposable
    {
        /// <summary>
        /// Used to control access to SQL.
        /// </summary>
        private static readonly System.Threading.Mutex SyncRoot = MutexFactory.Create(false, "CommonDataContext");

        /// <summary>
        /// True only while this instance owns SyncRoot. It is cleared before release, so a second
        /// Dispose does nothing.
        /// </summary>
        private bool hasLock;

        public CommonDataContextLock()
        {
            try
            {
                // After five seconds the constructor returns without the lock, and Dispose will
                // then leave the mutex alone.
                var receivedSignal = SyncRoot.WaitOne(TimeSpan.FromSeconds(5));
                hasLock = receivedSignal;
                if (!receivedSignal)
                {
                    Logger.Error(this, "Could not obtain lock on CommonDataContext");
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        System.Diagnostics.Debugger.Break();
                    }
                }
            }
            catch (AbandonedMutexException)
            {
                // An abandoned mutex means the previous owner ended without releasing it.
                // Ownership still passes to this thread, so hasLock is set and Dispose releases
                // it. Any other exception leaves hasLock false.
                hasLock = true;
            }
            catch
            {
            }
        }

        void IDisposable.Dispose()
        {
            if (hasLock)
            {
                hasLock = false;
                SyncRoot.ReleaseMutex();
            }
        }
    }
}
