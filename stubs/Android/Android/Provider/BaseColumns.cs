// Stand-in for android.provider.BaseColumns (column names every table of a content provider has).
namespace Android.Provider
{
    public static class BaseColumns
    {
        public const string Id = "_id";
        public const string Count = "_count";
    }
}
