// Stand-in for android.app.ActionBar (the app uses the support library's action bar; this one is never created).
namespace Android.App
{
    public abstract class ActionBar : Java.Lang.Object
    {
        public abstract void SetDisplayHomeAsUpEnabled(bool showHomeAsUp);

        public abstract void SetHomeButtonEnabled(bool enabled);
    }
}
