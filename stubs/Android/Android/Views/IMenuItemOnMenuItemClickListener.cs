// Stand-in for android.view.MenuItem.OnMenuItemClickListener.
using Android.Runtime;

namespace Android.Views
{
    public interface IMenuItemOnMenuItemClickListener : IJavaObject
    {
        bool OnMenuItemClick(IMenuItem item);
    }
}
