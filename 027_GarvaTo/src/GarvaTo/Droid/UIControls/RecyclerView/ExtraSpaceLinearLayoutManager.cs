using Android.Content;
using Android.Support.V7.Widget;

namespace GarvaTo.Droid
{
    /// <summary>
    /// Lays out a screen's height of items beyond the visible ones, so items scrolled into view
    /// are ready at once.
    /// </summary>
    public class ExtraSpaceLinearLayoutManager : LinearLayoutManager
    {
        private readonly Context _context;

        public ExtraSpaceLinearLayoutManager(Context context)
            : base(context)
        {
            _context = context;
        }

        protected override int GetExtraLayoutSpace(RecyclerView.State state)
        {
            return _context.Resources.DisplayMetrics.HeightPixels;
        }
    }
}
