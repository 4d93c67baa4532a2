// Stand-in for the support library's SimpleCursorAdapter (columns bound to text views of the item layout).
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    public class SimpleCursorAdapter : ResourceCursorAdapter
    {
        private readonly string[] _from;
        private readonly int[] _to;

        public SimpleCursorAdapter(Context context, int layout, ICursor c, string[] from, int[] to)
            : this(context, layout, c, from, to, 0)
        {
        }

        public SimpleCursorAdapter(Context context, int layout, ICursor c, string[] from, int[] to, int flags)
            : base(context, layout, c, flags)
        {
            _from = from;
            _to = to;
        }

        public IViewBinder ViewBinder { get; set; }

        public override void BindView(View view, Context context, ICursor cursor)
        {
            for (int i = 0; i < _to.Length && i < _from.Length; i++)
            {
                var target = view.FindViewById(_to[i]);
                if (target == null) continue;
                int column = cursor.GetColumnIndex(_from[i]);
                if (ViewBinder != null && ViewBinder.SetViewValue(target, cursor, column)) continue;
                if (target is TextView text) text.Text = column >= 0 ? cursor.GetString(column) : string.Empty;
            }
        }

        public interface IViewBinder : IJavaObject
        {
            bool SetViewValue(View view, ICursor cursor, int columnIndex);
        }
    }
}
