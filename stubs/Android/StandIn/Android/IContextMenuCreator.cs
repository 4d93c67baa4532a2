// Stand-in support: what creates a view's context menu (the activity, or the fragment that registered the view).
using Android.Views;

namespace StandIn.Android
{
    public interface IContextMenuCreator
    {
        void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo);
    }
}
