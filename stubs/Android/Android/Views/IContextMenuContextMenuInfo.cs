// Stand-in for android.view.ContextMenu.ContextMenuInfo.
using Android.Runtime;

namespace Android.Views
{
    public interface IContextMenuContextMenuInfo : IJavaObject
    {
    }
}
