namespace SQLite
{
    /// <summary>
    /// The app's handle on the shared pool of open database connections that sqlite-net keeps for
    /// its async connections (the package keeps its pool type internal): on suspension, or before a
    /// broken database file is deleted, every pooled connection is closed, and the next query opens
    /// a new one.
    /// </summary>
    public sealed class SQLiteConnectionPool
    {
        private static readonly SQLiteConnectionPool SharedPool = new SQLiteConnectionPool();

        private SQLiteConnectionPool()
        {
        }

        public static SQLiteConnectionPool Shared
        {
            get { return SharedPool; }
        }

        /// <summary>
        /// Closes every pooled connection.
        /// </summary>
        public void Reset()
        {
            SQLiteAsyncConnection.ResetPool();
        }

        /// <summary>
        /// The app is being suspended: connections are closed so no database file stays locked.
        /// </summary>
        public void ApplicationSuspended()
        {
            Reset();
        }
    }
}
