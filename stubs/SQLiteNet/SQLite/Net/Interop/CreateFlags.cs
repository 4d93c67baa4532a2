// Stand-in for SQLite.Net.Interop.CreateFlags (SQLite.Net-PCL): options for table creation; only None (keys and columns come
// from the mapping attributes) is used.
namespace SQLite.Net.Interop
{
    public enum CreateFlags
    {
        None = 0,
    }
}
