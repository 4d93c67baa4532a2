/*
 * Adds a per-connection monitor lock to the SQLite connection: Lock enters the monitor at once and
 * returns a handle whose Dispose exits it, so a using block around Lock holds the lock for its
 * body.
 */
using System;
using System.Threading;

namespace SQLite
{
    internal class SQLiteConnectionWithLock : SQLiteConnection
    {
        private readonly object _lockPoint = new object();

        public SQLiteConnectionWithLock(SQLiteConnectionString connectionString)
            : base(connectionString.DatabasePath, connectionString.StoreDateTimeAsTicks)
        {
        }

        public IDisposable Lock()
        {
            return new LockWrapper(_lockPoint);
        }

        private class LockWrapper : IDisposable
        {
            private object _lockPoint;

            public LockWrapper(object lockPoint)
            {
                _lockPoint = lockPoint;
                Monitor.Enter(_lockPoint);
            }

            /// <summary>
            /// Must run on the thread that called Lock, because Monitor.Exit only releases a lock
            /// held by its caller.
            /// </summary>
            public void Dispose()
            {
                Monitor.Exit(_lockPoint);
            }
        }
    }
}
