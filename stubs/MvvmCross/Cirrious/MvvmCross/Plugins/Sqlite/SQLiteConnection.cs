// Stand-in for Cirrious.MvvmCross.Plugins.Sqlite.SQLiteConnection (MvvmCross Sqlite plugin): an open database, the
// SQLite.Net connection (over sqlite-net-pcl) behind the plugin's interface.
using SQLite.Net.Interop;

namespace Cirrious.MvvmCross.Plugins.Sqlite
{
    public class SQLiteConnection : global::SQLite.Net.SQLiteConnection, ISQLiteConnection
    {
        public SQLiteConnection(string databasePath, bool storeDateTimeAsTicks = true)
            : base(null, databasePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex, storeDateTimeAsTicks)
        {
        }
    }
}
