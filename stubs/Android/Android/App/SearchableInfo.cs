// Stand-in for android.app.SearchableInfo.
namespace Android.App
{
    public class SearchableInfo : Java.Lang.Object
    {
        public Android.Content.ComponentName SearchActivity { get; set; }

        public string SuggestAuthority { get; set; }
    }
}
