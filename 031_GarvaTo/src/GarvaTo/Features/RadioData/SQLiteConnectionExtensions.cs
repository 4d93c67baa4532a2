using System;
using SQLite.Net;

namespace GarvaTo.Features.RadioData
{
    internal static class SqLiteConnectionExtensions
    {
        public static int GetUserVersion(this SQLiteConnection connection)
        {
            // SQLite keeps this integer in the file header; a new database reads 0.
            return connection.ExecuteScalar<int>("PRAGMA user_version");
        }

        public static void SetUserVersion(this SQLiteConnection connection, int version)
        {
            connection.ExecuteScalar<int>(String.Format("PRAGMA user_version = {0}", version));
        }
    }
}
