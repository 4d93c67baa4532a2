// Stand-in for android.widget.AbsListView (items are made from the adapter when shown; no recycling here).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        private IListAdapter _adapter;
        private IOnScrollListener _scrollListener;

        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private readonly ItemObserver _observer;
        private bool _layoutPosted;

        public override IListAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                _adapter?.UnregisterDataSetObserver(Observer);
                _adapter = value;
                _adapter?.RegisterDataSetObserver(Observer);
                RequestItemLayout();
            }
        }

        private ItemObserver Observer
        {
            get { return _observer ?? _lazyObserver ?? (_lazyObserver = new ItemObserver(this)); }
        }

        private ItemObserver _lazyObserver;

        internal void RequestItemLayout()
        {
            if (_layoutPosted) return;
            _layoutPosted = true;
            StandIn.Android.UiQueue.Post(() =>
            {
                _layoutPosted = false;
                LayoutItems();
            }, TimeSpan.Zero, this);
        }

        /// <summary>Header views above the items (ListView).</summary>
        internal virtual System.Collections.Generic.IEnumerable<Android.Views.View> Headers
        {
            get { return new Android.Views.View[0]; }
        }

        /// <summary>Footer views below the items (ListView).</summary>
        internal virtual System.Collections.Generic.IEnumerable<Android.Views.View> Footers
        {
            get { return new Android.Views.View[0]; }
        }

        /// <summary>Every item's view is made through the adapter (the stand-in catalogue's lists are short), so `show` lists
        /// them and taps reach them; views are reused by the adapter's item view type.</summary>
        internal void LayoutItems()
        {
            var old = Children;
            RemoveAllViews();
            foreach (var header in Headers) AddListChild(header, -1);
            var adapter = _adapter;
            if (adapter != null)
            {
                int count = Math.Min(adapter.Count, 200);
                for (int position = 0; position < count; position++)
                {
                    var view = adapter.GetView(position, null, this);
                    if (view == null) continue;
                    AddListChild(view, position);
                }
            }
            foreach (var footer in Footers) AddListChild(footer, -1);
            if (EmptyView != null) EmptyView.Visibility = adapter == null || adapter.Count == 0 ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
        }

        private void AddListChild(Android.Views.View view, int position)
        {
            if (view.Parent is Android.Views.ViewGroup parent) parent.RemoveView(view);
            view.SetTag(StandIn.Android.ListItems.PositionKey, position);
            AddView(view);
        }

        private sealed class ItemObserver : Android.Database.DataSetObserver
        {
            private readonly AbsListView _list;

            public ItemObserver(AbsListView list)
            {
                _list = list;
            }

            public override void OnChanged()
            {
                _list.RequestItemLayout();
            }

            public override void OnInvalidated()
            {
                _list.RequestItemLayout();
            }
        }

        public ChoiceMode ChoiceMode { get; set; }

        public bool FastScrollEnabled { get; set; }

        public bool SmoothScrollbarEnabled { get; set; }

        public bool ScrollingCacheEnabled { get; set; }

        public int CheckedItemPosition { get; private set; } = InvalidPosition;

        public void SetItemChecked(int position, bool value)
        {
            if (value) CheckedItemPosition = position;
            else if (CheckedItemPosition == position) CheckedItemPosition = InvalidPosition;
        }

        public void SmoothScrollToPosition(int position)
        {
        }

        public void SetOnScrollListener(IOnScrollListener listener)
        {
            _scrollListener = listener;
        }

        public event EventHandler<ScrollEventArgs> Scroll;

        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

        /// <summary>The user scrolls to the end of the list (endless lists load their next page).</summary>
        public void ScrollToEnd()
        {
            int count = Count;
            Scroll?.Invoke(this, new ScrollEventArgs(this, 0, count, count));
            _scrollListener?.OnScroll(this, 0, count, count);
            ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs(this, ScrollState.Idle));
            _scrollListener?.OnScrollStateChanged(this, ScrollState.Idle);
        }

        public interface IOnScrollListener : IJavaObject
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);

            void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
        }

        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
            {
                View = view;
                FirstVisibleItem = firstVisibleItem;
                VisibleItemCount = visibleItemCount;
                TotalItemCount = totalItemCount;
            }

            public AbsListView View { get; private set; }

            public int FirstVisibleItem { get; private set; }

            public int VisibleItemCount { get; private set; }

            public int TotalItemCount { get; private set; }
        }

        public class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollStateChangedEventArgs(AbsListView view, ScrollState scrollState)
            {
                View = view;
                ScrollState = scrollState;
            }

            public AbsListView View { get; private set; }

            public ScrollState ScrollState { get; private set; }
        }
    }
}
