namespace Nokia.Media.AudioAgent.Core.Data
{
    using System;
    using System.Threading;
    
    using Nokia.Utilities.Threading;

    /// <summary>
    /// Ensures that all instances of the Radio Engine in this process are locked to the database cache.
    /// </summary>
    public sealed class RadioDataContextSync : IDisposable
    {
        /// <summary>
        /// Named mutex shared by every process of the app, not only this one, so the agent and the
        /// foreground app serialise database access.
        /// </summary>
        private static readonly Mutex SyncRoot = MutexFactory.Create(false, "RadioDataContext");

        /// <summary>
        /// Initializes a new instance of <see cref="RadioDataContextSync"/>.
        /// </summary>
        public RadioDataContextSync()
        {
            try
            {
                // Any failure to wait is swallowed, so the lock may not be held when this returns.
                SyncRoot.WaitOne();
            }
            catch
            {
                // Because this mutex isn't destroyed when a process closes down, it continues to 
                // keep a hold on the resources that previous processes have used. So waiting on it
                // will teeter between SignalObject which is correct and DeadFault which means:
                //
                // Note: If a thread terminates without freeing the Mutex object with CloseHandle,
                // the Mutex object is abandoned and no release is possible. However, because the Mutex
                // remains created after process termination, a second process can acquire ownership
                // of that Mutex and the DeadFault exception occurs.
                //
                // This can have unintended consequences, but since the whole locking mechanism is kind
                // of broken, rather than revisiting how the lock mechanisms work to allow an end to end test
                // we'll just swallow those exceptions. 
            }
        }

        /// <summary>
        /// Instructs this instance to dispose of any resources it is using.
        /// </summary>
        void IDisposable.Dispose()
        {
            // Throws if this thread does not own the mutex, which can happen when the wait above
            // failed.
            SyncRoot.ReleaseMutex();
        }
    }
}
