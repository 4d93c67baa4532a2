// Stand-in for the support library's CursorAdapter.
using Android.Content;
using Android.Database;
using Android.Views;

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    public abstract class CursorAdapter : Android.Widget.BaseAdapter
    {
        protected CursorAdapter(Context context, ICursor c, bool autoRequery)
        {
            Context = context;
            Cursor = c;
        }

        protected CursorAdapter(Context context, ICursor c, int flags)
        {
            Context = context;
            Cursor = c;
        }

        public Context Context { get; private set; }

        public ICursor Cursor { get; private set; }

        public override int Count
        {
            get { return Cursor?.Count ?? 0; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            Cursor?.MoveToPosition(position);
            return Cursor as Java.Lang.Object;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public virtual void ChangeCursor(ICursor cursor)
        {
            var old = SwapCursor(cursor);
            old?.Close();
        }

        public virtual ICursor SwapCursor(ICursor newCursor)
        {
            var old = Cursor;
            Cursor = newCursor;
            NotifyDataSetChanged();
            return old;
        }

        public abstract View NewView(Context context, ICursor cursor, ViewGroup parent);

        public abstract void BindView(View view, Context context, ICursor cursor);

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (!Cursor.MoveToPosition(position)) throw new Java.Lang.IllegalStateException("couldn't move cursor to position " + position);
            var view = convertView ?? NewView(Context, Cursor, parent);
            BindView(view, Context, Cursor);
            return view;
        }
    }
}
