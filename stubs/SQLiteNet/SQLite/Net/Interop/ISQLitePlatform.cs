// Stand-in for SQLite.Net.Interop.ISQLitePlatform (SQLite.Net-PCL): the per-platform native SQLite binding. Here the
// served sqlite-net-pcl package carries the native SQLite, so a platform only identifies itself.
namespace SQLite.Net.Interop
{
    public interface ISQLitePlatform
    {
    }
}
