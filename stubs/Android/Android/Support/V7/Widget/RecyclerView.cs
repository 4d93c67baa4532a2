// Stand-in for the support library's RecyclerView: every item of the adapter is bound into a child view (the stand-in
// catalogue's lists are short), so `show` lists them and `tap`/`pick` reach them; data changes rebind on the UI queue.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        private Adapter _adapter;
        private LayoutManager _layoutManager;
        private readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
        private OnScrollListener _scrollListener;
        private readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private bool _layoutPosted;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HasFixedSize { get; set; }

        public void SetHasFixedSize(bool hasFixedSize)
        {
            HasFixedSize = hasFixedSize;
        }

        public ItemAnimator GetItemAnimator()
        {
            return null;
        }

        public bool NestedScrollingEnabled { get; set; } = true;

        public void SetItemAnimator(ItemAnimator animator)
        {
        }

        public virtual void SetAdapter(Adapter adapter)
        {
            if (_adapter != null) _adapter.Owners.Remove(this);
            _adapter = adapter;
            if (adapter != null) adapter.Owners.Add(this);
            ClearHolders();
            RequestItemLayout();
        }

        public Adapter GetAdapter()
        {
            return _adapter;
        }

        public void SwapAdapter(Adapter adapter, bool removeAndRecycleExistingViews)
        {
            SetAdapter(adapter);
        }

        public void SetLayoutManager(LayoutManager layout)
        {
            _layoutManager = layout;
            RequestItemLayout();
        }

        public LayoutManager GetLayoutManager()
        {
            return _layoutManager;
        }

        public void AddItemDecoration(ItemDecoration decor)
        {
            _decorations.Add(decor);
        }

        public void AddOnScrollListener(OnScrollListener listener)
        {
            _scrollListeners.Add(listener);
        }

        public void RemoveOnScrollListener(OnScrollListener listener)
        {
            _scrollListeners.Remove(listener);
        }

        public void SetOnScrollListener(OnScrollListener listener)
        {
            _scrollListener = listener;
        }

        public void ClearOnScrollListeners()
        {
            _scrollListeners.Clear();
        }

        public event EventHandler<ScrollEventArgs> ScrollChange;

        public void ScrollToPosition(int position)
        {
        }

        public void SmoothScrollToPosition(int position)
        {
        }

        /// <summary>The user scrolls down to the end of the list (endless lists load their next page).</summary>
        public void ScrollToEnd()
        {
            var state = new State();
            foreach (var listener in _scrollListeners.ToArray().Concat(_scrollListener != null ? new[] { _scrollListener } : new OnScrollListener[0]))
            {
                listener.OnScrollStateChanged(this, ScrollStateDragging);
                listener.OnScrolled(this, 0, Screen.Height);
                listener.OnScrollStateChanged(this, ScrollStateIdle);
            }
            ScrollChange?.Invoke(this, new ScrollEventArgs(0, StandIn.Android.Screen.HeightPixels));
        }

        private static class Screen
        {
            public const int Height = StandIn.Android.Screen.HeightPixels;
        }

        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        public const int ScrollStateSettling = 2;

        public ViewHolder FindViewHolderForAdapterPosition(int position)
        {
            return _holders.FirstOrDefault(h => h.AdapterPosition == position);
        }

        public ViewHolder FindViewHolderForLayoutPosition(int position)
        {
            return FindViewHolderForAdapterPosition(position);
        }

        public ViewHolder GetChildViewHolder(Android.Views.View child)
        {
            return _holders.FirstOrDefault(h => h.ItemView == child);
        }

        public int GetChildAdapterPosition(Android.Views.View child)
        {
            return GetChildViewHolder(child)?.AdapterPosition ?? -1;
        }

        public int GetChildLayoutPosition(Android.Views.View child)
        {
            return GetChildAdapterPosition(child);
        }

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

        private void ClearHolders()
        {
            foreach (var holder in _holders)
            {
                if (holder.ItemView.IsAttachedToWindow) _adapter?.OnViewDetachedFromWindow(holder);
            }
            _holders.Clear();
            RemoveAllViews();
        }

        /// <summary>Binds every item: holders are reused by view type, as the recycler would.</summary>
        internal void LayoutItems()
        {
            if (_adapter == null || _layoutManager == null)
            {
                if (_adapter == null) ClearHolders();
                return;
            }
            var reusable = _holders.ToList();
            foreach (var holder in reusable)
            {
                if (holder.ItemView.IsAttachedToWindow) _adapter.OnViewDetachedFromWindow(holder);
            }
            _holders.Clear();
            RemoveAllViews();
            int count = Math.Min(_adapter.ItemCount, 200);
            for (int position = 0; position < count; position++)
            {
                int viewType = _adapter.GetItemViewType(position);
                var holder = reusable.FirstOrDefault(h => h.ItemViewType == viewType);
                if (holder != null) reusable.Remove(holder);
                else
                {
                    holder = _adapter.OnCreateViewHolder(this, viewType);
                    holder.ItemViewType = viewType;
                }
                holder.Owner = this;
                holder.Position = position;
                _adapter.OnBindViewHolder(holder, position);
                _holders.Add(holder);
                if (holder.ItemView.Parent is ViewGroup parent) parent.RemoveView(holder.ItemView);
                AddView(holder.ItemView);
                if (IsAttachedToWindow) _adapter.OnViewAttachedToWindow(holder);
            }
        }

        internal override void DispatchAttached(bool attached)
        {
            base.DispatchAttached(attached);
            if (_adapter == null) return;
            foreach (var holder in _holders)
            {
                if (attached) _adapter.OnViewAttachedToWindow(holder);
                else _adapter.OnViewDetachedFromWindow(holder);
            }
        }

        public IReadOnlyList<ViewHolder> Holders
        {
            get { return _holders.ToList(); }
        }

        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(int dx, int dy)
            {
                Dx = dx;
                Dy = dy;
            }

            public int Dx { get; private set; }

            public int Dy { get; private set; }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Owners = new List<RecyclerView>();

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position)
            {
                return 0;
            }

            public virtual long GetItemId(int position)
            {
                return -1;
            }

            public bool HasStableIds { get; set; }

            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder)
            {
            }

            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder)
            {
            }

            public virtual void OnViewRecycled(Java.Lang.Object holder)
            {
            }

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView)
            {
            }

            private void Changed()
            {
                foreach (var owner in Owners.ToArray()) owner.RequestItemLayout();
            }

            public void NotifyDataSetChanged() { Changed(); }
            public void NotifyItemChanged(int position) { Changed(); }
            public void NotifyItemInserted(int position) { Changed(); }
            public void NotifyItemRemoved(int position) { Changed(); }
            public void NotifyItemMoved(int fromPosition, int toPosition) { Changed(); }
            public void NotifyItemRangeChanged(int positionStart, int itemCount) { Changed(); }
            public void NotifyItemRangeInserted(int positionStart, int itemCount) { Changed(); }
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) { Changed(); }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(Android.Views.View itemView)
            {
                ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer)
            {
            }

            public Android.Views.View ItemView { get; private set; }

            internal RecyclerView Owner { get; set; }

            internal int Position { get; set; } = -1;

            public int AdapterPosition
            {
                get { return Position; }
            }

            public int LayoutPosition
            {
                get { return Position; }
            }

            public int OldPosition
            {
                get { return Position; }
            }

            public int ItemViewType { get; internal set; }

            public long ItemId
            {
                get { return Owner?.GetAdapter()?.GetItemId(Position) ?? -1; }
            }

            public bool IsRecyclable { get; set; } = true;

            public void SetIsRecyclable(bool recyclable)
            {
                IsRecyclable = recyclable;
            }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            public virtual bool CanScrollVertically()
            {
                return true;
            }

            public virtual bool CanScrollHorizontally()
            {
                return false;
            }

            public int ChildCount { get; internal set; }

            public int ItemCount { get; internal set; }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, Android.Views.View view, RecyclerView parent, State state)
            {
            }

            public virtual void OnDraw(Canvas c, RecyclerView parent, State state)
            {
            }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
            }

            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
            }
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; set; }
        }
    }
}
