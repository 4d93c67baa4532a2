// Stand-in support: an options/popup menu (what MenuInflater fills and the launcher's `menu N` chooses from).
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace StandIn.Android
{
    public class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<MenuItem> _items = new List<MenuItem>();

        public Menu(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public IReadOnlyList<MenuItem> Items
        {
            get { return _items.ToList(); }
        }

        public IEnumerable<MenuItem> VisibleItems
        {
            get { return _items.Where(i => i.IsVisible).OrderBy(i => i.Order); }
        }

        public IMenuItem Add(string title) { return Add(0, 0, 0, title); }

        public IMenuItem Add(int titleRes) { return Add(0, 0, 0, titleRes); }

        public IMenuItem Add(int groupId, int itemId, int order, int titleRes)
        {
            return Add(groupId, itemId, order, AndroidHost.Resources?.GetString(titleRes));
        }

        public virtual IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(this, groupId, itemId, order, title);
            _items.Add(item);
            return item;
        }

        public ISubMenu AddSubMenu(string title)
        {
            return AddSubMenu(0, 0, 0, title);
        }

        public ISubMenu AddSubMenu(int groupId, int itemId, int order, string title)
        {
            var item = (MenuItem)Add(groupId, itemId, order, title);
            var sub = new SubMenu(Context, item);
            item.SubMenu = sub;
            return sub;
        }

        public IMenuItem FindItem(int id)
        {
            foreach (var item in _items)
            {
                if (item.ItemId == id) return item;
                var found = item.SubMenu?.FindItem(id);
                if (found != null) return found;
            }
            return null;
        }

        public IMenuItem GetItem(int index)
        {
            return _items[index];
        }

        public int Size()
        {
            return _items.Count;
        }

        public bool HasVisibleItems
        {
            get { return _items.Any(i => i.IsVisible); }
        }

        public void RemoveItem(int id)
        {
            _items.RemoveAll(i => i.ItemId == id);
        }

        public void RemoveGroup(int groupId)
        {
            _items.RemoveAll(i => i.GroupId == groupId);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public void SetGroupVisible(int group, bool visible)
        {
            foreach (var item in _items.Where(i => i.GroupId == group)) item.SetVisible(visible);
        }

        public void SetGroupEnabled(int group, bool enabled)
        {
            foreach (var item in _items.Where(i => i.GroupId == group)) item.SetEnabled(enabled);
        }

        public virtual void Close()
        {
        }
    }
}
