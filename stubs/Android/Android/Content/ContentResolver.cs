// Stand-in for android.content.ContentResolver: queries go to the app's own content providers.
using Android.Database;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        private readonly Context _context;

        public ContentResolver(Context context)
        {
            _context = context;
        }

        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var provider = StandIn.Android.AndroidHost.Current.FindProvider(uri);
            return provider?.Query(uri, projection, selection, selectionArgs, sortOrder);
        }

        public void NotifyChange(Android.Net.Uri uri, Database.ContentObserver observer)
        {
        }
    }
}
