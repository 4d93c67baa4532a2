// Stand-in for the support library's ResourceCursorAdapter (items inflated from a layout).
using Android.Content;
using Android.Database;
using Android.Views;

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    public abstract class ResourceCursorAdapter : CursorAdapter
    {
        private readonly int _layout;

        protected ResourceCursorAdapter(Context context, int layout, ICursor c, int flags)
            : base(context, c, flags)
        {
            _layout = layout;
        }

        public override View NewView(Context context, ICursor cursor, ViewGroup parent)
        {
            return LayoutInflater.From(context).Inflate(_layout, parent, false);
        }
    }
}
