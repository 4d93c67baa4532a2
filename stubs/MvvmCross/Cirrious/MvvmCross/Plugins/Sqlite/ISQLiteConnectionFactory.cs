// Stand-in for Cirrious.MvvmCross.Plugins.Sqlite.ISQLiteConnectionFactory (MvvmCross Sqlite plugin): opens a database
// by file name (the host's factory decides the folder).
namespace Cirrious.MvvmCross.Plugins.Sqlite
{
    public interface ISQLiteConnectionFactory
    {
        ISQLiteConnection Create(string address);
    }
}
