/*
 * Base class for one schema migration step: PerformUpdates runs the overridable schema and data
 * hooks, then records the target version, all in one transaction.
 */
using GarvaTo.Features.Utilities.Logging;
using SQLite.Net;

namespace GarvaTo.Features.RadioData
{
    internal abstract class DatabaseSchemaUpdate
    {
        public abstract int VersionAfterUpdate { get; }

        protected SQLiteConnection SqLiteConnection { get; private set; }

        public void PerformUpdates(SQLiteConnection sqlConnection)
        {
            SqLiteConnection = sqlConnection;

            sqlConnection.BeginTransaction();
            try
            {
                PerformSchemaUpdates();
                PerformDataUpdates();
                // Stamping the version inside the transaction means a rollback keeps the old
                // version, so the step reruns on the next start.
                sqlConnection.SetUserVersion(VersionAfterUpdate);
                sqlConnection.Commit();
            }
            catch
            {
                // Undoes partial changes before rethrowing to the caller.
                sqlConnection.Rollback();
                throw;
            }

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
