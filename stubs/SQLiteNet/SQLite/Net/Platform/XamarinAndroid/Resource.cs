// Stand-in for the SQLite.Net Xamarin.Android platform library's resource class (its ids are set by the Android app's
// Resource.UpdateIdValues).
namespace SQLite.Net.Platform.XamarinAndroid
{
    public partial class Resource
    {
        public partial class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
    }
}
