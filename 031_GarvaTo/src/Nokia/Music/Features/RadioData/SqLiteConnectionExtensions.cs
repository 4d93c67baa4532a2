using Cirrious.MvvmCross.Plugins.Sqlite;

namespace Nokia.Music.Features.RadioData
{
    /// <summary>
    /// Extension methods for <see cref="ISQLiteConnection"/>.
    /// </summary>
    internal static class SqLiteConnectionExtensions
    {
        /// <summary>
        /// Gets the value of the user_version pragma.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>The version.</returns>
        public static int GetUserVersion(this ISQLiteConnection connection)
        {
            // SQLite stores user_version in the database file header and returns it as an integer,
            // so a database that has never had it set reads back as 0.
            return connection.ExecuteScalar<int>("PRAGMA user_version");
        }

        /// <summary>
        /// Sets the value of the user_version pragma.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="version">The version.</param>
        public static void SetUserVersion(this ISQLiteConnection connection, int version)
        {
            connection.ExecuteScalar<int>(string.Format("PRAGMA user_version = {0}", version));
        }
    }
}
