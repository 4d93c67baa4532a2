// Stand-in for android.database.ContentObserver.
namespace Android.Database
{
    public abstract class ContentObserver : Java.Lang.Object
    {
        protected ContentObserver(Android.OS.Handler handler)
        {
        }

        public virtual void OnChange(bool selfChange)
        {
        }
    }
}
