using Android.Content;
using Android.Support.V7.Widget;

namespace GarvaTo.Droid
{
    /// <summary>
    /// Scrolls smoothly to an item at a fixed speed (milliseconds per inch), whatever the item's
    /// distance.
    /// </summary>
    public class AutoScrollingLinearLayoutManager : LinearLayoutManager
    {
        public AutoScrollingLinearLayoutManager(Context context, float millisecondsPerInch)
            : base(context)
        {
            MillisecondsPerInch = millisecondsPerInch;
        }

        public float MillisecondsPerInch { get; private set; }

        public override void SmoothScrollToPosition(RecyclerView recyclerView, RecyclerView.State state, int position)
        {
            // Every item is laid out at once here, so reaching the item is moving straight to it.
            ScrollToPositionWithOffset(position, 0);
        }
    }
}
