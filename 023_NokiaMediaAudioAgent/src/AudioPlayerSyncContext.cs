/*
 * Constructing an instance blocks until the shared mutex from MutexFactory is acquired, and
 * disposing it releases that mutex, so it wraps work in a using block.
 */
using System;
using System.Threading;

using Nokia.Utilities.Threading;

namespace Nokia.Media.AudioAgent
{
    sealed public class AudioPlayerSyncContext : IDisposable
    {
        #region Fields
        
        static private readonly Mutex SyncRoot = global::Nokia.Utilities.Threading.MutexFactory.Create(false, "AudioPlayerSyncContext");

        #endregion

        #region Constructor

        public AudioPlayerSyncContext()
        {
            try
            {
                // Exceptions from the wait are swallowed, so construction always returns.
                SyncRoot.WaitOne();
            }
            catch { }
        }

        #endregion

        #region IDisposable

        void IDisposable.Dispose()
        {
            SyncRoot.ReleaseMutex();
        }

        #endregion
    }
}
