// Stand-in support: a sub menu.
using Android.Content;
using Android.Views;

namespace StandIn.Android
{
    public sealed class SubMenu : Menu, ISubMenu
    {
        public SubMenu(Context context, IMenuItem item)
            : base(context)
        {
            Item = item;
        }

        public IMenuItem Item { get; private set; }

        public ISubMenu SetHeaderTitle(string title)
        {
            return this;
        }
    }
}
