using Android.Content;
using Android.Support.V7.Widget;

namespace GarvaTo.Droid
{
    /// <summary>
    /// A list that never scrolls by itself: it is as tall as its items, inside a page that
    /// scrolls.
    /// </summary>
    public class UnscrollableLinearLayoutManager : LinearLayoutManager
    {
        public UnscrollableLinearLayoutManager(Context context, int orientation, bool reverseLayout)
            : base(context, orientation, reverseLayout)
        {
        }

        public override bool CanScrollVertically()
        {
            return false;
        }

        public override bool CanScrollHorizontally()
        {
            return false;
        }
    }
}
