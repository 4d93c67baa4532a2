// Stand-in for android.widget.AdapterView (non-generic part: item click events, context menu info).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        private IOnItemClickListener _itemClickListener;
        private IOnItemLongClickListener _itemLongClickListener;
        private IOnItemSelectedListener _itemSelectedListener;

        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The adapter of this list (typed in the generic subclass).</summary>
        public abstract IAdapter RawAdapter { get; }

        public int SelectedItemPosition { get; protected set; } = InvalidPosition;

        public int Count
        {
            get { return RawAdapter?.Count ?? 0; }
        }

        public int FirstVisiblePosition
        {
            get { return 0; }
        }

        public int LastVisiblePosition
        {
            get { return Count - 1; }
        }

        public View EmptyView { get; set; }

        public Java.Lang.Object GetItemAtPosition(int position)
        {
            return RawAdapter?.GetItem(position);
        }

        public long GetItemIdAtPosition(int position)
        {
            return RawAdapter?.GetItemId(position) ?? -1;
        }

        public virtual void SetSelection(int position)
        {
            SelectedItemPosition = position;
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, GetItemIdAtPosition(position)));
            _itemSelectedListener?.OnItemSelected(this, null, position, GetItemIdAtPosition(position));
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        public IOnItemClickListener OnItemClickListener
        {
            get { return _itemClickListener; }
            set { _itemClickListener = value; }
        }

        public IOnItemLongClickListener OnItemLongClickListener
        {
            get { return _itemLongClickListener; }
            set { _itemLongClickListener = value; }
        }

        public IOnItemSelectedListener OnItemSelectedListener
        {
            get { return _itemSelectedListener; }
            set { _itemSelectedListener = value; }
        }

        public void SetOnItemClickListener(IOnItemClickListener listener) { _itemClickListener = listener; }

        public void SetOnItemLongClickListener(IOnItemLongClickListener listener) { _itemLongClickListener = listener; }

        public void SetOnItemSelectedListener(IOnItemSelectedListener listener) { _itemSelectedListener = listener; }

        /// <summary>A tap on item <paramref name="position"/> (its view as the list shows it).</summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            bool handled = false;
            if (ItemClick != null)
            {
                ItemClick(this, new ItemClickEventArgs(this, view, position, id));
                handled = true;
            }
            if (_itemClickListener != null)
            {
                _itemClickListener.OnItemClick(this, view, position, id);
                handled = true;
            }
            return handled;
        }

        /// <summary>A long press on item <paramref name="position"/>: the long-click handlers, else the list's context menu.</summary>
        public bool PerformItemLongClick(View view, int position, long id)
        {
            if (ItemLongClick != null)
            {
                var args = new ItemLongClickEventArgs(true, this, view, position, id);
                ItemLongClick(this, args);
                if (args.Handled) return true;
            }
            if (_itemLongClickListener != null && _itemLongClickListener.OnItemLongClick(this, view, position, id)) return true;
            ContextMenuInfoForOpen = new AdapterContextMenuInfo(view, position, id);
            try
            {
                return ShowContextMenu();
            }
            finally
            {
                ContextMenuInfoForOpen = null;
            }
        }

        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public interface IOnItemLongClickListener : IJavaObject
        {
            bool OnItemLongClick(AdapterView parent, View view, int position, long id);
        }

        public interface IOnItemSelectedListener : IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);

            void OnNothingSelected(AdapterView parent);
        }

        public class AdapterContextMenuInfo : Java.Lang.Object, IContextMenuContextMenuInfo
        {
            public AdapterContextMenuInfo(View targetView, int position, long id)
            {
                TargetView = targetView;
                Position = position;
                Id = id;
            }

            public View TargetView { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id)
            {
                Handled = handled;
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public bool Handled { get; set; }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
        }
    }
}
