// Stand-in for the support library's MenuItemCompat.
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.View
{
    public static class MenuItemCompat
    {
        public static Android.Views.View GetActionView(IMenuItem item)
        {
            return item.ActionView;
        }

        public static IMenuItem SetActionView(IMenuItem item, Android.Views.View view)
        {
            return item.SetActionView(view);
        }

        public static void SetShowAsAction(IMenuItem item, int actionEnum)
        {
            item.SetShowAsAction((ShowAsAction)actionEnum);
        }

        public static bool ExpandActionView(IMenuItem item)
        {
            return item.ExpandActionView();
        }

        public static bool CollapseActionView(IMenuItem item)
        {
            return item.CollapseActionView();
        }

        public static IMenuItem SetOnActionExpandListener(IMenuItem item, IOnActionExpandListener listener)
        {
            if (item is StandIn.Android.MenuItem standIn)
            {
                standIn.ActionViewExpanded += (s, e) => listener.OnMenuItemActionExpand(item);
                standIn.ActionViewCollapsed += (s, e) => listener.OnMenuItemActionCollapse(item);
            }
            return item;
        }

        public interface IOnActionExpandListener : IJavaObject
        {
            bool OnMenuItemActionCollapse(IMenuItem item);

            bool OnMenuItemActionExpand(IMenuItem item);
        }
    }
}
