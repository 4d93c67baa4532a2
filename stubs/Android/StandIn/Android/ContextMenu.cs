// Stand-in support: a context menu opened on a view (shown like a dialog; choosing an item calls the activity's
// OnContextItemSelected).
using System.Linq;
using Android.App;
using Android.Views;

namespace StandIn.Android
{
    public sealed class ContextMenu : Menu, IContextMenu
    {
        private readonly Activity _activity;

        public ContextMenu(Activity activity, View view)
            : base(activity)
        {
            _activity = activity;
            View = view;
        }

        public View View { get; private set; }

        public string HeaderTitle { get; private set; }

        public IContextMenu SetHeaderTitle(string title)
        {
            HeaderTitle = title;
            return this;
        }

        public IContextMenu SetHeaderTitle(int titleRes)
        {
            HeaderTitle = AndroidHost.Resources?.GetString(titleRes);
            return this;
        }

        public void ClearHeader()
        {
            HeaderTitle = null;
        }

        public override IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = (MenuItem)base.Add(groupId, itemId, order, title);
            item.MenuInfo = View?.ContextMenuInfoForOpen;
            return item;
        }

        internal void Open()
        {
            AndroidHost.Current.ShowMenu(this);
        }

        /// <summary>The user chooses an item: its listener, else the activity's OnContextItemSelected; then the menu closes.</summary>
        public void Choose(MenuItem item)
        {
            AndroidHost.Current.CloseMenu(this);
            if (!item.InvokeListener()) _activity.OnContextItemSelected(item);
            _activity.OnContextMenuClosed(this);
        }

        public override void Close()
        {
            AndroidHost.Current.CloseMenu(this);
            _activity.OnContextMenuClosed(this);
        }
    }
}
