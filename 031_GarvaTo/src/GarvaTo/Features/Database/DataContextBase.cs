namespace GarvaTo.Features.Database
{
    using System;

    using GarvaTo.Features.Utilities.Logging;

    using SQLite.Net;

    /// <summary>
    /// This class acts as a helper class for the services to talk to the database.
    /// </summary>
    public class DataContextBase
    {
        /// <summary>
        /// Static and shared by every data context, so reads and writes on all databases are
        /// serialised against each other, not only on one connection.
        /// </summary>
        protected static readonly object SqlConnectionLock = new object();

        private readonly DatabaseInitializerBase _databaseInitializer;
        private SQLiteConnection _sqlConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContextBase"/> class.
        /// </summary>
        /// <param name="databaseInitializer">
        /// Class responsible for the setup of the database.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If databaseInitializer is null
        /// </exception>
        public DataContextBase(DatabaseInitializerBase databaseInitializer)
        {
            if (databaseInitializer == null)
            {
                throw new ArgumentNullException("databaseInitializer");
            }

            this._databaseInitializer = databaseInitializer;
        }

        /// <summary>
        /// Gets the filename.
        /// </summary>
        internal string Filename => this._databaseInitializer.Filename;

        /// <summary>
        /// Gets or sets the sql connection.
        /// </summary>
        internal SQLiteConnection SqlConnection
        {
            // Fetched lazily on first use and then cached; a later change of connection in the
            // initializer is not seen unless the setter is used.
            get => this._sqlConnection ?? (this._sqlConnection = this._databaseInitializer.ObtainConnection());
            set => this._sqlConnection = value;
        }

        protected DatabaseInitializerBase DatabaseInitializer
        {
            get { return this._databaseInitializer; }
        }

        /// <summary>
        /// The close database.
        /// </summary>
        public void CloseDatabase()
        {
            // Closes the cached connection but keeps the reference, so later calls reuse a closed
            // connection instead of obtaining a new one.
            this.SqlConnection.Close();
        }

        /// <summary>
        /// The perform database read.
        /// </summary>
        /// <param name="func">
        /// The func.
        /// </param>
        /// <param name="onInvalidOperationException">
        /// The on invalid operation exception.
        /// </param>
        /// <typeparam name="T">
        /// Type the function is returning
        /// </typeparam>
        /// <returns>
        /// The <see cref="T"/>.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Rethrows the invalid operation exception if no upfunction has
        /// been passed
        /// </exception>
        protected static T PerformDatabaseRead<T>(Func<T> func, Func<T> onInvalidOperationException = null)
        {
            // Static, so the passed function must get its connection itself; this only provides
            // the lock and the error mapping.
            lock (SqlConnectionLock)
            {
                try
                {
                    // perform the function we are passed
                    return func.Invoke();
                }
                catch (InvalidOperationException iex)
                {
                    Logger.Error("InvalidOperationException thrown. Message: {0}", iex.Message);
                    if (onInvalidOperationException != null)
                    {
                        return onInvalidOperationException.Invoke();
                    }

                    // Only InvalidOperationException is caught; any other exception passes
                    // straight to the caller.
                    throw;
                }
            }
        }

        /// <summary>
        /// Used to wrap a database write action correctly with the BeginTransaction and Commit calls.
        /// </summary>
        /// <param name="action">
        /// The action to perform.
        /// </param>
        /// <param name="onInvalidOperationException">
        /// Function to perform when invlaid operation occurs.
        /// </param>
        protected void PerformDatabaseWriteAction(Action action, Action onInvalidOperationException = null)
        {
            lock (SqlConnectionLock)
            {
                // The transaction starts inside the lock so no other write can start or commit on
                // the shared connection in between.
                this.SqlConnection.BeginTransaction();
                try
                {
                    // Perform database write action
                    action.Invoke();

                    this.SqlConnection.Commit();
                }
                catch (InvalidOperationException iex)
                {
                    Logger.Error(this, "InvalidOperationException thrown. Exception: {0}", iex);
                    this.SqlConnection.Rollback();

                    // The transaction is rolled back before the fallback runs, and the exception
                    // is rethrown even after the fallback has run.
                    if (onInvalidOperationException != null)
                    {
                        onInvalidOperationException.Invoke();
                    }

                    throw;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, "An error occurred when performing a database write action.  Exception rethrown: {0}", ex);
                    this.SqlConnection.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Used to wrap a database write function correctly with the BeginTransaction and Commit calls.
        /// </summary>
        /// <param name="func">
        /// The func.
        /// </param>
        /// <param name="onInvalidOperationException">
        /// The on invalid operation exception.
        /// </param>
        /// <typeparam name="T">
        /// The return type of the function to perform.
        /// </typeparam>
        /// <returns>
        /// The <see cref="T"/>.
        /// </returns>
        protected T PerformDatabaseWriteFunction<T>(Func<T> func, Func<T> onInvalidOperationException = null)
        {
            T actionResult;
            lock (SqlConnectionLock)
            {
                this.SqlConnection.BeginTransaction();
                try
                {
                    // Perform database write action
                    actionResult = func.Invoke();

                    this.SqlConnection.Commit();
                }
                catch (InvalidOperationException iex)
                {
                    Logger.Error(this, "InvalidOperationException thrown. Message: {0}", iex.Message);
                    this.SqlConnection.Rollback();

                    if (onInvalidOperationException != null)
                    {
                        // Unlike the write action, a fallback result replaces the exception here,
                        // after the transaction has been rolled back.
                        return onInvalidOperationException.Invoke();
                    }

                    throw;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, "An error occurred when performing a database write action.  Exception rethrown: {0}", ex);
                    this.SqlConnection.Rollback();
                    throw;
                }
            }

            return actionResult;
        }
    }
}
