// Stand-in for the support library's LinearLayoutManager.
using Android.Content;

namespace Android.Support.V7.Widget
{
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context)
            : this(context, Vertical, false)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }

        public int Orientation { get; set; }

        public bool ReverseLayout { get; set; }

        public override bool CanScrollHorizontally()
        {
            return Orientation == Horizontal;
        }

        public override bool CanScrollVertically()
        {
            return Orientation == Vertical;
        }

        public int FindFirstVisibleItemPosition()
        {
            return ItemCount > 0 ? 0 : -1;
        }

        public int FindFirstCompletelyVisibleItemPosition()
        {
            return FindFirstVisibleItemPosition();
        }

        public int FindLastVisibleItemPosition()
        {
            return ItemCount - 1;
        }

        public int FindLastCompletelyVisibleItemPosition()
        {
            return ItemCount - 1;
        }

        public void ScrollToPositionWithOffset(int position, int offset)
        {
        }

        /// <summary>Extra space to lay out beyond the visible area (every item is laid out here anyway).</summary>
        protected virtual int GetExtraLayoutSpace(RecyclerView.State state)
        {
            return 0;
        }

        public virtual void SmoothScrollToPosition(RecyclerView recyclerView, RecyclerView.State state, int position)
        {
        }
    }
}
