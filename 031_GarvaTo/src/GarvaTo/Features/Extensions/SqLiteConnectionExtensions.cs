namespace GarvaTo.Features.Extensions
{
    using SQLite.Net;

    /// <summary>
    /// Extensions to allow easier reading and writing of updates to the user_version field of a sqlite database client side.
    /// </summary>
    internal static class SqLiteConnectionExtensions
    {
        /// <summary>
        /// The get user version.
        /// </summary>
        /// <param name="connection">
        /// The connection.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public static int GetUserVersion(this SQLiteConnection connection)
        {
            // user_version is an integer SQLite keeps in the file header; it is 0 in a new file
            // until set.
            return connection.ExecuteScalar<int>("PRAGMA user_version");
        }

        /// <summary>
        /// The set user version.
        /// </summary>
        /// <param name="connection">
        /// The connection.
        /// </param>
        /// <param name="version">
        /// The version.
        /// </param>
        public static void SetUserVersion(this SQLiteConnection connection, int version)
        {
            connection.ExecuteScalar<int>($"PRAGMA user_version = {version}");
        }
    }
}
