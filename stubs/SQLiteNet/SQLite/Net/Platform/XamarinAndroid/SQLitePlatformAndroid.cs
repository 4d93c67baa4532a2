// Stand-in for SQLite.Net.Platform.XamarinAndroid.SQLitePlatformAndroid (SQLite.Net-PCL's Android binding), which the
// Android app registers as its ISQLitePlatform.
using SQLite.Net.Interop;

namespace SQLite.Net.Platform.XamarinAndroid
{
    public class SQLitePlatformAndroid : ISQLitePlatform
    {
    }
}
