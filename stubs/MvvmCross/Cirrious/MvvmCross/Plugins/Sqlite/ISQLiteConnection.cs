// Stand-in for Cirrious.MvvmCross.Plugins.Sqlite.ISQLiteConnection (MvvmCross Sqlite plugin): the calls made on an
// open database.
using System;

namespace Cirrious.MvvmCross.Plugins.Sqlite
{
    public interface ISQLiteConnection : IDisposable
    {
        int CreateTable<T>();

        global::SQLite.TableQuery<T> Table<T>() where T : new();

        int Insert(object obj);

        int Update(object obj);

        int Delete(object objectToDelete);

        int Delete<T>(object primaryKey);

        int Execute(string query, params object[] args);

        T ExecuteScalar<T>(string query, params object[] args);

        void BeginTransaction();

        void Commit();

        void Rollback();

        void Close();
    }
}
