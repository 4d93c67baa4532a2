using Cirrious.MvvmCross.Plugins.Sqlite;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.RadioData
{
    /// <summary>
    /// We introduce versioning support into our database, to allow for seamless changes between
    /// versions. In this way iteration can be done without losing the user their data completely every time
    /// we change the database schema, and also allowing for easy content updates.
    /// 
    /// To do an update, inherit from this class and override the VersionAfterUpdate property to return the 
    /// version you'll be at after performing the update.
    /// Then, override either PerformSchemaUpdates or PerformDataUpdates depending on the sort of update
    /// you need to perform, or both.
    /// 
    /// In PerformSchemaUpdates, change the database structure as you need to. This can be done through
    /// CreateTable calls etc. 
    /// 
    /// In PerformDataUpdates, you can update the data in the database, if needed.
    /// 
    /// Updates are done in order, from lowest to highest version numbers and if no update is required no methods
    /// are called.
    /// </summary>
    abstract class DatabaseSchemaUpdate
    {
        /// <summary>
        /// Steps run in ascending order of this value, and it becomes the stored user version once
        /// the step commits.
        /// </summary>
        public abstract int VersionAfterUpdate { get; }

        protected ISQLiteConnection SqLiteConnection { get; private set; }

        public void PerformUpdates(ISQLiteConnection sqlConnection)
        {
            // Kept so that overrides can reach the connection without taking it as a parameter.
            SqLiteConnection = sqlConnection;

            // Begin a transaction to ensure the below updates go through without problems
            sqlConnection.BeginTransaction();

            // This is split into schema and data updates since we might want to do it in a different order depending
            // on our needs.
            PerformSchemaUpdates();
            // Data updates run after schema updates, so they can rely on tables created in the
            // same step.
            PerformDataUpdates();

            // The version is written inside the transaction, so it is committed together with the
            // changes it records.
            sqlConnection.SetUserVersion(VersionAfterUpdate);

            // Commit the transaction
            sqlConnection.Commit();

            // If any step above throws, this is never reached and the transaction is not committed
            // here.
            Logger.Critical(this, "Performed updates. Schema now at version: {0}", VersionAfterUpdate);
        }

        protected virtual void PerformSchemaUpdates()
        {

        }

        protected virtual void PerformDataUpdates()
        {

        }
    }
}
