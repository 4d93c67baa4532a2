// Stand-in for android.app.FragmentManager (the app uses the support library's fragments; this one holds none).
namespace Android.App
{
    public class FragmentManager : Java.Lang.Object
    {
        public bool ExecutePendingTransactions()
        {
            return false;
        }
    }
}
