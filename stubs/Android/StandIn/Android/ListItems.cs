// Stand-in support: items of adapter views (the tag that keeps an item view's position, taps on items).
using Android.Views;
using Android.Widget;

namespace StandIn.Android
{
    public static class ListItems
    {
        /// <summary>Key of the view tag holding an item view's adapter position (-1 for headers and footers).</summary>
        public const int PositionKey = 0x7effff01;

        public static int PositionOf(View itemView)
        {
            var tag = itemView.GetTag(PositionKey);
            return tag is Java.Lang.Integer i ? i.IntValue() : -1;
        }

        /// <summary>The item of an adapter view that contains <paramref name="view"/>, with its list (null when none).</summary>
        public static View ItemViewOf(View view, out AdapterView list)
        {
            list = null;
            var current = view;
            while (current != null)
            {
                if (current.Parent is AdapterView adapterView)
                {
                    list = adapterView;
                    return current;
                }
                current = current.Parent as View;
            }
            return null;
        }

        /// <summary>A tap on an item view: its list's item click.</summary>
        public static bool ClickItem(AdapterView list, View itemView)
        {
            int position = PositionOf(itemView);
            if (position < 0) return itemView.PerformClick();
            return list.PerformItemClick(itemView, position, list.GetItemIdAtPosition(position));
        }
    }
}
