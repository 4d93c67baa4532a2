// Stand-in for android.content.ContentProvider (the app's providers answer the content resolver in this process).
using Android.Database;

namespace Android.Content
{
    public abstract class ContentProvider : Java.Lang.Object
    {
        public Context Context { get; private set; }

        internal void Attach(Context context)
        {
            Context = context;
        }

        public abstract bool OnCreate();

        public abstract ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder);

        public abstract string GetType(Android.Net.Uri uri);

        public abstract Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values);

        public abstract int Delete(Android.Net.Uri uri, string selection, string[] selectionArgs);

        public abstract int Update(Android.Net.Uri uri, ContentValues values, string selection, string[] selectionArgs);
    }
}
