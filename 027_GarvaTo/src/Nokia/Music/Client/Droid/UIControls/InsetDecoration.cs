using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace Nokia.Music.Client.Droid.UIControls
{
    /// <summary>
    /// Adds equal horizontal space on both sides of every item and none vertically, so two
    /// neighbours are separated by the full mixes_item_spacing.
    /// </summary>
    internal class InsetDecoration : Android.Support.V7.Widget.RecyclerView.ItemDecoration
    {
        private readonly int _inset;

        public InsetDecoration(Context context)
        {
            // Half the spacing per side; a 16 px spacing gives 8 px on each side, and an odd value
            // loses one pixel to integer division.
            _inset = context.Resources.GetDimensionPixelSize(Resource.Dimension.mixes_item_spacing) / 2;
        }

        public override void GetItemOffsets(Rect outRect, View view, Android.Support.V7.Widget.RecyclerView parent, Android.Support.V7.Widget.RecyclerView.State state)
        {
            outRect.Set(_inset, 0, _inset, 0);
        }
    }
}
