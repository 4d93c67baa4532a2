// Stand-in for Cirrious.MvvmCross.Plugins.Sqlite.Droid.MvxDroidSQLiteConnectionFactory (the MvvmCross SQLite plugin's
// Android factory): the database file lives in the app's personal data folder. Dates are stored as text, as the
// plugin did, so SQL that compares them with datetime('now') (031's SkipEvent trigger) works.
using System;
using System.IO;

namespace Cirrious.MvvmCross.Plugins.Sqlite.Droid
{
    public class MvxDroidSQLiteConnectionFactory : ISQLiteConnectionFactory
    {
        public ISQLiteConnection Create(string address)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return new SQLiteConnection(Path.Combine(folder, address), storeDateTimeAsTicks: false);
        }
    }
}
