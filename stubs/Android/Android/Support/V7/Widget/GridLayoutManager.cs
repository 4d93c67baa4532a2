// Stand-in for the support library's GridLayoutManager.
using Android.Content;

namespace Android.Support.V7.Widget
{
    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount)
            : base(context)
        {
            SpanCount = spanCount;
        }

        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout)
            : base(context, orientation, reverseLayout)
        {
            SpanCount = spanCount;
        }

        public int SpanCount { get; set; }

        public SpanSizeLookup SpanSizeLookupValue { get; private set; }

        public void SetSpanSizeLookup(SpanSizeLookup spanSizeLookup)
        {
            SpanSizeLookupValue = spanSizeLookup;
        }

        public SpanSizeLookup GetSpanSizeLookup()
        {
            return SpanSizeLookupValue;
        }

        public abstract class SpanSizeLookup : Java.Lang.Object
        {
            public abstract int GetSpanSize(int position);
        }
    }
}
