using System;
using System.Collections;
using System.Threading.Tasks;

namespace SQLite
{
    /// <summary>
    /// The async calls the app's data contexts make that the sqlite-net package names differently.
    /// </summary>
    internal static class SQLiteAsyncConnectionExtensions
    {
        /// <summary>
        /// Inserts each object in one transaction, skipping those whose key already exists; the
        /// number inserted.
        /// </summary>
        public static async Task<int> InsertOrIgnoreAllAsync(this SQLiteAsyncConnection connection, IEnumerable objects)
        {
            int count = 0;
            await connection.RunInTransactionAsync(database =>
            {
                foreach (var item in objects)
                {
                    count += database.Insert(item, "OR IGNORE");
                }
            });
            return count;
        }

        /// <summary>
        /// Creates (or migrates) the tables of the given entity types.
        /// </summary>
        public static Task CreateTablesAsync(this SQLiteAsyncConnection connection, Type[] types)
        {
            return connection.CreateTablesAsync(CreateFlags.None, types);
        }
    }
}
