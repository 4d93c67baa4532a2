namespace GarvaTo.Features.Database
{
    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.Utilities.Logging;

    using SQLite.Net;

    internal abstract class DatabaseSchemaUpdate
    {
        public abstract int VersionAfterUpdate { get; }

        protected SQLiteConnection SqLiteConnection { get; private set; }

        public void PerformUpdates(SQLiteConnection sqlConnection)
        {
            this.SqLiteConnection = sqlConnection;
            // Schema changes, data changes and the version stamp commit together, so the stored
            // version only moves forward once the whole step has worked. An exception rolls the
            // step back and is rethrown.
            sqlConnection.BeginTransaction();
            try
            {
                this.PerformSchemaUpdates();
                this.PerformDataUpdates();

                sqlConnection.SetUserVersion(this.VersionAfterUpdate);

                sqlConnection.Commit();
            }
            catch
            {
                sqlConnection.Rollback();
                throw;
            }

            Logger.Critical(this, "Performed updates. Schema now at version: {0}", this.VersionAfterUpdate);
        }

        protected virtual void PerformSchemaUpdates()
        {
        }

        protected virtual void PerformDataUpdates()
        {
        }
    }
}
